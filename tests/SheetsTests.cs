/*
 * Checks how LocalDataManager loads its worksheets: a callback registered before loading ends and
 * one registered after it each run once, values from the sheets fill LocalDataObject, a sheet that
 * cannot be fetched leaves defaults, localized lookups follow the system language, and
 * cross-promotion entries fill the more-games list and button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SheetsTests
{
	[Fact]
	public void TheSevenWorksheetsFillLocalDataAndLoadingEnds()
	{
		Play.Start();
		LocalDataManager manager = LocalDataManager.Instance;
		int early = 0, late = 0;
		// Registered while loading is still running, so it runs when loading finishes; the later
		// registration runs straight away because data is already loaded.
		manager.getLocalData(() => early++);
		// One frame is not enough for loading to finish, but a second of play is.
		Host.Step();
		Assert.False(manager.isDataLoaded);
		Host.Wait(1);
		Assert.True(manager.isDataLoaded);
		manager.getLocalData(() => late++);
		Assert.Equal((1, 1), (early, late));

		LocalDataObject data = manager.localData;
		Assert.Equal(3, data.showInterstitialAfterContinue);
		Assert.Equal("example-admob-banner-android", data.adMobBanner.platformValue);
		Assert.Equal("example-admob-banner-ios", data.adMobBanner.iTunes);
		Assert.Equal(new[] { 5000, 30000, 70000, 200000 }, System.Array.ConvertAll(data.storeSettings.diamondPacks, p => p.value));
		Assert.Equal(3000, data.localItemsSettings.carSkinsPrices[2].priceDiamonds);
		Assert.Equal("Example Pilot", data.crossPromotion.thumbs[1].name);
		Assert.Equal("Zielzeit:", data.localizationStrings["DE"]["TargetTime"]);
		Assert.Equal("VIDEO ANSEHEN", data.localizationStrings["DE"]["WatchVideo"]);

		int updated = 0;
		// mUpdate puts showInterstitialAfterContinue back to 0 before fetching again; after a
		// second it is 3 again, the update callback has run once and the first callback has not
		// run again.
		manager.mUpdate(() => updated++);
		Assert.Equal(0, manager.localData.showInterstitialAfterContinue);
		Host.Wait(1);
		Assert.Equal((1, 1, 3), (updated, early, manager.localData.showInterstitialAfterContinue));
	}

	[Fact]
	public void AWorksheetThatCannotBeHadLeavesItsDefaultsAndLoadingStillEnds()
	{
		Play.Start();
		// The sheet id is changed before the first second of play, so the fetch fails. Loading
		// still finishes and leaves 0, an empty price list, three thumbs and no Parking key.
		LocalDataManager.Instance.customSpreadsheetId = "no-such-sheet";
		Host.Wait(1);
		LocalDataObject data = LocalDataManager.Instance.localData;
		Assert.True(LocalDataManager.Instance.isDataLoaded);
		Assert.Equal(0, data.showInterstitialAfterContinue);
		Assert.Empty(data.localItemsSettings.carSkinsPrices);
		Assert.Equal(3, data.crossPromotion.thumbs.Count);
		Assert.False(data.localizationStrings["EN"].ContainsKey("Parking"));
	}

	[Fact]
	public void LocalizedTextIsInThePlayersLanguage()
	{
		// The German system language is saved as the DE code, and lookups then read the DE table.
		Play.ToTitle(language: SystemLanguage.German);
		LocalDataManager manager = LocalDataManager.Instance;
		Assert.Equal("DE", DataManager.Instance.persistentObject.currentLanguage);
		Assert.Equal("VIDEO ANSEHEN", manager.localizedText("WatchVideo"));
		Assert.Equal("PARKE DAS FLUGZEUG!", manager.localizedText("Parking", true));
		// The log is cleared first so the missing-key message found afterwards must come from this
		// lookup, which returns an empty string.
		Host.logLines.Clear();
		Assert.Equal("", manager.localizedText("NoSuchKey", true));
		Assert.Contains(Host.logLines, line => line.Contains("Language Key not found!"));
	}

	[Fact]
	public void MoreGamesListsTheEntriesAndATapOpensItsStoreLink()
	{
		Play.ToTitle();
		Play.Tap("MoreGamesButton", 1);
		// Rows are cloned as element00 upward; element01 is the second entry, and with the loaded
		// data there is no fourth row.
		GameObject second = Play.Find("MoreGamesTable/element01");
		CrosspromotionPanelButton button = second.GetComponent<CrosspromotionPanelButton>();
		Assert.Equal("Example Pilot", button.title.text);
		Assert.Same(CrosspromotionManager.Instance.thumbSprites[1], button.image.sprite);
		Assert.False(Play.Active("MoreGamesTable/element03"));
		Play.Tap("MoreGamesTable/element01");
		Assert.Equal("https://example.com/store/android/example-pilot", Host.lastOpenedUrl);
		// The click event records the index as an underscore followed by the number.
		Assert.Equal("_1", Play.LastEvent("MoreGamesCrosspromotionButtonClick")["Index"]);
	}

	[Fact]
	public void CrosspromotionButtonFallsBackToTheFirstEntryOnceLoaded()
	{
		// Index 7 has no matching entry. Before loading, a tap opens nothing and sends no event;
		// once loaded, the tap opens the first entry's link, so exactly one click event is
		// counted.
		Play.Start();
		GameObject go = new GameObject("Crosspromotion");
		CrosspromotionButton1 button = go.AddComponent<CrosspromotionButton1>();
		button.index = 7;
		button.image = go.AddComponent<Image>();
		Host.Tap(go);
		Assert.Null(Host.lastOpenedUrl);
		Host.Wait(1);
		Host.Tap(go);
		Assert.Equal("https://example.com/store/android/example-racer", Host.lastOpenedUrl);
		Assert.Equal(1, Play.Events("PanelCrosspromotionButtonClick"));
	}
}
