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
