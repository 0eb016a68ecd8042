/*
 * Fills in the level-complete panel each time it is enabled, using the level's target time and the
 * elapsed time held by GameHud and the mission number held by DataManager. It hides the continue
 * button on the final level, and hides the ad banner when the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CompletePanel : MonoBehaviour {

	public Text levelLabel;
	public GameObject[] tweenStars;
	public Text timeMissionLabel;
	public Text timeTargetLabel;
	public Text rewardReceived;

	public GameObject continueButton;

	void OnEnable () {
		// Leaves the labels untouched when no level has been loaded, because the target-time
		// lookup below would otherwise have no level to read.
		if (GameHud.Instance.currentLevel == null)
			return;

		
			// currentLevel counts from zero within the current pack, so pack-local level 0 is
			// shown as "Mission 1".
			levelLabel.text = "Mission " + (DataManager.Instance.currentLevel + 1);

			timeTargetLabel.text = "Target Time " + UtilParking.FormatSeconds (GameHud.Instance.currentLevel.timeLevel [0]);
			timeMissionLabel.text = "Mission Time " + UtilParking.FormatSeconds (GameHud.Instance.levelTime);
			rewardReceived.text = "You won 4000 coins!";

			continueButton.SetActive (!DataManager.Instance.isLastLevel);



	}

    private void OnDisable() {

        PersistentLocalSingleton<GlobalAdManager>.Instance.hideBanner();

    }
}
