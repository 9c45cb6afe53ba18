// Stand-in for the Unibill billing plug-in and the store behind it. It answers unpaid: every
// purchase fails unless a test's own call (Host.ApproveNextPurchase) approved the next one.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Unibill
{
	public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

	public enum UnibillError { BILLING_RESTRICTED }

	public enum PurchaseFailureReason { BillingUnavailable, PaymentDeclined }

	public class PurchasableItem
	{
		public string Id;
		public string name;
		public bool AvailableToPurchase = true;
		public string isoCurrencySymbol;
		public decimal priceInLocalCurrency;
	}

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; internal set; }
		public string Receipt { get; internal set; }
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem { get; internal set; }
		public PurchaseFailureReason Reason { get; internal set; }
	}

	public static class Unibiller
	{
		public static event Action<UnibillState> onBillerReady;
		public static event Action<bool> onTransactionsRestored;
		public static event Action<PurchaseFailedEvent> onPurchaseFailed;
		public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
		public static event Action<PurchasableItem> onPurchaseDeferred;

		internal static bool approveNext, restricted;
		static Dictionary<string, int> bought = new Dictionary<string, int>();

		public static PurchasableItem[] AllPurchasableItems { get; private set; }
		public static UnibillError[] Errors { get; private set; }

		static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

		/// <summary>Reads the inventory resource and reports ready; without the store, a critical error.</summary>
		public static void Initialise(List<PurchasableItem> runtimeItems = null)
		{
			TextAsset inventory = (TextAsset)Resources.Load("unibillInventory.json");
			// This stub ignores the runtimeItems argument: AllPurchasableItems comes only from the
			// inventory resource, whereas Unibill adds items passed this way to its inventory.
			AllPurchasableItems = JsonConvert.DeserializeObject<PurchasableItem[]>(inventory.text);
			Errors = restricted ? new[] { UnibillError.BILLING_RESTRICTED } : new UnibillError[0];
			if (onBillerReady != null) onBillerReady(Online && !restricted ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR);
		}

		/// <summary>The store answers at the end of the frame.</summary>
		public static void initiatePurchase(string productId, string developerPayload)
		{
			Engine.later.Add(() => Purchase(productId));
		}

		static void Purchase(string productId)
		{
			PurchasableItem item = AllPurchasableItems.First(i => i.Id == productId);
			if (approveNext && Online)
			{
				approveNext = false;
				bought[productId] = GetPurchaseCount(item) + 1;
				if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = item, Receipt = "receipt-" + productId });
			}
			else if (onPurchaseFailed != null)
				onPurchaseFailed(new PurchaseFailedEvent { PurchasedItem = item, Reason = PurchaseFailureReason.PaymentDeclined });
		}

		/// <summary>At the end of the frame, reports again what was bought, then whether the restore went through.</summary>
		public static void restoreTransactions() { Engine.later.Add(Restore); }

		static void Restore()
		{
			if (Online)
				foreach (PurchasableItem item in AllPurchasableItems.Where(i => bought.ContainsKey(i.Id)))
					if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = item, Receipt = "receipt-" + item.Id });
			if (onTransactionsRestored != null) onTransactionsRestored(Online);
		}

		public static int GetPurchaseCount(PurchasableItem item)
		{
			int n;
			return bought.TryGetValue(item.Id, out n) ? n : 0;
		}
	}
}
