/*
 * Billing interface covering setup through init with an Options object, mapping a SKU to a
 * store-specific SKU, inventory queries, purchase and consumption of products and subscriptions,
 * restoring transactions, unbinding the service, and debug logging control.
 */
using System;

namespace OnePF
{
	//see more information at wiki https://github.com/onepf/OpenIAB/wiki/Unity-API
	public interface IOpenIAB
	{
		void init(Options options);

		void mapSku(String sku, String storeName, String storeSku);

		void unbindService();

		bool areSubscriptionsSupported();

		void queryInventory();

		void queryInventory(String[] inAppSkus);

		void purchaseProduct(String sku, String developerPayload = "");

		void purchaseSubscription(String sku, String developerPayload = "");

		void consumeProduct(Purchase purchase);

		void restoreTransactions();

		bool isDebugLog();

		void enableDebugLogging(bool enabled);

		void enableDebugLogging(bool enabled, String tag);
	}
}
