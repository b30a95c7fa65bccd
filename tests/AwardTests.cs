/*
 * Tests of AwardManager: awards paid by name, timed offers and the mega offer. Aw builds an award
 * entry; Offers sets up the game map's popups, shop, mega offer button holder, top menu grid, a
 * coin resource and a mega pack award, with the given countries counted as rich. Check starts
 * checkOffers, runs 8 frames and returns the popup event it left, which the tests compare with the
 * offer names.
 */
using System.Globalization;
using pririTo;
using UnityEngine;
using Xunit;

// Awards and offers.
public class AwardTests : EngineTest
{
	/// <summary>
	/// Without a type the award is a resource; ids lists the awards a bundle pays, empty when none
	/// are given.
	/// </summary>
	static AwardManager.Award Aw(string name, string key, int value, CustomDataType.AwardType type = CustomDataType.AwardType.IsResource, params string[] ids)
	{
		return new AwardManager.Award { awardName = name, awardKey = key, awardValue = value, awardType = type, awardIds = ids };
	}

	ViewManager popups;
	GameObject holder;

	// The game map's offer set-up: popups, the mega offer button's place and the top menu grid.
	AwardManager Offers(params string[] richCountries)
	{
		// Editor platform here; the last test switches to Android and then expects no offer.
		EngineHost.Platform = RuntimePlatform.WindowsEditor;
		Make<Preferences>(p => { p.isOfferActivated = true; p.isMegaOfferActivated = true; });
		popups = new GameObject("StartPopUpBoxes").AddComponent<ViewManager>();
		var shop = new GameObject("shopManager"); shop.SetActive(false);
		shopManager.instance = shop.AddComponent<shopManager>();
		holder = new GameObject("megaOfferButtonTransform");
		ObjectManager.addObject("megaOfferButtonTransform", holder);
		var grid = new GameObject("topMenuGrid"); grid.AddComponent<UIGrid>();
		ObjectManager.addObject("topMenuGrid", grid);
		Make<ResourceManager>(r => r.enterResources = new[] { new ResourceManager.Resource { resourceId = "coinCount" } });
		AwardManager awards = Make<AwardManager>(a => {
			// Two offer places, both left null.
			a.offerEntry = new AwardManager.Offer[2];
			a.awardEntry = new[] { Aw("megapack_free1", "coinCount", 500) };
			a.megaOfferButtonType = new GameObject("megaOfferButton");
			a.richCountrysList = new System.Collections.Generic.List<string>(richCountries);
		});
		new GameObject("CountryDetection").AddComponent<CountryDetection>();
		Frames(1);
		return awards;
	}

	string Check(AwardManager awards)
	{
		awards.StartCoroutine(awards.checkOffers());
		Frames(8);
		return popups.LastEvent;
	}

	[Fact]
	public void AwardsPayResourcesValuesAndBundlesByName()
	{
		Make<ResourceManager>(r => r.enterResources = new[] { new ResourceManager.Resource { resourceId = "coinCount" }, new ResourceManager.Resource { resourceId = "totalGemCount" } });
		AwardManager awards = Make<AwardManager>(a => a.awardEntry = new[] {
			Aw("smallCoinAward", "coinCount", 50), Aw("gems", "totalGemCount", 5),
			Aw("glove", "useGoldenGloves", 1, CustomDataType.AwardType.IsValue), Aw("bundle", "", 0, CustomDataType.AwardType.IsResource, "smallCoinAward", "gems") });
		// Coins reach 100: 50 from smallCoinAward and 50 more through the bundle, which also pays
		// 5 gems; glove sets the value useGoldenGloves to 1 and the unknown name changes nothing.
		awards.awardById("smallCoinAward");
		Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseComplete, "bundle");
		Messenger.Broadcast<string>(EventName.DailyGiftManager.GiveGift, "glove");
		awards.awardById("noSuchAward");
		Assert.Equal(100, gCodec.load("sval")["coinCount"]);
		Assert.Equal(5, gCodec.load("sval")["totalGemCount"]);
		Assert.Contains("useGoldenGloves=1", PlayerPrefs.GetString("ValueManagerIO"));
	}

	[Fact]
	public void TimedOffersOpenWhenTheirTimersRunOut()
	{
		AwardManager awards = Offers();
		Assert.Equal("noOffers", Check(awards));
		// Running the offer timer down to 1020 opens the coin offer; the next check opens none,
		// and the following run-down opens the gem offer.
		TimerManager.setTime("offerTimer", 1020);
		Assert.Equal("coinOffer", Check(awards));
		Assert.Equal("noOffers", Check(awards));
		TimerManager.setTime("offerTimer", 1020);
		Assert.Equal("gemOffer", Check(awards));

		TimerManager.setTime("megaOfferTimer", 3600);
		// Outside rich countries the mega offer is "offer1", and currentMegaOffer 0 is saved in
		// "aval".
		Assert.Equal("offer1", Check(awards));
		Assert.Contains("currentMegaOffer=0", PlayerPrefs.GetString("aval"));
		Check(awards);
		// The following check places one mega offer button under the holder; once its timer
		// reaches 0 the button is gone, currentMegaOffer is reset to -1 and the timer is saved as
		// 1500.
		Assert.Equal(1, holder.transform.childCount);
		TimerManager.setTime("megaOfferButtonTimer", 0);
		Frames(12);
		Assert.Equal(0, holder.transform.childCount);
		Assert.Contains("currentMegaOffer=-1", PlayerPrefs.GetString("aval"));
		Assert.Contains("megaOfferButtonTimer=1500", PlayerPrefs.GetString("sval"));
	}

	[Fact]
	public void MegaOfferGoesToRichCountriesOnceAndNeverAfterABuy()
	{
		// Passing the current region makes this machine's country rich, so the mega offer becomes
		// "offer2".
		AwardManager awards = Offers(RegionInfo.CurrentRegion.TwoLetterISORegionName);
		TimerManager.setTime("megaOfferTimer", 3600);
		Assert.Equal("offer2", Check(awards));
		Check(awards);
		// Buying the free mega pack removes the button, and later checks neither offer nor show it
		// again.
		awards.awardById("megapack_free1");
		Frames(8);
		Assert.Equal(0, holder.transform.childCount);
		Assert.Equal("noOffers", Check(awards));
		Assert.Equal(0, holder.transform.childCount);

		// With "aval" cleared and values re-read, "iap=1" in "sval" still gives no offer, and on
		// Android a run-down offer timer gives none too.
		PlayerPrefs.DeleteKey("aval");
		awards.initValues();
		PlayerPrefs.SetString("sval", "iap=1\n");
		Assert.Equal("noOffers", Check(awards));
		EngineHost.Platform = RuntimePlatform.Android;
		TimerManager.setTime("offerTimer", 1020);
		Assert.Equal("noOffers", Check(awards));
	}
}
