using UnityEngine;
using System.Collections.Generic;
using UM;
using UM.Unity;

/// <summary>
/// Buys diamond packs through the billing service. A paid purchase adds the pack's diamonds, marks
/// the player as a spender (DataManager.onPurchase), turns ads off and saves; a failed one shows a
/// copy of purchaseFailedPanel on top of the UI (its PurchaseFailed.clickCancel removes it).
/// </summary>
public class StoreManager : PersistentLocalSingleton<StoreManager>
{
	/// <summary>
	/// Template with the PurchaseFailed component; a copy is made for each failure.
	/// </summary>
	public GameObject purchaseFailedPanel;

	// The billing manager whose OnPurchaseFinished this listens to.
	private UM_InAppPurchaseManager subscribedManager;

	// The purchase started here and not answered yet.
	private string pendingProductId;
	private int pendingPack;
	private int pendingValue;

	private GameObject shownFailedPanel;

	protected override void CustomStart()
	{
		base.CustomStart();
		subscribe();
	}

	public void buyDiamondPack(int pack, int value)
	{
		subscribe();

		LocalDataObject.StoreSettings storeSettings = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings;
		if (pack < 0 || pack >= storeSettings.diamondPacks.Length)
		{
			Debug.LogWarning("Store: no diamond pack " + pack);
			return;
		}

		// A newer purchase replaces one that was never answered.
		pendingProductId = storeSettings.diamondsPacksName(pack);
		pendingPack = pack;
		pendingValue = value;

		print("Store: buying " + pendingProductId + " (" + value + " diamonds)");
		SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(pendingProductId);
	}

	private void subscribe()
	{
		UM_InAppPurchaseManager manager = SA_Singleton<UM_InAppPurchaseManager>.Instance;
		if (subscribedManager != manager)
		{
			if (subscribedManager != null)
			{
				subscribedManager.OnPurchaseFinished -= onPurchaseFinished;
			}
			manager.OnPurchaseFinished += onPurchaseFinished;
			subscribedManager = manager;
		}
	}

	private void onPurchaseFinished(UM_PurchaseResult result)
	{
		// A destroyed manager (e.g. a removed duplicate) leaves the billing event.
		if (this == null)
		{
			if (subscribedManager != null)
			{
				subscribedManager.OnPurchaseFinished -= onPurchaseFinished;
				subscribedManager = null;
			}
			return;
		}

		// Only the purchase started here; an answer without a product id belongs to it too.
		if (result == null || pendingProductId == null || (!string.IsNullOrEmpty(result.Id) && result.Id != pendingProductId))
		{
			return;
		}

		string productId = pendingProductId;
		int pack = pendingPack;
		int value = pendingValue;
		pendingProductId = null;

		if (result.isSuccess)
		{
			print("Store: purchase of " + productId + " paid");
			DataManager.Instance.persistentObject.diamonds += value;
			DataManager.Instance.onPurchase();
			DataManager.Instance.persistentObject.isShowingAds = false;
			PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("BuyDiamondPack", new Dictionary<string, object> { { "Index", "_" + pack }, { "Value", value } });
			DataManager.Instance.save();
		}
		else
		{
			Debug.LogWarning("Store: purchase of " + productId + " failed");
			showPurchaseFailed();
		}
	}

	private void showPurchaseFailed()
	{
		if (purchaseFailedPanel == null)
		{
			Debug.LogWarning("Store: no purchase failed panel set");
			return;
		}

		// One panel at a time.
		if (shownFailedPanel != null)
		{
			shownFailedPanel.transform.SetAsLastSibling();
			return;
		}

		// On top of the UI: next to the store panel (or the current panel) under its canvas.
		Transform parent = null;
		if (CustomUnitySingleton<UserInterface>.hasInstance)
		{
			UserInterface ui = UserInterface.Instance;
			if (ui.storePanel != null)
			{
				parent = ui.storePanel.transform.parent;
			}
			else if (ui.currentPanel != null)
			{
				parent = ui.currentPanel.transform.parent;
			}
		}

		shownFailedPanel = parent != null ? (GameObject)Instantiate(purchaseFailedPanel, parent) : (GameObject)Instantiate(purchaseFailedPanel);
		shownFailedPanel.SetActive(true);
		shownFailedPanel.transform.SetAsLastSibling();
	}
}
