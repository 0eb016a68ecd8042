/*
 * Loads a scene asynchronously behind an overlay and holds its activation until an optional
 * interstitial ad closes or fails. Load starts a coroutine with activation held, and Update waits
 * for progress to reach 0.9. It then either shows the ad after a short real-time wait or activates
 * the scene at once. The ad's close or fail callback activates the scene after SceneDelay. Once
 * the operation is done, Update hides the overlay and clears it for the next Load. All delays
 * count unscaled time, so they still run while Time.timeScale is zero.
 */
using UnityEngine;
using WelbeVel.Common;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScreen : Singleton<LoadingScreen>
{
    /// <summary>
    /// Found on the same GameObject in Awake; when it is null the ad step is skipped and the scene
    /// activates as soon as loading reaches 0.9.
    /// </summary>
    private IShowAd ad;
    public Action<string> onSceneChanged = null;

    [Header("Canvas overlay to show when loading")]
    public GameObject OverLay = null;
    public GameObject BlackOverLay = null;
    public bool PreloadAfterSceneLoad = false;
    [Header("Shows the ad when scene is loaded")]
    public bool EnableAd = true;
    [Header("Amount of seconds before showing the scene")]
    public float SceneDelay = 0f;
    [HideInInspector]
    public bool sceneIsLoaded = true;
    /// <summary>
    /// Makes Update's ad-or-show branch run once per load; Load resets it.
    /// </summary>
    private bool isVirtuallyDone = false;
    private float FakeLoad = 0f;
    private bool isFakeLoading = false;
    private AsyncOperation async = null;
    protected override void Awake()
    {
        base.Awake();
        ad = (IShowAd)GetComponent(typeof(IShowAd));
    }
    public float Progress
    {
        // While activation is held, Unity stops progress at 0.9, so a bar reads at most 90% until
        // ShowScene runs.
        get { return (async == null) ? 0f : async.progress; }
    }
    public void ShowLoadingScreen()
    {
        OverLay.SetActive(true);
    }
    public void HideLoadingScreen()
    {
        OverLay.SetActive(false);
    }
    public void Load(string levelName)
    {
        // A finished operation is set to null in Update, so a non-null, unfinished one means a
        // load is still running and this call is ignored.
        if (async != null && !async.isDone)
        {
            return;
        }
        sceneIsLoaded = false;
        Debug.LogWarning("OnSceneChanged is null " + (onSceneChanged == null));
        if (onSceneChanged != null)
            onSceneChanged(levelName);
        isVirtuallyDone = false;
        if (ad != null)
        {
            // These handlers are removed again in ShowScene, so ad events after the scene is shown
            // no longer reach this load.
            ad.OnCloseCallBack += OnAdClosed;
            ad.OnFailCallBack += OnAdFailClosed;
        }
        OverLay.SetActive(true);
        StartCoroutine(LoadScene(levelName));
    }
    public void Load(int index)
    {
        if (async != null && !async.isDone)
        {
            return;
        }
        sceneIsLoaded = false;
        isVirtuallyDone = false;
        if (ad != null)
        {
            ad.OnCloseCallBack += OnAdClosed;
            ad.OnFailCallBack += OnAdFailClosed;
        }
        OverLay.SetActive(true);
        StartCoroutine(LoadSceneByIndex(index));
    }
    private IEnumerator LoadSceneByIndex(int index)
    {
        async = SceneManager.LoadSceneAsync(index);
        // Holding activation keeps isDone false and progress at 0.9 until ShowScene sets this
        // flag, which is what Update relies on.
        async.allowSceneActivation = false;
        yield return async;
    }
    private IEnumerator LoadScene(string levelName)
    {
        async = SceneManager.LoadSceneAsync(levelName);
        async.allowSceneActivation = false;
        yield return async;
    }
    //If ad failed to load, simply load the next scene
    private void OnAdFailClosed()
    {
        Debug.Log("Ad failed");
        UnscaledInvoke("ShowScene", SceneDelay);
    }
    //If ad is closed by user
    private void OnAdClosed()
    {
        Debug.Log("Ad Closed by user");
        UnscaledInvoke("ShowScene", SceneDelay);
    }
    //Simply allow the scene acitvate to show it
    private void ShowScene()
    {
        Debug.Log("Showing Next Scene");
        async.allowSceneActivation = true;
        if (ad != null)
        {
            ad.OnCloseCallBack -= OnAdClosed;
            ad.OnFailCallBack -= OnAdFailClosed;
        }
        sceneIsLoaded = true;
    }
    /// <summary>
    /// Called by Unity after a scene loads; it closes both overlays even if a fake load left them
    /// open.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        SafetyClose();
    }
    void Update()
    {
        if (!isVirtuallyDone && async != null && async.progress >= 0.9f)
        {
            if (ad != null && EnableAd)
            {
                Debug.Log("Ad.show initiating");
                // The black overlay goes up first, and DisplayAd follows 0.1 real seconds later
                // through SendMessage.
                BlackOverLay.SetActive(true);
                UnscaledInvoke("DisplayAd", 0.1f);
            }
            else
            {
                ShowScene();
            }
            isVirtuallyDone = true;
        }
        // isDone turns true only after activation completes, so the overlay stays up during the
        // switch.
        if (async != null && async.isDone)
        {
            OverLay.SetActive(false);
            if (PreloadAfterSceneLoad && ad != null)
            {
                ad.Preload();
            }
            async = null;
        }
    }
    void DisplayAd()
    {
        ad.Show();
    }
    /// <summary>
    /// No scene is loaded here. The overlay stays up until the ad closes or fails. cb is added to
    /// both events because only one of them fires per ad. Without an ad, cb runs at once.
    /// </summary>
    public void LoadFake(Action cb)
    {
        FakeLoad = 0f;
        if (ad != null)
        {
            ad.OnCloseCallBack += OnFakeLoadClose;
            ad.OnFailCallBack += OnFakeLoadClose;
            if (cb != null)
            {
                ad.OnCloseCallBack += cb;
                ad.OnFailCallBack += cb;
            }
        }
        isFakeLoading = true;
        OverLay.SetActive(true);
        if (ad == null)
        {
            // Without an ad, OnFakeLoadClose schedules SafetyClose one real second later, so the
            // overlay just shown stays up for that second.
            OnFakeLoadClose();
            if (cb != null)
                cb();
        }
    }
    void OnFakeLoadClose()
    {
        // Clearing both events inside an event call does not stop the rest of that call, because
        // the delegate list being invoked is fixed; cb therefore still runs after this handler.
        UnscaledInvoke("SafetyClose", 1f);
        if (ad != null)
        {
            ad.ClearCloseCallBack();
            ad.ClearFailCallBack();
        }
        isFakeLoading = false;
    }
    void SafetyClose()
    {
        OverLay.SetActive(false);
        BlackOverLay.SetActive(false);
    }
    public void UnscaledInvoke(string functionName, float delay)
    {
        // The target is called through SendMessage, so it must be a method on a component of this
        // GameObject.
        StartCoroutine(InvokeRealTimeHelper(functionName, delay));
    }
    IEnumerator InvokeRealTimeHelper(string functionName, float delay)
    {
        float timeElapsed = 0f;
        // With delay 0 the loop is skipped and SendMessage runs inside StartCoroutine, before
        // UnscaledInvoke returns; otherwise the call lands up to one frame after the delay.
        while(timeElapsed < delay)
        {
            timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }
        SendMessage(functionName);
    }
}
