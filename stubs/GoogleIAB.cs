// Stand-in for the Android in-app billing plugin that the scripts call as GoogleIAB, with its
// GooglePurchase and GoogleSkuInfo. No store exists here: billing starts and says it is supported,
// the inventory holds only what a test put in it with AddPaidPurchase, and a purchase of anything
// else fails. Every answer comes through the plugin's events, next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased
	}

	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
}

public class GoogleIAB
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	private static List<GooglePurchase> inventory = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		EngineHost.Post(delegate
		{
			if (billingSupportedEvent != null)
				billingSupportedEvent();
		});
	}

	// Tests only: the player has paid for this product, so it is in the inventory and buying it
	// succeeds.
	public static void AddPaidPurchase(string productId)
	{
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = productId;
		purchase.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
		inventory.Add(purchase);
	}

	private static GooglePurchase Owned(string productId)
	{
		foreach (GooglePurchase purchase in inventory)
		{
			if (purchase.productId == productId)
				return purchase;
		}
		return null;
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>(inventory);
		EngineHost.Post(delegate
		{
			if (queryInventorySucceededEvent != null)
				queryInventorySucceededEvent(purchases, new List<GoogleSkuInfo>());
		});
	}

	public static void purchaseProduct(string sku)
	{
		GooglePurchase purchase = Owned(sku);
		EngineHost.Post(delegate
		{
			if (purchase != null)
			{
				if (purchaseSucceededEvent != null)
					purchaseSucceededEvent(purchase);
			}
			else if (purchaseFailedEvent != null)
				purchaseFailedEvent("purchase of " + sku + " not paid: no store here");
		});
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = Owned(sku);
		if (purchase != null)
			inventory.Remove(purchase);
		EngineHost.Post(delegate
		{
			if (purchase != null)
			{
				if (consumePurchaseSucceededEvent != null)
					consumePurchaseSucceededEvent(purchase);
			}
			else if (consumePurchaseFailedEvent != null)
				consumePurchaseFailedEvent(sku + " is not owned");
		});
	}
}
