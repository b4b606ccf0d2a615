// Stand-in for the Prime31 Google billing plug-in. Billing can't be had here, so it answers unpaid:
// a query finds no purchases and a purchase fails. Only a test's own call to GoogleIABManager may
// deliver a paid purchase or an owned product, as the device's store would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public override string ToString() { return productId; }
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public override string ToString() { return productId; }
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey) { Debug.Log("billing: init"); }

		public static void queryInventory(string[] skus)
		{
			Debug.Log("billing: query inventory");
			Host.Later(() => GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList()));
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			Debug.Log("billing: purchase " + sku);
			Host.Later(() => GoogleIABManager.purchaseFailed("billing unavailable: " + sku + " not paid"));
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		public static void purchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		public static void purchaseFailed(string error) { Debug.Log("billing: " + error); purchaseFailedEvent?.Invoke(error); }
		public static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	}

	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(obj is IEnumerable e ? "[" + string.Join(", ", e.Cast<object>()) + "]" : obj); }
	}
}
