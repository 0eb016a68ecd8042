// Stand-in for the Ultimate Mobile billing package (namespaces UM, UM.Unity): an in-app store that answers unpaid unless a test's own call says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;
using UM.Unity;

namespace UM.Unity
{
	/// <summary>A plain lazily-made singleton; dropped on Host.Reset, so a fresh one is made next time.</summary>
	public class SA_Singleton<T> where T : class, new()
	{
		static T instance;

		static SA_Singleton()
		{
			Host.onReset += () => instance = null;
		}

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = new T();
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}
	}
}

namespace UM
{
	/// <summary>A store product: id and price as the store reports them.</summary>
	public class UM_InAppProduct
	{
		public string id { get; set; }
		public string LocalizedPrice { get; set; }
		public float ActualPrice { get; set; }
		public string CurrencyCode { get; set; }

		public UM_InAppProduct()
		{
		}

		public UM_InAppProduct(string id, string localizedPrice = "", float actualPrice = 0f, string currencyCode = "")
		{
			this.id = id;
			LocalizedPrice = localizedPrice;
			ActualPrice = actualPrice;
			CurrencyCode = currencyCode;
		}
	}

	/// <summary>The outcome of a purchase.</summary>
	public class UM_PurchaseResult
	{
		public bool isSuccess;
		public UM_InAppProduct product;
		/// <summary>Why it failed (empty on success).</summary>
		public string error = string.Empty;

		/// <summary>The product id.</summary>
		public string Id
		{
			get { return product != null ? product.id : null; }
		}
	}

	/// <summary>
	/// The in-app purchase manager. Purchases fail (unpaid) unless a test called SetPaidForTest(true);
	/// products are known only when a test registered them with AddProductForTest.
	/// </summary>
	public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
	{
		readonly Dictionary<string, UM_InAppProduct> products = new Dictionary<string, UM_InAppProduct>();
		bool paid;

		/// <summary>Raised once per Purchase call, at once.</summary>
		public event Action<UM_PurchaseResult> OnPurchaseFinished;

		/// <summary>Ids passed to Purchase, in order.</summary>
		public List<string> purchaseRequests { get; } = new List<string>();
		/// <summary>How many times RestorePurchases was called.</summary>
		public int restoreRequests { get; private set; }

		public UM_InAppProduct GetProductById(string id)
		{
			UM_InAppProduct product;
			return id != null && products.TryGetValue(id, out product) ? product : null;
		}

		public void Purchase(string id)
		{
			purchaseRequests.Add(id);
			UM_PurchaseResult result = new UM_PurchaseResult();
			result.product = GetProductById(id) ?? new UM_InAppProduct(id);
			result.isSuccess = paid;
			result.error = paid ? string.Empty : "unpaid";
			Debug.Log("Billing: purchase " + id + (paid ? " paid" : " not paid"));
			if (OnPurchaseFinished != null)
				OnPurchaseFinished(result);
		}

		public void RestorePurchases()
		{
			restoreRequests++;
			Debug.Log("Billing: restore purchases");
		}

		/// <summary>Test-only: whether the next purchases succeed.</summary>
		public void SetPaidForTest(bool paid)
		{
			this.paid = paid;
		}

		/// <summary>Test-only: makes the store know a product (GetProductById returns it).</summary>
		public void AddProductForTest(UM_InAppProduct product)
		{
			if (product != null && product.id != null)
				products[product.id] = product;
		}
	}
}
