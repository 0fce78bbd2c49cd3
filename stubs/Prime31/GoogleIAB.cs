// Stand-in for Prime31's Google Play In-App Billing plugin: no store here, a purchase answers unpaid unless a test paid for it (GoogleIAB.SetNextPurchaseSucceeds).
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; private set; }
		public string purchaseToken { get; private set; }

		public GooglePurchase(string sku)
		{
			productId = sku;
			purchaseToken = Guid.NewGuid().ToString("N");
		}
	}

	public class GoogleSkuInfo
	{
	}

	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void QueryInventorySucceeded(List<GooglePurchase> purchases) { queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>()); }
		internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		private const int USER_CANCELED = 1;
		private static bool s_bNextPaid;
		// bought and not yet consumed
		private static readonly List<GooglePurchase> s_Owned = new List<GooglePurchase>();

		// Test only: the next purchaseProduct is paid, then purchases answer unpaid again.
		public static void SetNextPurchaseSucceeds()
		{
			s_bNextPaid = true;
		}

		public static void queryInventory(string[] skus)
		{
			// Ignores the sku list and answers at once with the owned purchases and no sku
			// details; the plugin returns details for the skus asked for.
			GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(s_Owned));
		}

		public static void purchaseProduct(string sku)
		{
			if (!s_bNextPaid)
			{
				GoogleIABManager.PurchaseFailed("Purchase not paid", USER_CANCELED);
				return;
			}
			s_bNextPaid = false;
			GooglePurchase purchase = new GooglePurchase(sku);
			s_Owned.Add(purchase);
			// Events fire before the call returns; the plugin raises them later, once the store
			// answers.
			GoogleIABManager.PurchaseSucceeded(purchase);
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase = s_Owned.Find(p => p.productId == sku);
			if (purchase == null)
			{
				GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
				return;
			}
			s_Owned.Remove(purchase);
			GoogleIABManager.ConsumeSucceeded(purchase);
		}
	}
}
