// Stand-in for the ad packages (GoogleMobileAd, AdsHandler): nothing is shown for real. No ad ever fills unless a
// test's own call fills them, or, for GoogleMobileAd, the setting ADS_FILL (environment variable) is on: then its
// banner, interstitial and rewarded video are ready, and a shown ad ends by itself after a second, as if watched.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialClosed;
	public static event Action OnInterstitialFailedLoading;
	public static event Action OnInterstitialClicked;
	public static event Action OnBannerClicked;

	// The setting holds until Host.Reset (the tests' start).
	static bool byItself = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ADS_FILL")) && Environment.GetEnvironmentVariable("ADS_FILL") != "0";
	static bool filled = byItself;
	static bool interstitialShowing;
	static bool videoShowing;
	static Action pendingReward;

	static GoogleMobileAd()
	{
		Host.onReset += ResetState;
	}

	public static bool IsBannerShown { get; private set; }
	public static bool IsBannerReady { get { return filled; } }
	public static bool IsInterstitialReady { get { return filled && !interstitialShowing; } }
	public static bool IsRewardedVideoReady { get { return filled && !videoShowing; } }

	public static void Init()
	{
	}

	// Answers on the next frame, as a network does.
	public static void LoadInterstitialAd()
	{
		CoreRuntime.s_FramePollers.Add(() =>
		{
			Action answer = filled ? OnInterstitialLoaded : OnInterstitialFailedLoading;
			if (answer != null)
				answer();
			return true;
		});
	}

	// The interstitial stays up until CloseAdForTest, or a second under the setting.
	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady)
			return;
		ShowInterstitialNow();
	}

	internal static void ShowInterstitialNow()
	{
		interstitialShowing = true;
		Debug.Log("GoogleMobileAd: interstitial shown");
		EndByItself(CloseAdForTest);
	}

	public static void ShowBanner(string id, string alignment)
	{
		if (filled)
			IsBannerShown = true;
	}

	public static void HideBanner()
	{
		IsBannerShown = false;
	}

	public static void ShowRewardedVideo(string placement, Action onReward)
	{
		if (!IsRewardedVideoReady)
			return;
		videoShowing = true;
		pendingReward = onReward;
		Debug.Log("GoogleMobileAd: rewarded video shown (" + placement + ")");
		EndByItself(FinishVideoForTest);
	}

	static void EndByItself(Func<bool> end)
	{
		float shown = 0f;
		if (byItself)
			CoreRuntime.s_FramePollers.Add(() => (shown += Time.unscaledDeltaTime) >= 1f && (end() || true));
	}

	public static void FillForTest(bool fill)
	{
		filled = fill;
	}

	public static bool CloseAdForTest()
	{
		if (!interstitialShowing)
			return false;
		interstitialShowing = false;
		Debug.Log("GoogleMobileAd: interstitial closed");
		if (OnInterstitialClosed != null)
			OnInterstitialClosed();
		return true;
	}

	public static bool ClickInterstitialForTest()
	{
		if (!interstitialShowing)
			return false;
		if (OnInterstitialClicked != null)
			OnInterstitialClicked();
		return true;
	}

	public static bool ClickBannerForTest()
	{
		if (!IsBannerShown)
			return false;
		if (OnBannerClicked != null)
			OnBannerClicked();
		return true;
	}

	public static bool FinishVideoForTest()
	{
		if (!videoShowing)
			return false;
		videoShowing = false;
		Debug.Log("GoogleMobileAd: rewarded video watched to the end");
		Action reward = pendingReward;
		pendingReward = null;
		if (reward != null)
			reward();
		return true;
	}

	static void ResetState()
	{
		OnInterstitialLoaded = null;
		OnInterstitialClosed = null;
		OnInterstitialFailedLoading = null;
		OnInterstitialClicked = null;
		OnBannerClicked = null;
		filled = byItself = false;
		interstitialShowing = false;
		videoShowing = false;
		pendingReward = null;
		IsBannerShown = false;
	}
}

// FillForTest(type) makes LoadAd pick that network and show its ad, ended by ContinueForTest or
// FailForTest (an AdMob one by GoogleMobileAd.CloseAdForTest).
public class AdsHandler
{
	static AdsHandler instance;
	static AdType fill = AdType.None;

	static AdsHandler()
	{
		Host.onReset += () => { instance = null; fill = AdType.None; };
	}

	public static AdsHandler Instance
	{
		get
		{
			if (instance == null)
				instance = new AdsHandler();
			return instance;
		}
	}

	public Action onNetworkSwitched;
	public Action onContinue;
	public Action handleFailed;

	AdType showing = AdType.None;

	public AdType LoadAd()
	{
		AdType type = fill;
		if (type != AdType.None)
		{
			showing = type;
			if (type == AdType.AdMob)
				GoogleMobileAd.ShowInterstitialNow();
			else
				Debug.Log("AdsHandler: " + type + " ad shown");
		}
		return type;
	}

	public bool IsPreloaded()
	{
		return fill != AdType.None;
	}

	public static void FillForTest(AdType type)
	{
		fill = type;
	}

	public bool ContinueForTest()
	{
		if (showing == AdType.None)
			return false;
		showing = AdType.None;
		if (onContinue != null)
			onContinue();
		return true;
	}

	public bool FailForTest()
	{
		if (showing == AdType.None)
			return false;
		showing = AdType.None;
		if (handleFailed != null)
			handleFailed();
		return true;
	}

	public void SwitchNetworkForTest()
	{
		if (onNetworkSwitched != null)
			onNetworkSwitched();
	}
}
