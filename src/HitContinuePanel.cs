/*
 * Pause overlay shown on failure: it titles the fail reason, freezes time while open and shows the
 * ad button only when a rewarded video is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitContinuePanel : MonoBehaviour
{
	public Text				titleLabel;
	public GameObject		adsButton;
	/// <summary>
	/// Indexed by failReasonIndex, which must be 0 to 3.
	/// </summary>
	private readonly string[]	titleStrings	= new string[] { "CRASHED", "Time over", "Busted", "Cargo Dropped" };

	

	
	void OnEnable()
	{
		titleLabel.text		= titleStrings[CustomUnitySingleton<GameHud>.Instance.failReasonIndex];

		// Zero time scale pauses time-driven gameplay until OnDisable restores 1.
		Time.timeScale = 0.0f;

		Debug.Log("HitContinuePanel active");
	}

	
	void OnDisable()
	{
		Time.timeScale = 1.0f;
	}

	
	void Update()
	{
		// SetActive is called only when visibility differs from availability.
		if (adsButton.activeSelf != PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo")) {
			adsButton.SetActive (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo"));
		}
	}


}
