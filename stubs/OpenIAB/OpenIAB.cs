// OpenIAB billing stand-in (not the OnePF plug-in): answers prices from a small catalogue; purchases go unpaid unless a test pays them.
using System;
using System.Collections.Generic;

namespace OnePF {
	public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

	public class Options {
		public bool checkInventory;
		public Dictionary<string, string> storeKeys;
		public OptionsVerifyMode verifyMode;
	}

	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class SkuDetails {
		public string Sku, Price;
	}

	public class Inventory {
		Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
		internal void Add(SkuDetails d) { details[d.Sku] = d; }
		public SkuDetails GetSkuDetails(string sku) { return details.TryGetValue(sku, out SkuDetails d) ? d : null; }
	}

	public class Purchase {
		public string Sku;
	}

	public static class OpenIABEventManager {
		public static event Action billingSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventorySucceeded(Inventory i) { queryInventorySucceededEvent?.Invoke(i); }
		internal static void PurchaseSucceeded(Purchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void PurchaseFailed(int code, string message) { purchaseFailedEvent?.Invoke(code, message); }
		internal static void ConsumeSucceeded(Purchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
		internal static void ConsumeFailed(string message) { consumePurchaseFailedEvent?.Invoke(message); }
	}

	public static class OpenIAB {
		static Dictionary<string, string> catalogue = new Dictionary<string, string> {
			{ "money_1", "$0.99" }, { "ps_1", "$0.99" }, { "ps_2", "$1.99" }, { "ps_3", "$3.49" }, { "ps_4", "$5.99" } };
		static Dictionary<string, string> mapped = new Dictionary<string, string>();
		static List<Purchase> owned = new List<Purchase>();
		/// <summary>Purchases go unpaid; only a test's own call sets this.</summary>
		internal static bool paid;

		public static void mapSku(string sku, string storeName, string storeSku) { mapped[sku] = storeSku; }
		public static void init(Options options) { OpenIABEventManager.BillingSupported(); }
		/// <summary>
		/// Prices come from the fixed catalogue above, not from a store; a sku that is not mapped
		/// or not listed is left out of the inventory.
		/// </summary>
		public static void queryInventory(string[] skus) {
			var inventory = new Inventory();
			foreach (string sku in skus)
				if (mapped.TryGetValue(sku, out string storeSku) && catalogue.TryGetValue(storeSku, out string price))
					inventory.Add(new SkuDetails { Sku = sku, Price = price });
			OpenIABEventManager.InventorySucceeded(inventory);
		}
		public static void purchaseProduct(string sku, string developerPayload) {
			// Without paid, every purchase fails with code 1, where the plug-in would open the
			// store's payment flow.
			if (!paid || !mapped.ContainsKey(sku)) { OpenIABEventManager.PurchaseFailed(1, "purchase not paid: " + sku); return; }
			var p = new Purchase { Sku = sku };
			owned.Add(p);
			OpenIABEventManager.PurchaseSucceeded(p);
		}
		public static void consumeProduct(Purchase purchase) {
			if (owned.Remove(purchase)) OpenIABEventManager.ConsumeSucceeded(purchase);
			else OpenIABEventManager.ConsumeFailed("not owned: " + purchase.Sku);
		}
	}
}
