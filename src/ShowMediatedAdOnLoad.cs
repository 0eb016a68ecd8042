/*
 * Shows an interstitial through AdsHandler, which picks the ad network on each Show. Events are
 * wired to match the returned network and removed when the ad closes, fails, times out, or the
 * network switches. From Show, Update counts unscaled seconds, and past timeoutLength it closes as
 * if the ad had closed, so the caller's close callback still fires. A network switch runs Show
 * again, which restarts the timer.
 */
using UnityEngine;
using System;

public class ShowMediatedAdOnLoad : MonoBehaviour, IShowAd
{
    public event Action OnFailCallBack;
    public event Action OnCloseCallBack;
    private bool refFound = false;
    private bool error = false;
    private bool isPreLoad = false;
    private AdType adType;
    private bool timeoutRunning;
    private float timeoutTimer;
    /// <summary>
    /// In seconds; with 0, the first Update after Show with a nonzero frame time ends the wait.
    /// </summary>
    public float timeoutLength;
    private bool firstRun = true;

    void Update()
    {
        if (!timeoutRunning)
            return;

        timeoutTimer += Time.unscaledDeltaTime;
        if (timeoutTimer > timeoutLength)
        {
            Timeout();
            timeoutRunning = false;
            timeoutTimer = 0f;
        }
    }

    public void Show()
    {
        // Set on every Show so that a network switch in AdsHandler calls back into this instance.
        AdsHandler.Instance.onNetworkSwitched = OnNetworkSwitched;

        timeoutRunning = true;
        timeoutTimer = 0f;

        error = false;
        adType = AdsHandler.Instance.LoadAd();
        AddEvents();
    }
    void OnFail()
    {
        OnError();
    }
    void AddEvents()
    {
        switch (adType)
        {
            case AdType.AdMob:
                // With no preloaded AdMob ad, the close path runs at once, so the caller goes on
                // without waiting for the timeout.
                if (!AdsHandler.Instance.IsPreloaded())
                {
                    OnClose();
                    return;
                }

                GoogleMobileAd.OnInterstitialClosed += OnClose;
                GoogleMobileAd.OnInterstitialFailedLoading += OnError;
                break;

            case AdType.UnityAds:
            case AdType.AppLovin:
            case AdType.InHouse:
            case AdType.PageAd:
                // These networks report through single delegate fields on AdsHandler that are
                // assigned, not added to, so the last Show replaces any earlier handler.
                AdsHandler.Instance.onContinue = OnClose;
                AdsHandler.Instance.handleFailed = OnFail;
                break;

            case AdType.None:
                break;
            default:
                break;
        }
    }

    private void OnError()
    {
        error = true;
        if (OnFailCallBack != null)
            OnFailCallBack();
        OnClose();
    }

    private void OnClose()
    {
        timeoutRunning = false;
        timeoutTimer = 0f;
        RemoveEvents();
        // error is reset only in Show, so after a failure this close raises no close callback.
        if (!error && OnCloseCallBack != null)
            OnCloseCallBack();
    }
    void RemoveEvents()
    {
        switch (adType)
        {
            case AdType.AdMob:
                GoogleMobileAd.OnInterstitialClosed -= OnClose;
                GoogleMobileAd.OnInterstitialFailedLoading -= OnError;
                break;

            case AdType.UnityAds:
            case AdType.AppLovin:
            case AdType.InHouse:
            case AdType.PageAd:
                AdsHandler.Instance.onContinue = null;
                AdsHandler.Instance.handleFailed = null;
                break;

            case AdType.None:
                break;
            default:
                break;
        }
    }
    void OnNetworkSwitched()
    {
        RemoveEvents();
        Show();
    }

    public void Timeout()
    {
        OnClose();
    }
    public void Preload()
    {
    }
    private void OnReceive()
    {
    }

    public void ClearFailCallBack()
    {
        OnFailCallBack = null;
    }

    public void ClearCloseCallBack()
    {
        OnCloseCallBack = null;
    }

    public void InvokeClose()
    {
        // Raises the close callback directly, without stopping the timer or removing events.
        if (OnCloseCallBack != null)
            OnCloseCallBack();
    }
}
