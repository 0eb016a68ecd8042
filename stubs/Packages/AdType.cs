// Stand-in for the ad mediation package: its network enum, which AdsHandler.LoadAd returns (moved here from src/).
public enum AdType {
	AdMob,
	UnityAds,
	AppLovin,
	InHouse,
	PageAd,
	None
}
