/*
 * Binds the settings controls to stored preferences in both directions. OnEnable copies the music
 * and sound flags from SoundManager, and the steering type, position and sensitivity from
 * DataManager's persistent object, into the controls. The listeners then write any changes back.
 * Changes to steering type or position also call GameController.mUpdate when a GameController
 * instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
    public Toggle musicToggle;
    public Toggle soundToggle;

    public Toggle[] controlToggles;
    public Toggle[] positionToggles;
	public Slider sensitivityControl;
	

    /// <summary>
    /// Each control drops the listeners of the last opening and is set before its listener is
    /// added, so reopening stacks no handlers and this sync does not trigger the ones added here.
    /// </summary>
    void OnEnable() {
        musicToggle.onValueChanged.RemoveAllListeners();
        musicToggle.isOn = CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled;
        musicToggle.onValueChanged.AddListener(updateMusic);
        soundToggle.onValueChanged.RemoveAllListeners();
        soundToggle.isOn = CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled;
        soundToggle.onValueChanged.AddListener(updateSound);


        for (int i = 0; i < controlToggles.Length; i++) {
            controlToggles[i].onValueChanged.RemoveAllListeners();
            // Only the toggle whose index equals the stored steerType starts on, and a stored
            // value outside the array leaves all of them off.
            controlToggles[i].isOn = (i == DataManager.Instance.persistentObject.steerType);
            // The per-iteration copy gives each listener its own index instead of the loop
            // variable's final value.
            int index = i;
            controlToggles[i].onValueChanged.AddListener(a=>updateControlToggles(index));
        }
		
        for (int i = 0; i < positionToggles.Length; i++) {
            positionToggles[i].onValueChanged.RemoveAllListeners();
            positionToggles[i].isOn = (i == DataManager.Instance.persistentObject.steerPosition);
            int index = i;
            positionToggles[i].onValueChanged.AddListener(a=>updatePositionToggles(index));
        }
		// The sensitivity slider is optional, and without one steerSensitivity is not read or
		// written here.
		if (sensitivityControl != null) {
			sensitivityControl.onValueChanged.RemoveAllListeners();
			sensitivityControl.value = DataManager.Instance.persistentObject.steerSensitivity;
			sensitivityControl.onValueChanged.AddListener(updateSensitivity);
		}
    }
	
    public void updateMusic(bool newValue) {
        // This reads the toggle itself rather than newValue, and both carry the same state.
        CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled = musicToggle.isOn;
    }

    public void updateSound(bool newValue) {
        CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled = soundToggle.isOn;
    }
	
    public void resetProgress() {
        DataManager.Instance.resetProgress();
    }
	
    public void resetTransactions(){
    }

    public void updateControlToggles(int index) {
        // Events from a toggle turning off are ignored, and only a toggle turning on stores its
        // index; for example, turning on toggle 2 sets steerType to 2.
        if (controlToggles[index].isOn) {
            DataManager.Instance.persistentObject.steerType = index;
            // mUpdate runs only if a GameController instance already exists.
            if (CustomUnitySingleton<GameController>.hasInstance) {
                CustomUnitySingleton<GameController>.Instance.mUpdate();
            }
        }
    }

	public void updatePositionToggles(int index) {
        if (positionToggles[index].isOn) {
            DataManager.Instance.persistentObject.steerPosition = index;
            if (CustomUnitySingleton<GameController>.hasInstance) {
                CustomUnitySingleton<GameController>.Instance.mUpdate();
            }
        }
    }
	
	public void updateSensitivity(float value) {
		DataManager.Instance.persistentObject.steerSensitivity = value;
	}
}
