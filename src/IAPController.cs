/*
 * Runs in-app purchases for a premium unlock and four consumable life packs, taking the Amazon
 * path or the IAP wrapper path depending on coreController.isAmazon. setup subscribes event
 * handlers and asks the store for product data. productListReturned then overwrites the static
 * price, title and price-in-micros arrays with the store's values. Each purchase goes to a
 * completion callback for its pack, which adds hearts through headsUpController and reports
 * analytics. A Google consume event logs the transaction to a backend and sends revenue to
 * analytics. All the static arrays are read and written by index, so their orders must stay
 * aligned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class IAPController : MonoBehaviour {
	/// <summary>
	/// Stored by purchasePremium and called by purchasePremiumCB with a single false argument when
	/// the purchase succeeds.
	/// </summary>
	public static Boo.Lang.ICallable premiumSuccessCB;
	public static string serverPrice;
	/// <summary>
	/// Becomes true only when the store returns a price for "premium", through setServerPrice.
	/// </summary>
	public static bool serverPriceSet;
	/// <summary>
	/// The Amazon completion callback: set by purchaseLifePackAmazon and called with true by
	/// amazonPurchaseSuccess.
	/// </summary>
	public static Action<bool> cb;
	/// <summary>
	/// Parallel arrays indexed by pack type 0–3, holding lives granted, store SKU, display price
	/// label and display title. registerProductPrice replaces the labels and titles once store data
	/// arrives.
	/// </summary>
	public static int[] lifePackValues=new int[]{4,10,30,150};
	public static string[] lifePackSkus=new string[]{"4lifepack","10lifepack","30lifepack","150lifepack"};
	public static string[] lifePackCurrencies=new string[]{"$0.99","$1.99","$4.99","$15.99"};
	public static string[] lifePackTitles=new string[]{"4 Lives","10 Lives","30 Lives","150 Lives"};
	/// <summary>
	/// Every SKU requested from either store, with premium first. This order differs from the
	/// itemPriceMicro order.
	/// </summary>
	public static string[] allSkus=new string[]{"premium","4lifepack","10lifepack","30lifepack","150lifepack"};
	public static string itemCurrencyCode="USD";
	/// <summary>
	/// Prices in millionths of the currency unit. Indices 0–3 follow lifePackSkus and index 4 is
	/// premium, and store values replace these defaults. For example, "990000" stands for 0.99.
	/// </summary>
	public static string[] itemPriceMicro=new string[]{"990000","1990000","4990000","15990000","990000"};
	public static string key="YOUR_GOOGLE_PLAY_LICENSE_KEY";

	/// <summary>
	/// Each call subscribes the handlers again, so calling setup twice makes every event run its
	/// handler twice.
	/// </summary>
	public static void setup(){
		if(coreController.isAmazon){
			setupAmazonIAP();
		}else{
			setupAndroidIOS();
		}
	}
	
	/// <summary>
	/// The product request comes before the subscription, so prices can refresh while the
	/// consume-success handler is being attached.
	/// </summary>
	public static void setupAndroidIOS (){
		IAP.init(key);
		requestProducts();
		GoogleIABManager.consumePurchaseSucceededEvent+=androidIAPSucceeded;
	}
	
	/// <summary>
	/// Subscribes three handlers before starting the item-data request for allSkus, so no response
	/// can arrive unhandled. The data handlers only print.
	/// </summary>
	public static void setupAmazonIAP (){
		print("** SETTING UP AMAZON IAP **");
		AmazonIAPManager.itemDataRequestFailedEvent+=amazonItemDataFailed;
		AmazonIAPManager.itemDataRequestFinishedEvent+=amazonItemDataSuccess;
		AmazonIAPManager.purchaseSuccessfulEvent+=amazonPurchaseSuccess;
		AmazonIAP.initiateItemDataRequest(allSkus);
	}
	
	public static void amazonItemDataFailed () {
		print("** amazonItemDataFailed **");
	}
	
	public static void amazonItemDataSuccess (List<string> actions, List<AmazonItem> items) {
		print("** amazonItemDataSuccess **");
		print(actions);
		print(items);
	}
	
	/// <summary>
	/// Calls whichever pack callback the latest purchaseLifePackAmazon call stored, without reading
	/// the receipt's SKU.
	/// </summary>
	public static void amazonPurchaseSuccess (AmazonReceipt receipt){
		print("** amazonPurchaseSuccess **");
		cb(true);
		print(receipt);
	}

	/// <summary>
	/// Maps productId, ignoring case, to a cost string and an itemPriceMicro index. An unrecognised
	/// ID keeps cost "N/A" and index 0, so analytics then reports the 4-pack price. The token and
	/// the signature are joined into one receipt string for the backend log.
	/// </summary>
	public static void androidIAPSucceeded (GooglePurchase purchase) {
		print("Google purchase complete");
		print(purchase);
		string productId =purchase.productId;
		string orderId =purchase.orderId;
		string state = purchase.purchaseState.ToString();
		string receiptData =purchase.purchaseToken;
		receiptData +=" - SIGNATURE - "+purchase.signature;
		string itemCost = "N/A";
		int packType=0;
		if (productId.ToLower()=="4lifepack"){
			itemCost = "0.99";
			packType=0;
		}else if (productId.ToLower()=="10lifepack"){
			itemCost = "1.99";
			packType=1;
		}else if (productId.ToLower()=="30lifepack"){
			itemCost = "4.99";
			packType=2;
		}else if (productId.ToLower()=="150lifepack"){
			itemCost = "15.99";
			packType=3;
		}else if (productId.ToLower()=="premium"){
			itemCost = "0.99";
			packType=4;
		}
		// The backend log is sent before the try block, so an exception in the analytics step
		// cannot stop it.
		logTransaction(productId,orderId,state,receiptData,itemCost);
		try{
			string json =purchase.originalJson.ToString();
			string price=itemPriceMicro[packType];
			// Inserting a point six characters from the end turns micros into decimal text.
			// "4990000" becomes "4.990000", which parses as 4.99, and "990000" becomes ".990000",
			// which parses as 0.99. A string shorter than six characters makes Insert throw, and
			// the catch prints the error. A failed parse leaves _price at 0.
			price=itemPriceMicro[packType].Insert(price.Length-6,".");
			double _price=0;
			double.TryParse(price,out _price);
			analytics.trackUserIAPAndroid(productId,_price,itemCurrencyCode,json,purchase.signature);
		}catch(Exception ex){print(ex.Message);}
	}
	
	/// <summary>
	/// On Amazon it only prints and returns, so completionCB is neither stored nor called.
	/// Otherwise it refreshes products, stores the callback and then starts the non-consumable
	/// purchase.
	/// </summary>
	public static void purchasePremium(Boo.Lang.ICallable completionCB){
		if (coreController.isAmazon){
			print("AMAZON: Purchasing Premium");
			return;
		}
		print("Purchasing premium");
		requestProducts();
		premiumSuccessCB=completionCB;
		IAP.purchaseNonconsumableProduct("premium",purchasePremiumCB);
	}
	
	/// <summary>
	/// Wraps the Action in touchTracker.ActionCallable so that both overloads share one purchase
	/// path.
	/// </summary>
	public static void purchasePremium(Action completionCB){
		purchasePremium(new touchTracker.ActionCallable(completionCB));
	}
	
	public static void purchasePremiumCB(bool wasSuccessful){
		if (wasSuccessful){
			print("Purchase was successful!");
			premiumSuccessCB.Call(new object[]{false});
		}else{
			print("ERROR: There was a problem with this purchase!");
		}
	}
	
	/// <summary>
	/// Does nothing on Amazon. Otherwise it passes allSkus as both request arguments, and the
	/// results arrive in productListReturned.
	/// </summary>
	public static void requestProducts(){
		if (coreController.isAmazon){
			return;
		}
		IAP.requestProductData(allSkus,allSkus,productListReturned);
	}
	
	/// <summary>
	/// Sorts products by exact, case-sensitive ID. Premium sets serverPrice and itemPriceMicro[4],
	/// and packs update slots 0–3 through registerProductPrice. An exception skips the remaining
	/// products, but the ownership check below still runs.
	/// </summary>
	public static void productListReturned (List<IAPProduct> productList){
		print("Product list is returned!");
		try{
		foreach(IAPProduct pr in productList){
			if (pr.productId=="premium"){
				setServerPrice(pr.price);
				storeProductPriceMicros(4,pr.priceAmountMicros,pr.price);
			}
			if (pr.productId=="4lifepack"){
				registerProductPrice(0,pr.currencyCode,pr.price,pr.description,pr.title,pr.priceAmountMicros);
			}
			if (pr.productId=="10lifepack"){
				registerProductPrice(1,pr.currencyCode,pr.price,pr.description,pr.title,pr.priceAmountMicros);
			}
			if (pr.productId=="30lifepack"){
				registerProductPrice(2,pr.currencyCode,pr.price,pr.description,pr.title,pr.priceAmountMicros);
			}
			if (pr.productId=="150lifepack"){
				registerProductPrice(3,pr.currencyCode,pr.price,pr.description,pr.title,pr.priceAmountMicros);
			}
		}
		}catch(Exception ex){print(ex.Message);}
		print("ANDROID PURCHASED ITEMS");
		//Non consumable products ...... premium mode
		foreach(GooglePurchase purchase in IAP.androidPurchasedItems){
			if (purchase.productId=="premium" && premiumController.isPremium==0){
				premiumController.forceAndroidPremium();
			}
		}
	}
	
	
	/// <summary>
	/// Prefixes "$" only for a USD code, in any case, whose price lacks one. USD "0.99" gives
	/// "$0.99", "$0.99" stays the same, and EUR "0,99 €" stays the same. itemCurrencyCode keeps the
	/// code of the last pack registered.
	/// </summary>
	public static void registerProductPrice(int id, string currencyCode, string price, string description, string title, string priceAmountMicros){
		string currencySign = string.Empty;
		if (currencyCode.ToLower()=="usd" && !price.Contains("$")){
			currencySign = "$";
		}
		string arrangePriceLabel = currencySign + price;
		lifePackCurrencies[id]=arrangePriceLabel;
		lifePackTitles[id]=title.ToUpper();
		itemCurrencyCode=currencyCode;
		storeProductPriceMicros(id,priceAmountMicros,price);
	}
	
	/// <summary>
	/// Only the micros string is kept. id 4 is the premium slot.
	/// </summary>
	public static void storeProductPriceMicros (int id, string priceAmountMicros, string productPrice){
		itemPriceMicro[id]=priceAmountMicros;
	}
	
	public static void setServerPrice(string price){
		serverPriceSet=true;
		serverPrice=price;
	}
	
	/// <summary>
	/// The SKU lookup runs first, so a packType outside 0–3 throws there before cb is changed.
	/// </summary>
	public static void purchaseLifePackAmazon(int packType){
		string sku = lifePackSkus[packType];
		if (packType==0) {
			cb = lifePackPurchase1Finished;
		}else if (packType==1) {
			cb = lifePackPurchase2Finished;
		}else if (packType==2) {
			cb = lifePackPurchase3Finished;
		}else if (packType==3) {
			cb = lifePackPurchase4Finished;
		}
		print("AMAZON: Purchasing Life Pack: "+sku);
		AmazonIAP.initiatePurchaseRequest(sku);
	}
	
	/// <summary>
	/// Refreshes products before each purchase. The pack index selects both the SKU and the
	/// completion callback, and an index outside 0–3 throws on the SKU lookup.
	/// </summary>
	public static void purchaseLifePack(int packType){
		if (coreController.isAmazon){
			purchaseLifePackAmazon(packType);
		}else{
			string name=null;
			string sku = lifePackSkus[packType];
			requestProducts();
			if (packType==0) {
				name="4 Life Pack";
				IAP.purchaseConsumableProduct(sku,lifePackPurchase1Finished);
			}else if (packType==1) {
				name="10 Life Pack";
				IAP.purchaseConsumableProduct(sku,lifePackPurchase2Finished);
			}else if (packType==2) {
				name="30 Life Pack";
				IAP.purchaseConsumableProduct(sku,lifePackPurchase3Finished);
			}else if (packType==3) {
				name="150 Life Pack";
				IAP.purchaseConsumableProduct(sku,lifePackPurchase4Finished);
			}
			print("Purchasing "+name);
			print("Sku: "+sku);
		}
	}
	
	/// <summary>
	/// On success it adds lifePackValues[0] hearts and logs to the backend only on iOS, since
	/// Android logging comes from androidIAPSucceeded. It then records two analytics events. In
	/// that log the display price label fills the receiptData slot. The other three pack callbacks
	/// follow the same pattern with their own index.
	/// </summary>
	public static void lifePackPurchase1Finished(bool wasSuccessful){
		if (wasSuccessful){
			print("Purchase was successful! 4 Lives!");
			headsUpController.increaseHeartCount(IAPController.lifePackValues[0]);
			if(coreController.isIos) logTransaction(IAPController.lifePackSkus[0],"---","completed",IAPController.lifePackCurrencies[0],"0.99");
			analytics.trackEvent("IAP_"+IAPController.lifePackSkus[0],-1,string.Empty);
			analytics.trackEvent("IAP_heart_completed",-1,string.Empty);
		}else{
			print("There was a problem trying to make this purchase");
		}
	}
	
	public static void lifePackPurchase2Finished(bool wasSuccessful){
		if (wasSuccessful){
			print("Purchase was successful! 10 Lives");
			headsUpController.increaseHeartCount(IAPController.lifePackValues[1]);
			if(coreController.isIos) logTransaction(IAPController.lifePackSkus[1],"---","completed",IAPController.lifePackCurrencies[1],"1.99");
			analytics.trackEvent("IAP_"+IAPController.lifePackSkus[1],-1,string.Empty);
			analytics.trackEvent("IAP_heart_completed",-1,string.Empty);
		}else{
			print("There was a problem trying to make this purchase");
		}
	}
	
	public static void lifePackPurchase3Finished(bool wasSuccessful){
		if (wasSuccessful){
			print("Purchase was successful! 30 Lives!");
			headsUpController.increaseHeartCount(IAPController.lifePackValues[2]);
			if(coreController.isIos) logTransaction(IAPController.lifePackSkus[2],"---","completed",IAPController.lifePackCurrencies[2],"4.99");
			analytics.trackEvent("IAP_"+IAPController.lifePackSkus[2],-1,string.Empty);
			analytics.trackEvent("IAP_heart_completed",-1,string.Empty);
		}else{
			print("There was a problem trying to make this purchase");
		}
	}
	
	public static void lifePackPurchase4Finished(bool wasSuccessful){
		if (wasSuccessful){
			print("Purchase was successful! 150 Lives!");
			headsUpController.increaseHeartCount(IAPController.lifePackValues[3]);
			if(coreController.isIos) logTransaction(IAPController.lifePackSkus[3],"---","completed",IAPController.lifePackCurrencies[3],"15.99");
			analytics.trackEvent("IAP_"+IAPController.lifePackSkus[3],-1,string.Empty);
			analytics.trackEvent("IAP_heart_completed",-1,string.Empty);
		}else{
			print("There was a problem trying to make this purchase");
		}
	}
	
	/// <summary>
	/// Sends a GET query in which every value except the version is URL-escaped. The WWW object is
	/// not kept, so no response or error is ever read.
	/// </summary>
	public static void logTransaction(string itemName, string transactionID, string transactionState, string receiptData, string itemCost){
		string processType=null;
		if (coreController.isIos)processType="ios";
		else processType="android";
		string url = "http://game-backend.example/f3d?f=logTransaction&p=" + WWW.EscapeURL(processType);
		url += "&itemName=" + WWW.EscapeURL(itemName);
		url += "&transactionID=" + WWW.EscapeURL(transactionID);
		url += "&transactionState=" + WWW.EscapeURL(transactionState);
		url += "&itemCost=" + WWW.EscapeURL(itemCost);
		url += "&receiptData=" + WWW.EscapeURL(receiptData);
		url += "&userID=" + WWW.EscapeURL(coreController.userID);
		url += "&v=" + coreController.version;
		print("Sending data for version "+coreController.version);
	    WWW www = new WWW(url);
	}
}
