// Plain stand-in for the billing plugin (GoogleIAB, GoogleIABManager): a purchase is unpaid unless a
// test approved its sku first; a paid purchase is recorded and stays owned until consumed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GoogleIAB
{
	static readonly List<string> sApproved = new List<string>();
	static readonly List<GooglePurchase> sOwned = new List<GooglePurchase>();
	static int sOrders;

	/// <summary>Every purchase paid so far, for the billing server's verification.</summary>
	internal static readonly List<GooglePurchase> Completed = new List<GooglePurchase>();

	/// <summary>Tests only: the next purchase of sku is paid.</summary>
	internal static void Approve(string sku) { sApproved.Add(sku); }

	/// <summary>
	/// The public key is ignored here, and billingSupportedEvent fires at once inside this call; in
	/// the prime31 plugin the billing events arrive later, from the billing service, after the call
	/// has returned.
	/// </summary>
	public static void init(string publicKey)
	{
		World.Print("[iab] init()");
		GoogleIABManager.billingSupported();
	}

	public static void purchaseProduct(string sku)
	{
		if (!sApproved.Remove(sku)) {
			World.Print("[iab] purchaseProduct(" + sku + "): not paid");
			GoogleIABManager.purchaseFailed("User canceled: the purchase was not paid", 1);
			return;
		}
		GooglePurchase purchase = new GooglePurchase(sku, ++sOrders);
		sOwned.Add(purchase);
		Completed.Add(purchase);
		World.Print("[iab] purchaseProduct(" + sku + "): paid, " + purchase.orderId);
		GoogleIABManager.purchaseSucceeded(purchase);
	}

	/// <summary>Reports the owned (paid, not consumed) purchases of these skus.</summary>
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> owned = sOwned.Where(p => skus == null || skus.Contains(p.productId)).ToList();
		World.Print("[iab] queryInventory(): " + owned.Count + " owned");
		// The sku details always come back empty here, while Google Play returns the price and
		// title of each queried sku.
		GoogleIABManager.queryInventorySucceeded(owned, new List<GoogleSkuInfo>());
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = sOwned.FirstOrDefault(p => p.productId == sku);
		World.Print("[iab] consumeProduct(" + sku + "): " + (purchase == null ? "none owned" : purchase.orderId));
		if (purchase == null) {
			GoogleIABManager.consumePurchaseFailed("No owned purchase of " + sku);
			return;
		}
		sOwned.Remove(purchase);
		GoogleIABManager.consumePurchaseSucceeded(purchase);
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void billingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void purchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	internal static void consumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	internal static void consumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }

	internal static void purchaseSucceeded(GooglePurchase purchase)
	{
		purchaseCompleteAwaitingVerificationEvent?.Invoke(purchase.originalJson, purchase.signature);
		purchaseSucceededEvent?.Invoke(purchase);
	}
}

public class GooglePurchase
{
	internal readonly string orderId;
	internal readonly string purchaseToken;
	internal readonly string signature;

	internal GooglePurchase(string sku, int order)
	{
		productId = sku;
		orderId = "standin.order." + order;
		purchaseToken = "standin_token_" + order;
		// The signature is a plain counter string here, not an RSA signature over originalJson
		// that the public key could verify, as Google Play gives.
		signature = "standin_signature_" + order;
		originalJson = "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + sku + "\",\"purchaseState\":0,\"purchaseToken\":\"" + purchaseToken + "\"}";
	}

	public string productId { get; private set; }
	public string originalJson { get; private set; }

	public override string ToString() { return originalJson; }
}

public class GoogleSkuInfo
{
}

namespace Prime31
{
	public static class Utils
	{
		/// <summary>Prints the object; a list prints its items.</summary>
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			World.Print("[iab] " + (list != null && !(obj is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : obj));
		}
	}
}
