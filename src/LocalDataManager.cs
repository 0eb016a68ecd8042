/*
 * Loads app settings, ad codes, store settings, item prices, cross-promotion entries and
 * localization text from spreadsheet worksheets through GoogleSpreadsheetUtils into a
 * LocalDataObject, and serves the loaded text for the current language. Start issues the requests
 * through getData and then registers a completion callback that marks the data as loaded and runs
 * every action queued by getLocalData. mUpdate repeats the requests into a fresh LocalDataObject
 * and runs its own callback instead. LocalDataObject holds the parsed values, with PlatformValues
 * keeping separate Google Play and iTunes strings and picking one based on the running platform.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalDataManager : CustomUnitySingletonPersistent<LocalDataManager> {

    private const string settingsGeneralWorksheetName = "GeneralSettings";
    private const string adCodesWorksheetName = "AdCodes";
    private const string storeSettingsWorksheetName = "StoreSettings";
    private const string localPricesWorksheetName = "LocalPrices";
    private const string crossPromotionWorksheetName = "CrossPromotion";
    private const string localizationWorksheetName = "Localization";
    /// <summary>
    /// Used for the cross-promotion worksheet and the first of the two localization requests; the
    /// other five requests use the custom spreadsheet fields.
    /// </summary>
    private const string globalSpreadsheetId = "YOUR_GLOBAL_SPREADSHEET_ID";
    private const string globalSpreadsheetPass = "YOUR_GLOBAL_SPREADSHEET_PASS";

    public string companyName;
    public string appName;
    public string appNameTitle;
    public string bundleId;
    public string bundleVersion;
    public int bundleVersionCode;

    public string shortAppName;
    public string shortBundleIdentifier;
    public string bundleCompanyName;

    /// <summary>
    /// Identifier and password for the spreadsheet that holds this app's own settings; both are set
    /// in the Inspector and are empty by default.
    /// </summary>
    public string customSpreadsheetId = string.Empty;
    public string customSpreadsheetPass = string.Empty;

    /// <summary>
    /// Only mUpdate touches this list, and it only clears it; nothing in this class adds to it.
    /// </summary>
    [HideInInspector] public List<string> localDataStrings;
    [HideInInspector] public LocalDataObject localData;
    /// <summary>
    /// Set once by Start's completion callback and never reset, so mUpdate does not make
    /// getLocalData callers wait again.
    /// </summary>
    internal bool isDataLoaded = false;

    /// <summary>
    /// Multicast delegate that collects getLocalData callbacks arriving before loading ends. It is
    /// invoked once, in registration order, and then set to null.
    /// </summary>
    internal Action endLoadedAction;

    public SystemLanguage language
    {
        get
        {
            return Application.systemLanguage;
        }
    }
    /// <summary>
    /// Two-letter code from LanguageHelper; this is not the key used for localizationStrings
    /// lookups, which use DataManager's currentLanguage.
    /// </summary>
    public string languageISOString
    {
        get
        {
            return LanguageHelper.Get2LetterISOCodeFromSystemLanguage();
        }
    }


    /// <summary>
    /// Runs endLoad at once, on the caller's stack, if loading has finished; otherwise queues it
    /// for Start's completion callback. Registering the same action twice runs it twice.
    /// </summary>
    public void getLocalData(Action endLoad)
    {
        if(isDataLoaded)
        {
            endLoad();
        }
        else
        {
            endLoadedAction += endLoad;
        }
    }

    protected override void Start()
    {
        getData();

        // Registered after getData has issued its requests. result.status is only printed, so
        // isDataLoaded becomes true whatever the status is.
        GoogleSpreadsheetUtils.onEndLoadData(this, (result) =>
        {
            print(result.status);
            isDataLoaded = true;
            if (endLoadedAction != null)
            {
                endLoadedAction();
            }
            // Cleared so that queued actions run only once; later getLocalData calls run
            // immediately because isDataLoaded is now true.
            endLoadedAction = null;
        });
    }

    /// <summary>
    /// Reloads all worksheets and calls applyPrefab when loading ends. Because getData assigns a
    /// new LocalDataObject, any code holding the previous localData reference keeps the old values.
    /// </summary>
    public void mUpdate(Action applyPrefab)
    {
        print("Update ...");

        localDataStrings.Clear();
        getData();

        GoogleSpreadsheetUtils.onEndLoadData(this, (result) =>
        {
            print(result.status);
            applyPrefab();
        });
    }

    private void getData()
    {
        int index = 0;
        // A fresh object on each call, so every list and dictionary starts from its defaults
        // before the parse callbacks fill it.
        localData = new LocalDataObject();

        // The post-increment index++ hands 0, 1, 2 and so on up to 6 to the seven requests, in the
        // order written.
        GoogleSpreadsheetUtils.getDataFromSpreadsheet(this, index++, settingsGeneralWorksheetName, customSpreadsheetId, customSpreadsheetPass, (result) =>
        {
            GoogleSpreadsheetUtils.parseGeneralSettings(localData, result.responseString);
        });

        GoogleSpreadsheetUtils.getDataFromSpreadsheet(this, index++, adCodesWorksheetName, customSpreadsheetId, customSpreadsheetPass, (result) =>
        {
            GoogleSpreadsheetUtils.parseAdCodes(localData, result.responseString);
        });

        GoogleSpreadsheetUtils.getDataFromSpreadsheet(this, index++, storeSettingsWorksheetName, customSpreadsheetId, customSpreadsheetPass, (result) =>
        {
            GoogleSpreadsheetUtils.parseStoreSettings(localData.storeSettings, result.responseString);
        });

        GoogleSpreadsheetUtils.getDataFromSpreadsheet(this, index++, localPricesWorksheetName, customSpreadsheetId, customSpreadsheetPass, (result) =>
        {
            // Passed by ref, so the parser can replace the whole carSkinsPrices array.
            GoogleSpreadsheetUtils.parseLocalPrices(ref localData.localItemsSettings.carSkinsPrices, result.responseString);
        });

        // global spreadsheet cross promotion scheme
        GoogleSpreadsheetUtils.getDataFromSpreadsheet(this, index++, crossPromotionWorksheetName, globalSpreadsheetId, globalSpreadsheetPass, (result) =>
        {
            GoogleSpreadsheetUtils.parseArrayDataToList(ref localData.crossPromotion.thumbs, result.responseString);
        });

        // global spreadsheet localization
        GoogleSpreadsheetUtils.getDataFromSpreadsheet(this, index++, localizationWorksheetName, globalSpreadsheetId, globalSpreadsheetPass, (result) =>
        {
            GoogleSpreadsheetUtils.parseArrayDataToDictionary(localData.localizationStrings, result.responseString);
        });

        // custom spreadsheet localization
        GoogleSpreadsheetUtils.getDataFromSpreadsheet(this, index++, localizationWorksheetName, customSpreadsheetId, customSpreadsheetPass, (result) =>
        {
            // The global and custom localization requests both write into this same
            // localizationStrings dictionary.
            GoogleSpreadsheetUtils.parseArrayDataToDictionary(localData.localizationStrings, result.responseString);
        });
    }

    /// <summary>
    /// Looks up the key under DataManager's current language. A missing language or key logs a
    /// warning and returns an empty string, uppercased or not, never null.
    /// </summary>
    public string localizedText(string key, bool uppercase = false)
    {
        string tempString = string.Empty;
        if (hasLocalizedText(key))
        {
            tempString = localData.localizationStrings[DataManager.Instance.persistentObject.currentLanguage][key];
        }
        else
        {
            Debug.LogWarning("Language Key not found!");
        }

        return uppercase ? tempString.ToUpper() : tempString;
    }

    public bool hasLocalizedText(string key)
    {
        // Checks in order and stops at the first failure: false if BaseDataManager has no
        // instance, then false if the current language has no table, then false if the key is
        // missing. This keeps the dictionary lookups in localizedText from throwing on a missing
        // language or key.
        return CustomUnitySingletonPersistent<BaseDataManager>.hasInstance && localData.localizationStrings.ContainsKey(DataManager.Instance.persistentObject.currentLanguage) && localData.localizationStrings[DataManager.Instance.persistentObject.currentLanguage].ContainsKey(key);
    }
}

/// <summary>
/// Container for all loaded settings; its fields keep the defaults below until the spreadsheet
/// parsers fill them.
/// </summary>
public class LocalDataObject
{
    public string appName; 
    public string appNameTitle;
    public string bundleId;
    public string company;
    // Platform specific infos
    public string googlePlayStoreBase64Key;
    public string appleId;
    // Social
    public string facebookId;

    /// <summary>
    /// Holds one value per store. platformValue reads and writes iTunes when running on iPhone and
    /// googlePlay on every other platform, the editor included. For example, setting platformValue
    /// to "x" in the editor changes only googlePlay.
    /// </summary>
    [Serializable]
    public class PlatformValues
    {
        //android
        public string googlePlay = string.Empty;
        //iOS
        public string iTunes = string.Empty;

        //current
        public string platformValue
        {
            get
            {
                return Application.platform == RuntimePlatform.IPhonePlayer ? iTunes : googlePlay;
            }
            set
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    iTunes = value;
                }
                else
                {
                    googlePlay = value;
                }
            }
        }
    }

    public string pushOneSignalAppID;
    public string googleProjectNumber;

    // Analytics Services
    public string unityCrashReport;
    public string unityAnalyticsId;
    public string googleAnalyticsId;

    // Marketing
    public bool enableCrosspromotionInterstitial;
    public int crossPromotionInterstitialMaxGames = 5;
    [Serializable]
    public class CrossPromotionSettings
    {
        private const string defaultGooglePlay = "https://play.google.com/store/apps/developer?id=Calnenia";
        private const string defaultITunes = "https://itunes.apple.com/us/artist/calnenia/id100000000";

        /// <summary>
        /// Store pages used as the fallback cross-promotion link.
        /// </summary>
        public PlatformValues defaultLink = new PlatformValues
        {
            googlePlay = defaultGooglePlay,
            iTunes = defaultITunes
        };

        [Serializable]
        public class GameThumb
        {
            public string name;
            public string thumb;
            public PlatformValues link;

            /// <summary>
            /// A null or empty store link is replaced by the matching default, so both fields of
            /// each thumb's link are always set.
            /// </summary>
            public GameThumb(string pName, string pThumb, string pGooglePlay, string piTunes)
            {
                name = pName;
                thumb = pThumb;
                link = new PlatformValues
                {
                    googlePlay = !string.IsNullOrEmpty(pGooglePlay) ? pGooglePlay : defaultGooglePlay,
                    iTunes = !string.IsNullOrEmpty(piTunes) ? piTunes : defaultITunes
                };
            }
        }

        /// <summary>
        /// LocalDataManager passes this list by ref to parseArrayDataToList, so it may be replaced
        /// rather than filled.
        /// </summary>
        public List<GameThumb> thumbs = new List<GameThumb>();
    }
    public CrossPromotionSettings crossPromotion = new CrossPromotionSettings();

    public int rateThisAppAfterTransitions;

    /// <summary>
    /// GlobalAdManager.CustomStart reads these once as the number of counted calls between
    /// interstitials, after a continue and after a restart.
    /// </summary>
    public int showInterstitialAfterContinue;
    public int showInterstitialAfterRestart;

    // Video
    public PlatformValues chartboostId;
    public PlatformValues chartboostSignature;

    public PlatformValues unityAds;

    public PlatformValues vungleAds;

    public PlatformValues inMobiAds;

    public PlatformValues adColonyId;
    public PlatformValues adColonyInterstitial;
    public PlatformValues adColonyVideo;

    public PlatformValues adMobBanner;
    public PlatformValues adMobInterstitial;

    // StoreSettings
    #region STORESETTINGS
    [Serializable]
    public class StoreSettings
    {
        // Cash
        public int startCoins;
        public int startDiamonds = 1000;

        public int videoAdsRewardDiamonds = 1000;

        /// <summary>
        /// Appended to bundleId to form store product names.
        /// </summary>
        public string coinPrefix = ".coin";
        public string diamondPrefix = ".diamond";

        [Serializable]
        public class GameCurrency
        {
            public int skuIndex;
            public int value;
            public float defaultPrice;
        }

        // Coins
        public GameCurrency[] coinPacks = new GameCurrency[0];
        // Diamonds
        public GameCurrency[] diamondPacks = new GameCurrency[]
        {
            new GameCurrency
            {
                skuIndex = 1,
                value = 5000,
                defaultPrice = 0.99f
            },
            new GameCurrency
            {
                skuIndex = 2,
                value = 30000,
                defaultPrice = 4.99f
            },
            new GameCurrency
            {
                skuIndex = 3,
                value = 70000,
                defaultPrice = 9.99f
            },
            new GameCurrency
            {
                skuIndex = 4,
                value = 200000,
                defaultPrice = 24.99f
            }
        };

        /// <summary>
        /// LocalDataManager's bundleId followed by coinPrefix; for example, bundleId "game" gives
        /// "game.coin".
        /// </summary>
        public string coinsPacksName
        {
            get
            {
                return CustomUnitySingletonPersistent<LocalDataManager>.Instance.bundleId + coinPrefix;
            }
        }

        /// <summary>
        /// index is the array position, not the SKU number. With bundleId "game", index 1 picks
        /// skuIndex 2 and gives "game.diamond2". An index outside diamondPacks throws.
        /// </summary>
        public string diamondsPacksName(int index)
        {
            return CustomUnitySingletonPersistent<LocalDataManager>.Instance.bundleId + diamondPrefix + diamondPacks[index].skuIndex;
        }
    }
    public StoreSettings storeSettings = new StoreSettings();
    #endregion
    // End storeSettings

    // Items local prices
    #region LOCALITEMSPRICES
    public LocalItemsSettings localItemsSettings = new LocalItemsSettings();
    [Serializable]
    public class LocalItemsSettings
    {
        [Serializable]
        public class ItemPrices
        {
            public string name;
            public int priceCoins;
            public int priceDiamonds;
        }

        public ItemPrices[] carSkinsPrices = new ItemPrices[0];
    }

    #endregion
    // End localItemsPrices

    // Localization
    #region LOCALIZATION
    public Dictionary<string, Dictionary<string, string>> localizationStrings = new Dictionary<string, Dictionary<string, string>>();
    #endregion
    // End Localization
}
