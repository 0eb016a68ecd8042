// Stand-in for the Ultimate Mobile billing package (namespaces UM, UM.Unity): an in-app store that answers unpaid unless a test's own call says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;
using UM.Unity;

namespace UM.Unity
{
	// Dropped on Host.Reset, so a fresh one is made next time.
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
	}
}

namespace UM
{
	public class UM_InAppProduct
	{
		public string id { get; set; }
		public string LocalizedPrice { get; set; }
		public float ActualPrice { get; set; }
		public string CurrencyCode { get; set; }
	}

	public class UM_PurchaseResult
	{
		public bool isSuccess;
		public UM_InAppProduct product;

		public string Id
		{
			get { return product != null ? product.id : null; }
		}
	}

	public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
	{
		readonly Dictionary<string, UM_InAppProduct> products = new Dictionary<string, UM_InAppProduct>();
		bool paid;

		public event Action<UM_PurchaseResult> OnPurchaseFinished;

		public int restoreRequests { get; private set; }

		public UM_InAppProduct GetProductById(string id)
		{
			UM_InAppProduct product;
			return id != null && products.TryGetValue(id, out product) ? product : null;
		}

		/// <summary>
		/// Answers at once from the flag set by SetPaidForTest, where the real manager waits for
		/// the store's reply; an id never added still gets a product holding only that id.
		/// </summary>
		public void Purchase(string id)
		{
			UM_PurchaseResult result = new UM_PurchaseResult();
			result.product = GetProductById(id) ?? new UM_InAppProduct { id = id };
			result.isSuccess = paid;
			Debug.Log("Billing: purchase " + id + (paid ? " paid" : " not paid"));
			if (OnPurchaseFinished != null)
				OnPurchaseFinished(result);
		}

		public void RestorePurchases()
		{
			restoreRequests++;
			Debug.Log("Billing: restore purchases");
		}

		public void SetPaidForTest(bool paid)
		{
			this.paid = paid;
		}

		public void AddProductForTest(UM_InAppProduct product)
		{
			if (product != null && product.id != null)
				products[product.id] = product;
		}
	}
}
