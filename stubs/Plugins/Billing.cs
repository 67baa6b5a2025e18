// Stand-in for the in-app billing plug-ins (combined IAP with Google Play billing, and Amazon in-app purchasing), written for this project's scripts.
using System;
using System.Collections.Generic;

/// <summary>Test hook, never set by the host: when true every purchase is paid.</summary>
public static class BillingStandIn
{
	public static bool answerPaid;
	static int count;

	internal static int NextNumber() => ++count;

	internal static void Report(string line) => Console.WriteLine("billing: " + line);
}

public class IAPProduct
{
	public string productId, title, price, description, currencyCode, priceAmountMicros;
}

public enum GooglePurchaseState { Purchased, Canceled, Refunded }

public class GooglePurchase
{
	public string productId, orderId, purchaseToken, signature, originalJson;
	public GooglePurchaseState purchaseState;

	public override string ToString() => $"<GooglePurchase> productId: {productId}, orderId: {orderId}, purchaseState: {purchaseState}";
}

/// <summary>The store has no products and nothing bought; a purchase is unpaid unless a test sets BillingStandIn.answerPaid.</summary>
public static class IAP
{
	public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

	public static void init(string androidPublicKey) => BillingStandIn.Report("init");

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		BillingStandIn.Report("requestProductData " + string.Join(",", androidSkus) + " -> 0 products");
		// In this stub the handler runs at once with an empty list, before requestProductData
		// returns, whereas the plug-in's query to the store answers later, after the call has
		// returned.
		completionHandler(new List<IAPProduct>());
	}

	public static void purchaseConsumableProduct(string productId, Action<bool> completionHandler) =>
		purchase(productId, true, completionHandler);

	public static void purchaseNonconsumableProduct(string productId, Action<bool> completionHandler) =>
		purchase(productId, false, completionHandler);

	static void purchase(string productId, bool consumable, Action<bool> completionHandler)
	{
		bool paid = BillingStandIn.answerPaid;
		BillingStandIn.Report("purchase " + productId + (paid ? " -> paid" : " -> unpaid"));
		if (paid)
		{
			int n = BillingStandIn.NextNumber();
			var bought = new GooglePurchase {
				productId = productId, orderId = "GPA.0000-0000-0000-" + n.ToString("D5"),
				purchaseToken = Guid.NewGuid().ToString("N"), purchaseState = GooglePurchaseState.Purchased,
				signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray()) };
			bought.originalJson = $"{{\"orderId\":\"{bought.orderId}\",\"productId\":\"{productId}\",\"purchaseTime\":{DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()},\"purchaseState\":0,\"purchaseToken\":\"{bought.purchaseToken}\"}}";
			if (consumable) GoogleIABManager.consumePurchaseSucceeded(bought);
		}
		completionHandler(paid);
	}
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	internal static void consumePurchaseSucceeded(GooglePurchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
}

public class AmazonItem
{
}

public class AmazonReceipt
{
	public string sku, type, token;

	public override string ToString() => $"<AmazonReceipt> sku: {sku}, type: {type}, token: {token}";
}

/// <summary>Amazon's store: no items; a purchase succeeds only when a test sets BillingStandIn.answerPaid.</summary>
public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items)
	{
		BillingStandIn.Report("amazon itemDataRequest " + string.Join(",", items) + " -> 0 items");
		AmazonIAPManager.itemDataRequestFinished(new List<string>(), new List<AmazonItem>());
	}

	public static void initiatePurchaseRequest(string sku)
	{
		bool paid = BillingStandIn.answerPaid;
		BillingStandIn.Report("amazon purchase " + sku + (paid ? " -> paid" : " -> unpaid"));
		if (paid)
			AmazonIAPManager.purchaseSuccessful(new AmazonReceipt {
				sku = sku, type = "CONSUMABLE", token = "amzn-" + BillingStandIn.NextNumber() + "-" + Guid.NewGuid().ToString("N") });
	}
}

public static class AmazonIAPManager
{
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;

	internal static void itemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> items) =>
		itemDataRequestFinishedEvent?.Invoke(unavailableSkus, items);

	internal static void purchaseSuccessful(AmazonReceipt receipt) => purchaseSuccessfulEvent?.Invoke(receipt);
}
