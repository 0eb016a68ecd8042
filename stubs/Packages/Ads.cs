// Stand-in for the ad packages (GoogleMobileAd, AdsHandler): no ad ever fills unless a test's own call fills them; nothing is shown for real.
using System;
using UnityEngine;

/// <summary>
/// The AdMob plugin's static face. Without fill every load fails (OnInterstitialFailedLoading) and
/// nothing is ready. FillForTest(true) makes loads succeed and banner, interstitial and video ready.
/// Results are given at once; events are raised only when someone listens.
/// </summary>
public static class GoogleMobileAd
{
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialClosed;
	public static event Action OnInterstitialFailedLoading;
	public static event Action OnInterstitialClicked;
	public static event Action OnBannerClicked;

	static bool filled;
	static bool interstitialShowing;
	static bool videoShowing;
	static Action pendingReward;

	static GoogleMobileAd()
	{
		Host.onReset += ResetState;
	}

	public static bool IsInited { get; private set; }
	public static bool IsBannerShown { get; private set; }
	/// <summary>The id and alignment of the last banner shown.</summary>
	public static string BannerId { get; private set; }
	public static string BannerAlignment { get; private set; }
	/// <summary>Counts, for tests and the example.</summary>
	public static int interstitialLoadRequests { get; private set; }
	public static int interstitialsShown { get; private set; }
	public static int videosShown { get; private set; }
	public static string lastVideoPlacement { get; private set; }

	public static bool IsBannerReady { get { return filled; } }
	public static bool IsInterstitialReady { get { return filled && !interstitialShowing; } }
	public static bool IsInterstitialShowing { get { return interstitialShowing; } }
	public static bool IsRewardedVideoReady { get { return filled && !videoShowing; } }
	public static bool IsRewardedVideoShowing { get { return videoShowing; } }

	public static void Init()
	{
		IsInited = true;
	}

	/// <summary>Succeeds (OnInterstitialLoaded) with fill, fails (OnInterstitialFailedLoading) without.</summary>
	public static void LoadInterstitialAd()
	{
		interstitialLoadRequests++;
		if (filled)
		{
			if (OnInterstitialLoaded != null)
				OnInterstitialLoaded();
		}
		else
		{
			if (OnInterstitialFailedLoading != null)
				OnInterstitialFailedLoading();
		}
	}

	/// <summary>Shows the interstitial if one is ready; it stays up until CloseAdForTest.</summary>
	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady)
			return;
		ShowInterstitialNow();
	}

	/// <summary>Used by AdsHandler when its mediation picked AdMob.</summary>
	internal static void ShowInterstitialNow()
	{
		interstitialShowing = true;
		interstitialsShown++;
		Debug.Log("GoogleMobileAd: interstitial shown");
	}

	public static void ShowBanner(string id, string alignment)
	{
		if (!filled)
			return;
		IsBannerShown = true;
		BannerId = id;
		BannerAlignment = alignment;
	}

	public static void HideBanner()
	{
		IsBannerShown = false;
	}

	/// <summary>Shows a video if one is ready; FinishVideoForTest then gives the reward.</summary>
	public static void ShowRewardedVideo(string placement, Action onReward)
	{
		if (!IsRewardedVideoReady)
			return;
		videoShowing = true;
		videosShown++;
		lastVideoPlacement = placement;
		pendingReward = onReward;
		Debug.Log("GoogleMobileAd: rewarded video shown (" + placement + ")");
	}

	/// <summary>Test-only: with fill, loads succeed and everything is ready; without, nothing is.</summary>
	public static void FillForTest(bool fill)
	{
		filled = fill;
	}

	/// <summary>Test-only: the user closes a showing interstitial (OnInterstitialClosed). False if none showed.</summary>
	public static bool CloseAdForTest()
	{
		if (!interstitialShowing)
			return false;
		interstitialShowing = false;
		if (OnInterstitialClosed != null)
			OnInterstitialClosed();
		return true;
	}

	/// <summary>Test-only: the user clicks a showing interstitial (OnInterstitialClicked).</summary>
	public static bool ClickInterstitialForTest()
	{
		if (!interstitialShowing)
			return false;
		if (OnInterstitialClicked != null)
			OnInterstitialClicked();
		return true;
	}

	/// <summary>Test-only: the user clicks a shown banner (OnBannerClicked).</summary>
	public static bool ClickBannerForTest()
	{
		if (!IsBannerShown)
			return false;
		if (OnBannerClicked != null)
			OnBannerClicked();
		return true;
	}

	/// <summary>Test-only: a showing video plays to its end and gives its reward. False if none showed.</summary>
	public static bool FinishVideoForTest()
	{
		if (!videoShowing)
			return false;
		videoShowing = false;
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
		filled = false;
		interstitialShowing = false;
		videoShowing = false;
		pendingReward = null;
		IsInited = false;
		IsBannerShown = false;
		BannerId = null;
		BannerAlignment = null;
		interstitialLoadRequests = 0;
		interstitialsShown = 0;
		videosShown = 0;
		lastVideoPlacement = null;
	}
}

/// <summary>
/// The mediation handler. Without fill LoadAd gives AdType.None and nothing is preloaded.
/// FillForTest(type) makes LoadAd pick that network and show its ad; the ad then ends with
/// ContinueForTest (onContinue) or FailForTest (handleFailed); an AdMob one is closed through
/// GoogleMobileAd.CloseAdForTest.
/// </summary>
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

	/// <summary>Calls to LoadAd so far.</summary>
	public int loadRequests { get; private set; }
	/// <summary>The network whose ad is showing, AdType.None when none is.</summary>
	public AdType showing { get; private set; } = AdType.None;

	/// <summary>Picks a network and shows its ad: the filled network, else AdType.None (an AdType value).</summary>
	public AdType LoadAd()
	{
		loadRequests++;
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

	/// <summary>Test-only: the network LoadAd picks (an AdType value; AdType.None: no fill).</summary>
	public static void FillForTest(AdType type)
	{
		fill = type;
	}

	/// <summary>Test-only: the showing ad ends normally (onContinue).</summary>
	public bool ContinueForTest()
	{
		if (showing == AdType.None)
			return false;
		showing = AdType.None;
		if (onContinue != null)
			onContinue();
		return true;
	}

	/// <summary>Test-only: the showing ad fails (handleFailed).</summary>
	public bool FailForTest()
	{
		if (showing == AdType.None)
			return false;
		showing = AdType.None;
		if (handleFailed != null)
			handleFailed();
		return true;
	}

	/// <summary>Test-only: the mediation switches network (onNetworkSwitched).</summary>
	public void SwitchNetworkForTest()
	{
		if (onNetworkSwitched != null)
			onNetworkSwitched();
	}
}
