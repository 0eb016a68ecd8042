/*
 * Exercises the store, the ad manager and the loading screen through test hooks on the billing and
 * mobile ad singletons. Billing and Ads look up their singletons on each access. FillForTest
 * decides whether ads are available, and FinishVideoForTest, CloseAdForTest and ClickBannerForTest
 * return whether there was an ad to act on. Loader builds a bare loading screen with a registered
 * empty scene and one of two ad components, shared by the loading tests.
 */
using UM;
using UM.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreAdsTests
{
	/// <summary>
	/// Store rows are cloned as element00 upward: row 0 is the free video pack and rows 1 to 4 are
	/// the paid packs from the sheet.
	/// </summary>
	static ItemButtonStore Row(int index)
	{
		return Play.Find("DiamondsTable/element0" + index).GetComponent<ItemButtonStore>();
	}

	static UM_InAppPurchaseManager Billing
	{
		get { return SA_Singleton<UM_InAppPurchaseManager>.Instance; }
	}

	static GlobalAdManager Ads
	{
		get { return PersistentLocalSingleton<GlobalAdManager>.Instance; }
	}

	[Fact]
	public void TheStoreListsTheVideoPackAndThePacksWithTheirPrices()
	{
		Play.ToTitle();
		string secondPack = LocalDataManager.Instance.localData.storeSettings.diamondsPacksName(1);
		// Only the second pack gets a store price; row 1 has none and shows another price text, as
		// the next checks show.
		Billing.AddProductForTest(new UM_InAppProduct { id = secondPack, LocalizedPrice = "4,99 EUR" });
		Play.Tap("StoreButton", 1);
		Assert.Equal("1000x", Row(0).currencyLabel.text);
		Assert.Equal("WATCH VIDEO", Row(0).localPriceLabel.text);
		Assert.Equal(("5000x", "0.99 $"), (Row(1).currencyLabel.text, Row(1).localPriceLabel.text));
		Assert.Equal("4,99 EUR", Row(2).localPriceLabel.text);
		Assert.Equal("200000x", Row(4).currencyLabel.text);
		Play.Tap("RestoreButton");
		Assert.Equal(1, Billing.restoreRequests);
	}

	[Fact]
	public void AnUnpaidPurchaseFailsAndAPaidOneAddsDiamondsAndTurnsAdsOff()
	{
		Play.ToTitle();
		Play.Tap("StoreButton", 1);
		// With paid mode off the purchase fails: a failure panel clone opens and no diamonds are
		// added, and cancelling closes it.
		Play.Tap("DiamondsTable/element01", 0.5f);
		Assert.True(Play.Active("PurchaseFailedPanel(Clone)"));
		Assert.Equal(0, DataManager.Instance.persistentObject.diamonds);
		Play.Tap("PurchaseCancelButton");
		Assert.False(Play.Active("PurchaseFailedPanel(Clone)"));
		Assert.True(Play.Active("SkipAdsButton"));

		// With paid mode on, buying rows 1 and 2 gives 5000 + 30000 = 35000 diamonds, turns ads
		// off, sends one Spender event for the two purchases and hides both skip-ads controls.
		Billing.SetPaidForTest(true);
		Play.Tap("DiamondsTable/element01");
		Play.Tap("DiamondsTable/element02", 0.5f);
		PersistentObjectData saved = DataManager.Instance.persistentObject;
		Assert.Equal(35000, saved.diamonds);
		Assert.False(saved.isShowingAds);
		Assert.Equal(1, Play.Events("Spender"));
		Assert.False(Play.Active("SkipAdsButton"));
		Assert.False(Play.Active("RemoveAdsLabel"));
		Assert.Equal("35000", Play.Text("StoreDiamondsLabel"));
	}

	[Fact]
	public void TheFreePackPlaysThreeVideosThenWaitsTenMinutes()
	{
		Play.ToTitle();
		Play.Tap("StoreButton", 1);
		// The video row's icon changes from sprite 0 to sprite 1 one frame after an ad fills.
		Assert.Same(Row(0).icon.sprites[0], Row(0).icon.image.sprite);
		GoogleMobileAd.FillForTest(true);
		Host.Step();
		Assert.Same(Row(0).icon.sprites[1], Row(0).icon.image.sprite);
		// Three finished videos at 1000 each make 3000. The row then shows a ten-minute wait (up
		// to a few seconds already gone), and a fourth tap starts no video.
		for (int i = 0; i < 3; i++)
		{
			Play.Tap("DiamondsTable/element00");
			Assert.True(GoogleMobileAd.FinishVideoForTest());
			Host.Step();
		}
		Assert.Equal(3000, DataManager.Instance.persistentObject.diamonds);
		Assert.Matches("^WAIT FOR: (10:00|09:5[0-9])$", Row(0).localPriceLabel.text);
		Play.Tap("DiamondsTable/element00");
		Assert.False(GoogleMobileAd.FinishVideoForTest());
	}

	[Fact]
	public void BannersInterstitialsAndVideosGoThroughTheAdapter()
	{
		Play.ToTitle();
		// With no fill, the banner only records an empty event, and a crosspromotion interstitial
		// leaves the black screen off.
		Ads.showBanner("bottom", "menu");
		Assert.Equal(1, Play.Events("AdEmpty_Banner"));
		LocalDataManager.Instance.localData.enableCrosspromotionInterstitial = true;
		Ads.showInterstitial("win");
		Assert.False(Ads.blackScreen.activeSelf);
		GoogleMobileAd.FillForTest(true);
		Ads.showBanner("bottom", "menu");
		Assert.True(GoogleMobileAd.IsBannerShown);
		Assert.True(GoogleMobileAd.ClickBannerForTest());
		Assert.Equal(1, Play.Events("AdClick_Banner"));
		Ads.hideBanner();
		Assert.False(GoogleMobileAd.IsBannerShown);

		// Three interstitials tagged continue are requested; the first two start nothing and the
		// third starts one and raises the black screen.
		Ads.showInterstitial(0, "continue");
		Ads.showInterstitial(0, "continue");
		Assert.Equal(0, Play.Events("AdStarted_Interstitial"));
		Ads.showInterstitial(0, "continue");
		Assert.Equal(1, Play.Events("AdStarted_Interstitial"));
		Assert.True(Ads.blackScreen.activeSelf);
		// With timeScale at 0 the black screen is still up 0.6 s after the close and gone by 1 s,
		// so its delay runs regardless of scaled time.
		Time.timeScale = 0;
		Host.Wait(2);
		Assert.True(GoogleMobileAd.CloseAdForTest());
		Host.Wait(0.6f);
		Assert.True(Ads.blackScreen.activeSelf);
		Host.Wait(0.4f);
		Assert.False(Ads.blackScreen.activeSelf);

		// The reward callback runs only once the video finishes, not when it is requested.
		bool rewarded = false;
		Ads.showVideoAds(() => rewarded = true, "rewardedVideo");
		Assert.False(rewarded);
		Assert.True(GoogleMobileAd.FinishVideoForTest());
		Assert.True(rewarded);
		Assert.Equal(1, Play.Events("AdComplete_Video"));

		// With ads off in the save, a win interstitial starts nothing, so the count stays at 1.
		DataManager.Instance.persistentObject.isShowingAds = false;
		Ads.showInterstitial("win");
		Assert.Equal(1, Play.Events("AdStarted_Interstitial"));
	}

	/// <summary>
	/// Builds a loader kept across scene loads, with either a mediated ad component timing out
	/// after 1 s or a plain one, an overlay holding the progress text, and a black overlay.
	/// </summary>
	static LoadingScreen Loader(bool mediated, out GameObject overlay, out Text percent)
	{
		// Registers a scene named Empty whose load creates a marker object.
		Host.RegisterScene("Empty", () => new GameObject("EmptyMarker"));
		GameObject go = new GameObject("Loader");
		Object.DontDestroyOnLoad(go);
		if (mediated)
			go.AddComponent<ShowMediatedAdOnLoad>().timeoutLength = 1;
		else
			go.AddComponent<ShowAdWhenLoaded>();
		LoadingScreen loader = go.AddComponent<LoadingScreen>();
		overlay = new GameObject("Overlay");
		overlay.transform.SetParent(go.transform);
		loader.OverLay = overlay;
		loader.BlackOverLay = new GameObject("Black");
		loader.BlackOverLay.transform.SetParent(go.transform);
		ProgressBar bar = go.AddComponent<ProgressBar>();
		bar.Text = overlay.AddComponent<Text>();
		percent = bar.Text;
		return loader;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LoadingScreenHoldsTheSceneUntilTheAdEnds(bool mediated)
	{
		Play.ToTitle();
		GameObject overlay;
		Text percent;
		LoadingScreen loader = Loader(mediated, out overlay, out percent);
		loader.Load("Empty");
		Assert.True(overlay.activeSelf);
		// Progress must reach 90% within 60 steps; the step limit stops the test hanging if it
		// never does.
		Assert.True(Host.StepUntil(() => percent.text == "90%", 60));
		Host.Wait(0.5f);
		// Half a second on, the plain ad has already let the scene switch, while the mediated one
		// is still in GameScene until its 1 s timeout; after another second both are in Empty with
		// both overlays hidden.
		Assert.Equal(mediated ? "GameScene" : "Empty", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Host.Wait(1);
		Assert.Equal("Empty", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.False(overlay.activeSelf);
		Assert.False(loader.BlackOverLay.activeSelf);
	}

	[Fact]
	public void LoadFakeKeepsTheOverlayUntilTheAdFailsOrEndsAtOnceWithoutAd()
	{
		Play.ToTitle();
		GameObject overlay;
		Text percent;
		LoadingScreen loader = Loader(false, out overlay, out percent);
		int called = 0;
		// With an ad component, LoadFake waits for the ad: the callback runs one frame after Show,
		// and the overlay hides within 1.2 s.
		loader.LoadFake(() => called++);
		Host.Wait(1);
		Assert.True(overlay.activeSelf);
		loader.GetComponent<ShowAdWhenLoaded>().Show();
		Host.Step();
		Assert.Equal(1, called);
		Host.Wait(1.2f);
		Assert.False(overlay.activeSelf);

		// A loader with no ad component calls back at once, and its overlay hides within 1.2 s.
		LoadingScreen plain = new GameObject("PlainLoader").AddComponent<LoadingScreen>();
		plain.OverLay = new GameObject("PlainOverlay");
		plain.BlackOverLay = new GameObject("PlainBlack");
		plain.LoadFake(() => called++);
		Assert.Equal(2, called);
		Host.Wait(1.2f);
		Assert.False(plain.OverLay.activeSelf);
	}

	[Fact]
	public void AdsThatFailOrCloseWithNoListenerEndQuietly()
	{
		Play.ToTitle();
		// Show with nothing loaded, a close with no listener, and InvokeClose on a bare mediated
		// component must all return without throwing.
		ShowAdWhenLoaded ad = new GameObject("Ad").AddComponent<ShowAdWhenLoaded>();
		ad.Show();
		Host.Step();
		GoogleMobileAd.FillForTest(true);
		ad.Preload();
		Host.Step();
		ad.Show();
		Assert.True(GoogleMobileAd.CloseAdForTest());
		new GameObject("Mediated").AddComponent<ShowMediatedAdOnLoad>().InvokeClose();
	}
}
