/*
 * Runs a two-step level picker: the pack list first, then the level grid of the chosen pack. Pack
 * and level choices are stored on DataManager, so the selection is shared with other screens. A
 * locked level can be opened through a rewarded video, but only while the unlock button that
 * LevelButton maintains is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour {


    public GameObject packsObject;
    public GameObject levelsObject;

    public UIDynamicTable packsTable;
    public UIDynamicTable levelsTable;

    int currentPack {
        get { return DataManager.Instance.currentPack; }
        set { DataManager.Instance.currentPack = value; }
    }

	void Start () {
	}

	/// <summary>
	/// Each time the screen opens, it returns to the pack list and refreshes every pack's lock
	/// state.
	/// </summary>
	void OnEnable () {
		Utils.setVisible (packsObject, true);
		levelsObject.SetActive (false);

        for (int i = 0; i < packsTable.elementsList.Count;i ++) {
            packsTable.elementsList[i].GetComponent<PackButton>().setButton(i, DataManager.Instance.isPackActive(i), clickPack);
        }
    }

    public void clickPack(int index) {
        if (DataManager.Instance.isPackActive(index)) {
            // The pack is stored before the tween so that the level grid built in the tween's
            // callback reads the new pack.
            currentPack = index;
            Utils.playTween(packsObject, false, null, (GameObject a) => {
                packsObject.SetActive(false);
                Utils.playTween(levelsObject, true);

                for (int j = 0; j < levelsTable.elementsList.Count; j++) {
                    // Star counts are looked up through getLevelNormal(j) rather than by j
                    // directly.
                    levelsTable.elementsList[j].GetComponent<LevelButton>().setButton(j, DataManager.Instance.isLevelActive(currentPack, j), DataManager.Instance.persistentObject.starsLevels[DataManager.Instance.getLevelNormal(j)], clickLevel);
                }
            });
        }
    }

    public void clickLevel(int index) {
        if (DataManager.Instance.isLevelActive(currentPack, index)) {
            DataManager.Instance.currentLevel = index;
            CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage);
        }else if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo")) {
            // The video is offered only while that button's unlock control is visible, so
            // LevelButton's rules decide eligibility.
            if (levelsTable.elementsList[index].GetComponent<LevelButton>().unlockButton.activeSelf) {
                backToPanels();
                PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds(()=> {
                    DataManager.Instance.unlockLevel(currentPack, index);
                    // After the reward, the level is unlocked and only this one button is
                    // refreshed.
                    levelsTable.elementsList[index].GetComponent<LevelButton>().updateButton(index, DataManager.Instance.isLevelActive(currentPack, index), DataManager.Instance.persistentObject.starsLevels[DataManager.Instance.getLevelNormal(index)]);
                }, "rewardedVideo");
            }
        }
    }

    public void backToPanels() {
        Utils.playTween(levelsObject, false, null, (GameObject a) => {
            levelsObject.SetActive(false);
            Utils.playTween(packsObject, true);
        });
    }
    
    

}
