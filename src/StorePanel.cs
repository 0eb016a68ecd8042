/*
 * Builds the diamond store once local data has loaded. Element 0 of the button table is a free
 * rewarded-video slot, and each later element is a diamond pack priced from the store, or from its
 * configured default. Each frame, Update refreshes the video slot's icon and label from ad
 * availability and a cooldown timer. After every BATCH_SIZE video requests, the cooldown locks the
 * video slot for DELAY_TIME seconds. Clicks either show the video or buy pack index - 1.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UM;
using UM.Unity;

public class StorePanel : MonoBehaviour
{
    /// <summary>
    /// Number of video requests allowed before the cooldown starts.
    /// </summary>
    private const int BATCH_SIZE = 3;
    /// <summary>
    /// Cooldown length in seconds, added to getTime, so 600 locks the video slot for ten minutes.
    /// </summary>
    private const int DELAY_TIME = 600;

	public UIDynamicTable buttonsDiamondsTable;
    public GameObject removeAdsLabel;

    private DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Counts video requests in the current batch and goes back to zero when it reaches BATCH_SIZE.
    /// </summary>
    private int videoAdIndex;
    /// <summary>
    /// Unix time in seconds until which the video slot stays locked; it starts at zero, so the slot
    /// is unlocked from the start.
    /// </summary>
    private int startAdsTime;

    void Start()
    {
		CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(initialize);
    }

    void initialize()
    {
        // The extra element is the video slot placed ahead of the packs, so four packs give five
        // buttons.
        buttonsDiamondsTable.number = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks.Length + 1;
        buttonsDiamondsTable.refresh();

		for (int i = 0; i < buttonsDiamondsTable.elementsList.Count; i++) {
            if (i == 0)
            {
				buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().setButton(CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.videoAdsRewardDiamonds + "x", "FREE", 0);
            }
            else
            {
                // Element i maps to pack i - 1 because element 0 is the video slot.
                UM_InAppProduct product = SA_Singleton<UM_InAppPurchaseManager>.Instance.GetProductById(CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondsPacksName(i - 1));
                if (product != null)
                    print("Item " + CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondsPacksName(i - 1) + " price: " + product.LocalizedPrice + " / " + product.ActualPrice + " / " + product.CurrencyCode);

                // When the product is missing or has no localized price, the configured default
                // plus " $" is shown instead.
                string price = product != null && !string.IsNullOrEmpty(product.LocalizedPrice) ? product.LocalizedPrice : CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks[i - 1].defaultPrice + " $";

                buttonsDiamondsTable.elementsList[i].GetComponent<ItemButtonStore>().setButton(CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks[i - 1].value + "x", price, i);
            }

            // Copies the loop variable so each listener keeps its own index instead of the shared
            // i.
            int index = i;
            buttonsDiamondsTable.elementsList[i].GetComponent<Button>().onClick.AddListener(delegate { clickDiamondButton(index); });
        }
    }

    void Update()
    {
		// Icon index 1 marks a ready video (an ad is available and the cooldown has passed), 0
		// otherwise.
		buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().icon.index = PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo") && startAdsTime < getTime ? 1 : 0;

        if(startAdsTime >= getTime)
        {
            // For example, 125 seconds left shows "WAIT FOR: 02:05".
            TimeSpan span = TimeSpan.FromSeconds(startAdsTime - getTime);
            buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().localPriceLabel.text = "WAIT FOR: " + string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
        }
        else
        {
			buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().localPriceLabel.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedText("WatchVideo", false);
        }

        if (DataManager.Instance.persistentObject.analyticsUserType) {
            removeAdsLabel.SetActive(false);
        }
    }

    public void clickDiamondButton(int index)
    {
        if (index == 0)
        {
			// Uses the same readiness check as the icon, so a click while locked or with no video
			// does nothing.
			if(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo") && startAdsTime < getTime)
            {
                PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds(delegate() {
                    print("Receive reward!");

					DataManager.Instance.persistentObject.diamonds += CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.videoAdsRewardDiamonds;
                }, "rewardedVideo");

                // Counts when the ad is requested, not when the reward arrives; with BATCH_SIZE 3,
                // the third request locks the slot until getTime + 600.
                if (++videoAdIndex >= BATCH_SIZE)
                {
                    startAdsTime = getTime + DELAY_TIME;
                    videoAdIndex = 0;
                }
            }
        }
        else
        {
			// Maps the element back to its pack and passes that pack's diamond value.
			PersistentLocalSingleton<StoreManager>.Instance.buyDiamondPack(index - 1, CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks[index - 1].value);
        }
    }

    int getTime
    {
        get
        {
            // Whole seconds since the Unix epoch in UTC, truncated by the int cast.
            return (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
        }
    }

    public void resetTransactions()
    {
        SA_Singleton<UM_InAppPurchaseManager>.Instance.RestorePurchases();
    }
}
