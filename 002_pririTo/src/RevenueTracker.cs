/*
 * Turns in-app purchase, receipt validation and rewarded-video messages into analytics calls.
 * OnEnable subscribes one private handler per message name through Messenger, and OnDisable
 * removes the same five, so the handlers run only while the component is enabled. Every purchase,
 * failure and validation message becomes a named event with one string parameter. Successful
 * purchases and video rewards also report revenue through EventTracker.LogRevenue. Awake keeps the
 * object alive across scene loads, so the subscriptions persist between levels.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using pririTo;
using Prime31;

public class RevenueTracker : MonoBehaviour
{

//
// MonoBehaviour
// //////////////////////////////////////////////////////////////////////////////////////////////
	
	private void Awake() {
		// DontDestroyOnLoad on a component keeps its whole GameObject, so this tracker and its
		// listeners survive scene changes.
		DontDestroyOnLoad(this);
	}



//
// OnEnable & OnDisable
// //////////////////////////////////////////////////////////////////////////////////////////////
	
	public void OnEnable() {
		// The callback type must match the string payload the sender dispatches. A
		// purchase-complete message carrying product id "premium" lands in purchaseSucceeded.
		Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseComplete,
		                              new Callback<string> (purchaseSucceeded) );
		Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseFailed,
		                              new Callback<string>(PurchaseFailed));
		Messenger.AddListener<string>(EventName.InAppPurchase.ReceiptValidationFailed,
		                              new Callback<string>(ReceiptValidationFailed));
		Messenger.AddListener<string>(EventName.InAppPurchase.ReceiptValidationSucceeded,
		                              new Callback<string>(ReceiptValidationSucceeded));
		
		Messenger.AddListener<string>(EventName.AdManager.GiveReward,
		                              new Callback<string>(VideoWatched));
	}
	
	public void OnDisable() {
		// Each removal wraps the same method of this instance in a new delegate. C# delegates with
		// the same target and method compare equal, which is what lets these calls match the ones
		// added in OnEnable.
		Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseComplete,
		                                 new Callback<string> (purchaseSucceeded) );
		Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseFailed,
		                                 new Callback<string>(PurchaseFailed));
		Messenger.RemoveListener<string>(EventName.InAppPurchase.ReceiptValidationFailed,
		                                 new Callback<string>(ReceiptValidationFailed));
		Messenger.RemoveListener<string>(EventName.InAppPurchase.ReceiptValidationSucceeded,
		                                 new Callback<string>(ReceiptValidationSucceeded));
		
		Messenger.RemoveListener<string>(EventName.AdManager.GiveReward,
		                                 new Callback<string>(VideoWatched));
	}



//
// IN APP EVENTS
// ///////////////////////////////////////////////////////////////////////////////////////////////////////
	
	
	//
	// PURCHASE FAILED

	private void PurchaseFailed(string productId) {
		Dictionary<string, string> flurryParams = new Dictionary<string, string>(); 
		flurryParams.Add("ProductId", productId);
		// The event name is fixed, and the product id travels as the ProductId parameter, the same
		// key purchaseSucceeded uses.
		EventTracker.LogEvent("IAP_PurchaseFailed", flurryParams);
	}

	
	//
	// RECEIPT VALIDATION

	private void ReceiptValidationSucceeded(string result) {
		Dictionary<string, string> flurryParams = new Dictionary<string, string>(); 
		// The validation result string is passed through unchanged under receiptResult.
		flurryParams.Add("receiptResult", result);
		EventTracker.LogEvent("IAP_ReceiptValidationSucceeded", flurryParams);
	}
	
	private void ReceiptValidationFailed(string result) {
		Dictionary<string, string> flurryParams = new Dictionary<string, string>(); 
		flurryParams.Add("receiptResult", result);
		EventTracker.LogEvent("IAP_ReceiptValidationFailed", flurryParams);
	}



//
// VIDEO MONETIZATION
// ///////////////////////////////////////////////////////////////////////////////////////////////////////

	// VIDEO WATCHED
	private void VideoWatched(string id) {
		DebugManager.Log(this, "VideoWatched");
		
		// Every reward message logs the same fixed amount; the id argument is received but not
		// read.
		EventTracker.LogRevenue("videoRevenue", 1.0);
	}




//
// IN APP MONETIZATION
// ///////////////////////////////////////////////////////////////////////////////////////////////////////

	private void purchaseSucceeded(string productId) {
		// send purchase event
		Dictionary<string, string> flurryParams = new Dictionary<string, string>(); 
		flurryParams.Add("ProductId", productId);
		// The success event is sent before the switch, so it goes out for every product id,
		// including ids with no revenue case.
		EventTracker.LogEvent("IAP_PurchaseSucceeded", flurryParams);
		
		// log revenue
		DebugManager.Log(this, "purchaseSucceeded");
		// Revenue amounts are the price in hundredths: gempack_free_03 logs 699.0 for the 6.99
		// noted beside it. An id that matches no case falls through the switch and reports no
		// revenue at all, so each new product needs its own case here.
		switch(productId) {
		case "gempack_free_01": {
			// 1.99
			EventTracker.LogRevenue("gempack_free_01_rev", 199.0);
			break;
		}
		case "gempack_free_02": {
			// 2.99
			EventTracker.LogRevenue("gempack_free_02_rev", 299.0);
			break;
		}
		case "gempack_free_03": {
			// 6.99
			EventTracker.LogRevenue("gempack_free_03_rev", 699.0);
			break;
		}
		case "gempack_free_04": {
			// 16.99
			EventTracker.LogRevenue("gempack_free_04_rev", 1699.0);
			break;
		}
		case "gempack_free_05": {
			// 31.99
			EventTracker.LogRevenue("gempack_free_05_rev", 3199.0);
			break;
		}
		case "coinpack_free_1": {
			// 0.99
			EventTracker.LogRevenue("coinpack_free_1_rev", 99.0);
			break;
		}
		case "coinpack_free_2": {
			// 1.99
			EventTracker.LogRevenue("coinpack_free_2_rev", 199.0);
			break;
		}
		case "coinpack_free_3": {
			// 4.99
			EventTracker.LogRevenue("coinpack_free_3_rev", 499.0);
			break;
		}
		case "coinpack_free_4": {
			// 7.99
			EventTracker.LogRevenue("coinpack_free_4_rev", 799.0);
			break;
		}
		case "coinpack_free_5": {
			// 11.99
			EventTracker.LogRevenue("coinpack_free_5_rev", 1199.0);
			break;
		}
		case "megapack_free1": {
			// 0.99
			EventTracker.LogRevenue("megapack_free1_rev", 99.0);
			break;
		}
		case "megapack_free2": {
			// 2.99
			EventTracker.LogRevenue("megapack_free2_rev", 299.0);
			break;
		}
		case "gemdoubler": {
			// 2.99 - 1.99
			EventTracker.LogRevenue("gemDoublerRevenue", 199.0);
			break;
		}
		case "saveme_01": {
			// 0.99
			EventTracker.LogRevenue("savemeRevenue", 99.0);
			break;
		}
		case "premium": {
			// 1.99
			EventTracker.LogRevenue("premiumRevenue", 199.0);
			break;
		}
		}
	}
}
