// Stand-in for the SmartIAP billing plug-in (SmartIAP, SmartIAPAgent, SmartIAPReceipt,
// SmartIAPStoreType): no store is reached and nothing is ever paid. Prices are unknown (0), every
// purchase is cancelled and a restore finds nothing owned. Only a test's own call may complete a
// purchase.
using System;

public enum SmartIAPStoreType { }

public class SmartIAPReceipt
{
	public string sku;
	public long purchaseTime;
	public string orderId;
	public string purchaseToken;
	public int purchaseState;
	public string packageName;
	public string originalJson;
	public string developerPayload;
	public string data;
}

public static class SmartIAPAgent
{
	public static event Action<bool, string> OnBillingSupported;
	public static event Action<bool, string> OnSubscriptionSupported;
	public static event Action OnItemDataReady;
	public static event Action<string> OnItemDataFailed;
	public static event Action<string> OnOwnedItemReported;
	public static event Action<SmartIAPReceipt> OnPurchaseCompleted;
	public static event Action<string, string> OnPurchaseFailed;
	public static event Action<string> OnPurchaseCancelled;
	public static event Action<string> OnItemAlreadyOwned;
	public static event Action<string> OnPurchaseCancelledByStore;
	public static event Action<string> OnReceiptPosted;
	public static event Action<string> OnFailedToPostReceipt;
	public static event Action<SmartIAPStoreType> OnStoreDetected;
	public static event Action OnCompletedTransactionsRestored;
	public static event Action<string> OnCompletedTransactionsFailedToRestore;

	internal static void PurchaseCancelled(string sku)
	{
		if (OnPurchaseCancelled != null) OnPurchaseCancelled(sku);
	}

	internal static void PurchaseCompleted(SmartIAPReceipt receipt)
	{
		if (OnPurchaseCompleted != null) OnPurchaseCompleted(receipt);
	}

	internal static void TransactionsRestored()
	{
		if (OnCompletedTransactionsRestored != null) OnCompletedTransactionsRestored();
	}
}

public class SmartIAP
{
	static SmartIAP instance;

	public static SmartIAP Instance()
	{
		if (instance == null) instance = new SmartIAP();
		return instance;
	}

	/// <summary>
	/// No price is known without a store.
	/// </summary>
	public float GetItemPrice(string sku)
	{
		return 0f;
	}

	/// <summary>
	/// Nothing is paid, so the store cancels.
	/// </summary>
	public void Purchase(string sku)
	{
		Console.WriteLine("[billing] purchase " + sku + ": not paid");
		SmartIAPAgent.PurchaseCancelled(sku);
	}

	/// <summary>
	/// Nothing is owned, so the restore completes with no items.
	/// </summary>
	public void RestoreCompletedTransactions()
	{
		Console.WriteLine("[billing] restore: nothing owned");
		SmartIAPAgent.TransactionsRestored();
	}

	/// <summary>
	/// For tests only: completes a purchase of the sku as the store would after a payment.
	/// </summary>
	public static void CompletePurchaseForTest(string sku)
	{
		SmartIAPAgent.PurchaseCompleted(new SmartIAPReceipt { sku = sku, orderId = "test", purchaseTime = 0, purchaseState = 0 });
	}
}
