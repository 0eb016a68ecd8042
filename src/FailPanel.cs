/*
 * Sets up the fail panel when it is enabled: the title comes from the fail reason GameHud stored,
 * and the label shows the level's target time. While the panel stays open, it shows the first
 * continue button each frame, but only when the level is past its first spot and a rewarded video
 * is available. The second continue button is kept hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour {

	public Text timeTargetLabel;
	public Text titleLabel;

	/// <summary>
	/// Indexed by GameHud.failReasonIndex: GameHud passes 0 on collision and 1 when the level time
	/// runs out.
	/// </summary>
	private readonly string[] titleStrings = new string[]{ "You crashed!", "Time over!", "Busted!", "Cargo Dropped!" };

	public GameObject continueButton;
	
	public GameObject continueButton2;

    void OnEnable () {
		
		timeTargetLabel.text = LocalDataManager.Instance.localizedText("TargetTime", false) + " " + UtilParking.FormatSeconds(GameHud.Instance.currentLevel.timeLevel[0]);
		titleLabel.text = titleStrings [GameHud.Instance.failReasonIndex];
	}
	
	protected void Update () {
		
		// A continue after a crash moves the spot index back by one, so both buttons stay hidden
		// while the index is zero or less.
		if (LevelContainer.Instance.currentLevel.currentSpotIndex <= 0) {
			
			continueButton.SetActive (false);
			continueButton2.SetActive (false);
			
		}else{

            continueButton2.SetActive(false);

            continueButton.SetActive (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo ("rewardedVideo"));

        }
        
	}
}
