// Stand-in for the ad mediation package: its network enum, which AdsHandler.LoadAd returns (moved here from src/).
/// <summary>
/// None is listed last, so its implicit value is 5, not 0.
/// </summary>
public enum AdType {
	AdMob,
	UnityAds,
	AppLovin,
	InHouse,
	PageAd,
	None
}
