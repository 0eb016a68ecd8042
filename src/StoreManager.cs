using UnityEngine;
using System.Collections.Generic;
using UM;
using UM.Unity;

/// <summary>
/// Buys diamond packs through the billing service. A paid purchase adds the diamonds, marks the
/// player as a spender, turns ads off and saves; a failed one shows a copy of purchaseFailedPanel
/// on top of the UI (its PurchaseFailed.clickCancel removes it).
/// </summary>
public class StoreManager : PersistentLocalSingleton<StoreManager>
{
	public GameObject purchaseFailedPanel;

	// The purchase started here and not answered yet.
	private string pendingProductId;
	private int pendingPack;
	private int pendingValue;

	private GameObject shownFailedPanel;

	public void buyDiamondPack(int pack, int value)
	{
		UM_InAppPurchaseManager billing = SA_Singleton<UM_InAppPurchaseManager>.Instance;

		// A newer purchase replaces one that was never answered.
		pendingProductId = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondsPacksName(pack);
		pendingPack = pack;
		pendingValue = value;

		// Listened to once per billing manager.
		billing.OnPurchaseFinished -= onPurchaseFinished;
		billing.OnPurchaseFinished += onPurchaseFinished;
		billing.Purchase(pendingProductId);
	}

	private void onPurchaseFinished(UM_PurchaseResult result)
	{
		if (this == null || result.Id != pendingProductId)
		{
			return;
		}
		pendingProductId = null;

		if (result.isSuccess)
		{
			DataManager.Instance.persistentObject.diamonds += pendingValue;
			DataManager.Instance.onPurchase();
			DataManager.Instance.persistentObject.isShowingAds = false;
			PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("BuyDiamondPack", new Dictionary<string, object> { { "Index", "_" + pendingPack }, { "Value", pendingValue } });
			DataManager.Instance.save();
		}
		else if (shownFailedPanel == null)
		{
			Debug.LogWarning("Store: purchase of " + result.Id + " failed");
			// Next to the store panel, on top of the UI.
			shownFailedPanel = Instantiate(purchaseFailedPanel, UserInterface.Instance.storePanel.transform.parent);
			shownFailedPanel.SetActive(true);
		}
	}
}
