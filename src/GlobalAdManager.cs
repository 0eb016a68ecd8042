/*
 * Routes banner, interstitial and video ad requests to a list of provider GameObjects, each read
 * through its AdProviderInterface component, and reports starts, clicks, completions and empty
 * results to AnalyticsManager. Banners and videos go to the first provider, in array order, that
 * reports an ad. Interstitials use the single provider at SwitchIndex, which the counted
 * showInterstitial overload advances after every call. That overload also counts calls per kind
 * against limits read from LocalDataManager in CustomStart, so CustomStart must run before it. A
 * shared blackScreen object is shown while an interstitial or video plays and hidden when the
 * provider reports it finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalAdManager : PersistentLocalSingleton<GlobalAdManager>
{
    private const bool CROSSPROMOTION = true;

    public const string VIDEO_ZONE_ID = "video";
    public const string REAWRD_ZONE_ID = "rewardedVideo";

    /// <summary>
    /// Full-screen object shown while an interstitial or video is playing. CustomStart hides it,
    /// and each ad's finish callback hides it again.
    /// </summary>
    public GameObject blackScreen;
    /// <summary>
    /// Providers in priority order: banners and videos take the first entry that has an ad, and
    /// interstitials take the entry at SwitchIndex. Each object is read through
    /// GetComponent&lt;AdProviderInterface&gt;(), so an entry without that component fails when
    /// used.
    /// </summary>
    public GameObject[] adProviderObjects;

    /// <summary>
    /// Number of calls needed per interstitial kind, indexed by the first argument of the counted
    /// showInterstitial overload: 0 uses showInterstitialAfterContinue and 1 uses
    /// showInterstitialAfterRestart.
    /// </summary>
    internal int[] adIndexMax;
    /// <summary>
    /// Calls counted so far for each kind; a kind's counter goes back to 0 whenever it reaches its
    /// limit.
    /// </summary>
    internal int[] adIndexNumber;

    /// <summary>
    /// Position in adProviderObjects of the provider used for the next interstitial; the counted
    /// showInterstitial overload advances it and wraps it.
    /// </summary>
    private int SwitchIndex = 0;


    protected override void CustomStart()
    {
        blackScreen.SetActive(false);

        print("Custom Show Instartitial");
        // The limits are copied as ints once here, so a later reload of localData (for example by
        // LocalDataManager.mUpdate) does not change them.
        adIndexMax = new int[]
        {
            CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.showInterstitialAfterContinue,
            CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.showInterstitialAfterRestart
        };

        adIndexNumber = new int[adIndexMax.Length];
        Array.Clear(adIndexNumber, 0, adIndexNumber.Length);
    }

    #region BANNER
    // Methods
    //----------------------------------------------------------------------------
    public bool hasBanner()
    {
        // Returns true as soon as any provider reports a banner; returns false for an empty
        // provider array.
        foreach (GameObject provider in adProviderObjects)
        {
            if (provider.GetComponent<AdProviderInterface>().hasBanner())
            {
                return true;
            }
        }

        return false;
    }

    // Banner
    #region Banner
    public void showBanner(string bannerAlignment, string adPlacement)
    {
        try
        {
            foreach (GameObject provider in adProviderObjects)
            {
                print("Banner: " + provider.GetComponent<AdProviderInterface>() + " has add: " + provider.GetComponent<AdProviderInterface>().hasBanner());
            }

            if (hasBanner())
            {
                foreach (GameObject provider in adProviderObjects)
                {
                    if (provider.GetComponent<AdProviderInterface>().hasBanner())
                    {
                        PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdStarted_Banner", new Dictionary<string, object>
                        {
                            { "Placement", adPlacement },
                            { "Alignment", bannerAlignment },
                            { "AdProvider", provider.GetComponent<AdProviderInterface>().ToString() }
                        });

                        // The callback passed to the provider runs on a click and records
                        // AdClick_Banner with the same placement and alignment.
                        provider.GetComponent<AdProviderInterface>().showBanner(bannerAlignment, () =>
                        {
                            PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdClick_Banner", new Dictionary<string, object>
                            {
                                { "Placement", adPlacement },
                                { "Alignment", bannerAlignment },
                                { "AdProvider", provider.GetComponent<AdProviderInterface>().ToString() }
                            });
                        });

                        // The break keeps this to one provider: the first one in array order that
                        // has a banner.
                        break;
                    }
                }
            }
            else
            {
                PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdEmpty_Banner", new Dictionary<string, object>
                {
                    { "Placement", adPlacement },
                    { "Alignment", bannerAlignment }
                });
            }
        }
        catch(Exception ex)
        {
            // Any exception from a provider or analytics call is only logged by its message, so
            // the caller gets no signal that the banner failed.
            Debug.Log(ex.Message);
        }
    }

    public void hideBanner()
    {
        // Every provider is told to hide, not just the one that showed, because this class does
        // not record which one showed.
        foreach (GameObject provider in adProviderObjects)
        {
            provider.GetComponent<AdProviderInterface>().hideBanner();
        }
    }
    #endregion
    //----------------------------------------------------------------------------
    #endregion


    #region INTERSTITIAL
    // Methods
    //----------------------------------------------------------------------------
    public bool hasInterstitial()
    {
        // With cross-promotion enabled this returns true without asking any provider. Otherwise
        // only the provider at SwitchIndex counts, even if another provider has an interstitial
        // ready.
        if (CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.enableCrosspromotionInterstitial)
        {
            return true;
        }
        else
        {
            GameObject provider = adProviderObjects[SwitchIndex];
            return provider.GetComponent<AdProviderInterface>().hasInterstitial();
        }
    }

    // Interstitial
    #region Interstitial
    public void showInterstitial(string adPlacement, Action onFinished = null)
    {
        print("sadasdas :" + SwitchIndex);

        try
        {
            foreach (GameObject provider in adProviderObjects)
            {
                print("Interstitial: " + provider.GetComponent<AdProviderInterface>() + " has add: " + provider.GetComponent<AdProviderInterface>().hasInterstitial());
            }

            // With isShowingAds false nothing is shown, no analytics event is sent and onFinished
            // is not called.
            if (CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.isShowingAds)
            {
                if (hasInterstitial())
                {
                    GameObject provider = adProviderObjects[SwitchIndex];
                    // hasInterstitial can return true through cross-promotion while this provider
                    // has no ad; then the screen is not blocked and, as with no ad, onFinished is
                    // not called.
                    if(provider.GetComponent<AdProviderInterface>().hasInterstitial())
                    {
                        // block screen
                        Utils.setVisible(blackScreen, true);

                        PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdStarted_Interstitial", new Dictionary<string, object>
                        {
                            { "Placement", adPlacement },
                            { "AdProvider", provider.GetComponent<AdProviderInterface>().ToString() }
                        });

                        // The first callback runs on a click. The second runs when the ad
                        // finishes: it calls onFinished and then hides blackScreen after 0.8
                        // seconds of unscaled time, so the screen is still covered while
                        // onFinished runs.
                        provider.GetComponent<AdProviderInterface>().showInterstitial(() =>
                        {
                            PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdClick_Interstitial", new Dictionary<string, object>
                            {
                                { "Placement", adPlacement },
                                { "AdProvider", provider.GetComponent<AdProviderInterface>().ToString() }
                            });
                        }, () =>
                        {
                            if (onFinished != null)
                            {
                                onFinished();
                            }

                            CustomUnitySingletonPersistent<UnScaledTime>.Instance.setDelay(0.8f, () =>
                            {
                                blackScreen.SetActive(false);
                            });
                        });
                    }
                }
                else
                {
                    PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdEmpty_Interstitial", new Dictionary<string, object>
                    {
                        { "Placement", adPlacement }
                    });
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }

        // This method never advances SwitchIndex itself; it only wraps an index at or beyond the
        // array length back to 0.
        if (SwitchIndex >= adProviderObjects.Length)
        {
            SwitchIndex = 0;
        }
    }

    /// <summary>
    /// Counts calls per kind and shows an interstitial only on every adIndexMax[index]-th call.
    /// With a limit of 3, the counter goes 1, 2, then 3, which meets the limit, resets to 0 and
    /// shows. A limit of 0 or less shows on every call. An index other than 0 or 1 throws, since
    /// this method has no try block.
    /// </summary>
    public void showInterstitial(int index, string adPlacement, Action onFinished = null)
    {
        if(CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.isShowingAds)
        {
            print("Show Ads Index: " + adIndexNumber[index] + "/" + adIndexMax[index]);

            adIndexNumber[index]++;
            if (adIndexNumber[index] >= adIndexMax[index])
            {
                adIndexNumber[index] = 0;
                showInterstitial(adPlacement, onFinished);
            }

            // SwitchIndex advances on every counted call, whether or not an ad was shown. It
            // advances after the show, so the show used the provider at the old index. With two
            // providers it goes 0, 1, 0, 1.
            SwitchIndex++;
            if (SwitchIndex >= adProviderObjects.Length)
            {
                SwitchIndex = 0;
            }
        }
    }
    #endregion
    //----------------------------------------------------------------------------
    #endregion

    #region VIDEO ADS
    // Videos ADS
    #region Video ADS
    // Methods
    //----------------------------------------------------------------------------
    public bool hasVideo(string adPlacement)
    {
        // Returns true if any provider has a video for this placement, and false for an empty
        // array.
        foreach (GameObject provider in adProviderObjects)
        {
            if (provider.GetComponent<AdProviderInterface>().hasVideo(adPlacement))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike showInterstitial, this method does not check isShowingAds.
    /// </summary>
    public void showVideoAds(Action onFinished, string adPlacement)
    {
        try
        {
            foreach (GameObject provider in adProviderObjects)
            {
                print("Video Ad: " + provider.GetComponent<AdProviderInterface>() + " has add: " + provider.GetComponent<AdProviderInterface>().hasVideo(adPlacement));
            }

            if (hasVideo(adPlacement))
            {
                // blackScreen is shown before a provider is chosen, and only the provider's finish
                // callback hides it again.
                Utils.setVisible(blackScreen, true);

                foreach (GameObject provider in adProviderObjects)
                {
                    if (provider.GetComponent<AdProviderInterface>().hasVideo(adPlacement))
                    {
                        print(" ### Show video " + provider.GetComponent<AdProviderInterface>());
                        PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdStarted_Video", new Dictionary<string, object>
                        {
                            { "Placement", adPlacement },
                            { "AdProvider", provider.GetComponent<AdProviderInterface>().ToString() }
                        });

                        // The finish callback records AdComplete_Video and then calls onFinished
                        // without a null check, so callers must pass an action. blackScreen is
                        // hidden only after onFinished returns.
                        provider.GetComponent<AdProviderInterface>().showVideo(adPlacement, () =>
                        {
                            PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdComplete_Video", new Dictionary<string, object>
                            {
                                { "Placement", adPlacement },
                                { "AdProvider", provider.GetComponent<AdProviderInterface>().ToString() }
                            });

                            onFinished();
                            blackScreen.SetActive(false);
                        });

                        break;
                    }
                }
            }
            else
            {
                // When no provider has a video, blackScreen stays hidden and onFinished is never
                // called, so callers get no completion call.
                PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("AdEmpty_Video", new Dictionary<string, object>
                {
                    { "Placement", adPlacement }
                });
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
    #endregion
    //----------------------------------------------------------------------------
    #endregion
}
