// Stand-in for Unibill (in-app billing): no store is reached and nobody pays. Initialise reports the biller
// ready; a product is known by the id it is asked for (a consumable). A purchase answers on the next frame unpaid, through
// onPurchaseFailed as USER_CANCELLED, unless a test has set Unibiller.testPurchasesSucceed; then it
// completes through onPurchaseCompleteEvent with an empty receipt. A restore finds nothing to restore.
using System;
using System.Collections.Generic;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
public enum UnibillError { }
public enum PurchaseType { Consumable, NonConsumable, Subscription }

public class PurchasableItem
{
	public PurchasableItem(string id, PurchaseType purchaseType) { Id = id; PurchaseType = purchaseType; }
	public string Id { get; private set; }
	public PurchaseType PurchaseType { get; private set; }
}

namespace Unibill
{
	public enum PurchaseFailureReason { USER_CANCELLED }

	public class PurchaseEvent
	{
		public PurchaseEvent(PurchasableItem item, string receipt) { PurchasedItem = item; Receipt = receipt; }
		public PurchasableItem PurchasedItem { get; private set; }
		public string Receipt { get; private set; }
	}

	public class PurchaseFailedEvent
	{
		public PurchaseFailedEvent(PurchasableItem item, PurchaseFailureReason reason) { PurchasedItem = item; Reason = reason; }
		public PurchasableItem PurchasedItem { get; private set; }
		public PurchaseFailureReason Reason { get; private set; }
	}
}

public static class Unibiller
{
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	// Test only: no game code sets this; a test sets it to let its purchases complete.
	public static bool testPurchasesSucceed;

#pragma warning disable 67
	public static event Action<UnibillState> onBillerReady;
	public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<bool> onTransactionsRestored;
#pragma warning restore 67

	public static UnibillError[] Errors { get { return new UnibillError[0]; } }

	public static void Initialise(List<PurchasableItem> runtimeProducts = null)
	{
		if (runtimeProducts != null)
			foreach (PurchasableItem item in runtimeProducts)
				items[item.Id] = item;
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		if (!items.TryGetValue(id, out item))
			items[id] = item = new PurchasableItem(id, PurchaseType.Consumable);
		return item;
	}

	public static void initiatePurchase(string purchasableId, string developerPayload = "")
	{
		PurchasableItem item = GetPurchasableItemById(purchasableId);
		bool paid = testPurchasesSucceed;
		new UnityEngine.GameObject("UnibillStore").AddComponent<UnibillStore>().answer = () => {
			if (paid) {
				if (onPurchaseCompleteEvent != null)
					onPurchaseCompleteEvent(new Unibill.PurchaseEvent(item, string.Empty));
			} else if (onPurchaseFailed != null)
				onPurchaseFailed(new Unibill.PurchaseFailedEvent(item, Unibill.PurchaseFailureReason.USER_CANCELLED));
		};
	}

	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null)
			onTransactionsRestored(true);
	}
}

// The store's answer comes after initiatePurchase has returned, on the next frame.
public class UnibillStore : UnityEngine.MonoBehaviour
{
	public Action answer;
	void Update() { answer(); Destroy(gameObject); }
}
