/*
 * Shows interstitials from the GoogleMobileAd service through IShowAd. Show subscribes to the
 * closed and failed events, then either requests a load or shows an ad that Preload already
 * received. OnError and OnClose unsubscribe and raise the matching callback, and one load is
 * requested at Start.
 */
using UnityEngine;
using System;
using System.Net;

public class ShowAdWhenLoaded : MonoBehaviour, IShowAd
{
    public event Action OnFailCallBack;
    public event Action OnCloseCallBack;
    private bool refFound = false;
    private bool error = false;
    /// <summary>
    /// Set by OnReceive once Preload's ad has arrived; Show uses it once and resets it.
    /// </summary>
    private bool isPreLoad = false;
    private bool firstRun = true;
    void Awake()
    {
        GoogleMobileAd.Init();
    }
    void Start()
    {
        if(firstRun)
        {
            GoogleMobileAd.LoadInterstitialAd();
            firstRun = false;
        }
        
    }
    public void Show()
    {
        error = false;
        GoogleMobileAd.OnInterstitialClosed += OnClose;
        GoogleMobileAd.OnInterstitialFailedLoading += OnError;
        if (!isPreLoad)
        {
            GoogleMobileAd.LoadInterstitialAd();
        }
        else
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
        isPreLoad = false;
    }

    private void OnError()
    {
        error = true;
        if (OnFailCallBack != null)
            OnFailCallBack();
        // OnError ends in OnClose to unsubscribe, and error being true stops the close callback,
        // so a failure raises only OnFailCallBack.
        OnClose();
    }

    private void OnClose()
    {
        GoogleMobileAd.OnInterstitialClosed -= OnClose;
        GoogleMobileAd.OnInterstitialFailedLoading -= OnError;
        if (!error && OnCloseCallBack != null)
        {
            OnCloseCallBack();
        }
    }

    bool HasInternetConnection()
    {
        WebClient client = null;
        System.IO.Stream stream = null;
        try
        {
            client = new WebClient();
            stream = client.OpenRead("http://www.google.com");
            Debug.Log("Internet Available");
            return true;
        }
        catch (WebException e)
        {
            Debug.Log(e);
            return false;
        }
        finally
        {
            if (client != null) { client.Dispose(); }
            if (stream != null) { stream.Dispose(); }
        }
    }
    public void Preload()
    {
        GoogleMobileAd.LoadInterstitialAd();
        // OnReceive removes itself, so each Preload sets the flag at most once.
        GoogleMobileAd.OnInterstitialLoaded += OnReceive;
    }
    private void OnReceive()
    {
        GoogleMobileAd.OnInterstitialLoaded -= OnReceive;
        isPreLoad = true;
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
    }
}
