/*
 * Shows one level slot: a two-digit number, locked or free visuals, and a row of star toggles.
 * LevelSelect calls setButton when it builds the grid and updateButton after a video unlock.
 * Update re-checks the unlock button against rewarded-video availability on every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

	public Text title;
    public GameObject[] locked;
    public GameObject[] free;

	public UIDynamicTable stars;

    public GameObject unlockButton;
	
    internal int localIndex;

    public void setButton(int index, bool isFree, int starsNumber, Action<int> clickAction){

        updateButton(index, isFree, starsNumber);


        // Clearing old listeners first means a reused button fires only this click action, and the
        // closure keeps this slot's index.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(()=>{
			clickAction(index);
        });
    }

    public void updateButton(int index, bool isFree, int starsNumber){
        localIndex = index;

        title.text = (index + 1).ToString("00");
		Utils.SetActive(locked, !isFree);
		if (!isFree) { title.gameObject.SetActive(false); }
        Utils.SetActive(free, isFree);
		if (isFree) { title.gameObject.SetActive(true); }


		// Stars with an index below starsNumber turn on, so with 3 stars and starsNumber 2 only
		// the first two show.
		for (int i = 0; i < stars.elementsList.Count; i ++) {
			stars.elementsList [i].GetComponent<CustomToggleElements> ().value = (i<starsNumber);
		}
    }



    void Update(){
        if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo")) {
            if (localIndex > 0) {
                // The unlock button shows only when the previous level is unlocked and the next
                // one is not.
                unlockButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo") && DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, localIndex - 1) && !DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, localIndex + 1));
            }else if (localIndex == 0 && DataManager.Instance.currentPack > 0) {
                unlockButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo"));
            }
        }
    }

}
