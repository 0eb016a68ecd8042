/*
 * Implements AdProviderInterface on top of GoogleMobileAd, and its readiness checks read the
 * service's flags. The caller's actions are kept in fields, and one private handler per service
 * event forwards to them. Each show first removes the earlier subscription and action, so a click
 * or close calls this class at most once. Banner clicks keep firing, while the interstitial
 * actions run once each.
 */
using UnityEngine;
using WelbeVel.Common;

public class UnionAppAdapter : Singleton<UnionAppAdapter>, AdProviderInterface
{
    public string InterstitialID = "ssr@debuginterstitial";
	public string BannerID = "ssr@debugbanner";
    public string WallAdID = string.Empty;
    
    // Ad provider: each call is handed to the GoogleMobileAd service.
    private System.Action bannerClickAction;
    private System.Action interstitialClickAction;
    private System.Action interstitialCloseAction;

    public bool hasBanner()
    {
        return GoogleMobileAd.IsBannerReady;
    }

    /// <summary>
    /// onClick runs on every click of this banner until it is hidden or shown again.
    /// </summary>
    public void showBanner(string bannerAlignment, System.Action onClick)
    {
        // Removing before adding keeps a single subscription, since adding the same handler twice
        // would make one click run onClick twice.
        removeBannerClick();
        bannerClickAction = onClick;
        GoogleMobileAd.OnBannerClicked += onBannerClicked;
        GoogleMobileAd.ShowBanner(BannerID, bannerAlignment);
    }

    public void hideBanner()
    {
        removeBannerClick();
        GoogleMobileAd.HideBanner();
    }

    public bool hasInterstitial()
    {
        return GoogleMobileAd.IsInterstitialReady;
    }

    /// <summary>
    /// onClick runs at most once and onClose once, when this interstitial closes.
    /// </summary>
    public void showInterstitial(System.Action onClick, System.Action onClose)
    {
        removeInterstitialHandlers();
        interstitialClickAction = onClick;
        interstitialCloseAction = onClose;
        GoogleMobileAd.OnInterstitialClicked += onInterstitialClicked;
        GoogleMobileAd.OnInterstitialClosed += onInterstitialClosed;
        GoogleMobileAd.ShowInterstitialAd();
    }

    public bool hasVideo(string placement)
    {
        return GoogleMobileAd.IsRewardedVideoReady;
    }

    /// <summary>
    /// The placement is passed through, though hasVideo checks readiness without it.
    /// </summary>
    public void showVideo(string placement, System.Action onReward)
    {
        GoogleMobileAd.ShowRewardedVideo(placement, onReward);
    }

    private void onBannerClicked()
    {
        if (bannerClickAction != null)
        {
            bannerClickAction();
        }
    }

    private void removeBannerClick()
    {
        GoogleMobileAd.OnBannerClicked -= onBannerClicked;
        bannerClickAction = null;
    }

    private void onInterstitialClicked()
    {
        // The handler unsubscribes itself and clears the field before invoking, so a second click
        // never runs the action again.
        GoogleMobileAd.OnInterstitialClicked -= onInterstitialClicked;
        System.Action action = interstitialClickAction;
        interstitialClickAction = null;
        if (action != null)
        {
            action();
        }
    }

    private void onInterstitialClosed()
    {
        // The close action is taken before the fields are cleared, so onClose may call
        // showInterstitial again and its new handlers stay attached.
        System.Action action = interstitialCloseAction;
        removeInterstitialHandlers();
        if (action != null)
        {
            action();
        }
    }

    private void removeInterstitialHandlers()
    {
        // Removing a handler that was never added does nothing, so this is fine to call before
        // anything was shown.
        GoogleMobileAd.OnInterstitialClicked -= onInterstitialClicked;
        GoogleMobileAd.OnInterstitialClosed -= onInterstitialClosed;
        interstitialClickAction = null;
        interstitialCloseAction = null;
    }
}
