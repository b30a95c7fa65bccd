/*
 * Outside the editor, caches the in-game and game map ads, and shows an in-game ad when the app
 * resumes. No ad is shown in a tutorial scene, while the booster menu, the score screen or a
 * purchase is open, or too soon after the last ad. Purchase and Facebook login events arrive
 * through Messenger listeners that are registered only while the object is enabled.
 */
using System.Collections;
using pririTo;
using UnityEngine;

public class InGameAdManager : MonoBehaviour
{
	private bool purchaseInProgress;

	private void Start()
	{
		if (!cGlobals.isPlatformEditor())
		{
			Singleton<AdManager>.instance.CacheAd("ingame");
            Singleton<AdManager>.instance.CacheAd("gamemap");
		}
	}

	private void OnEnable()
	{
		Messenger.AddListener(EventName.InAppPurchase.PurchaseInProgress, new Callback(this.PurchaseInProgress));
		Messenger.AddListener(EventName.InAppPurchase.PurchaseProgressEnded, new Callback(this.PurchaseProgressEnded));

		Messenger.AddListener(EventName.Facebook.LoginStarted, new Callback(this.FacebookLoginStarted));
	}

	private void OnDisable()
	{
		Messenger.RemoveListener(EventName.InAppPurchase.PurchaseInProgress, new Callback(this.PurchaseInProgress));
		Messenger.RemoveListener(EventName.InAppPurchase.PurchaseProgressEnded, new Callback(this.PurchaseProgressEnded));

		Messenger.RemoveListener(EventName.Facebook.LoginStarted, new Callback (FacebookLoginStarted));
	}

	private void FacebookLoginStarted ()
	{
		Singleton<Segmentation>.instance.UpdateTimeSinceLastAdView();
	}

	private void PurchaseInProgress()
	{
		this.purchaseInProgress = true;
	}

	private void PurchaseProgressEnded()
	{
		base.StartCoroutine(this.ReleasePurchaseInProgress());
	}

	/// <summary>
	/// Keeps the purchase flag set for three seconds after the purchase ends, so a resume right
	/// after it shows no ad.
	/// </summary>
	private IEnumerator ReleasePurchaseInProgress()
	{
		yield return new WaitForSeconds(3f);
		this.purchaseInProgress = false;
	}

	private void OnApplicationPause(bool pause)
	{
		if (Application.loadedLevelName == "Tutorial")
		{
			return;
		}
		if (Application.loadedLevelName == "Tutorial_Grab")
		{
			return;
		}
		// Half the configured time between ads must have passed: with 60 configured, an ad shows
		// after 30. The in-game ad is cached again right after it is shown.
		if (!pause && !BoosterMenu.isOpen && !ScoreScreenLoadLevel.isOpen && !this.purchaseInProgress && !cGlobals.isPlatformEditor() && Singleton<Segmentation>.instance.GetTimeSinceLastAdView() >= Singleton<pririTo.Preferences>.instance.time.timeBetweenAds / 2f)
		{
			Singleton<AdManager>.instance.ShowAd("ingame");
			Singleton<AdManager>.instance.CacheAd("ingame");
		}
	}
}
