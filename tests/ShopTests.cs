/*
 * Drives shopManager through upgrade buys, gem-only buys and in-app purchases, and checks the item
 * view slider, the save-me button and ads that resume after a purchase. Shop builds one upgradable
 * item, "moves", whose three steps cost 100, 200 and 300 gems plus 10, 20 and 30 coins, and
 * registers the shop with ObjectManager under its name. ItemInfo wires every GUI reference of one
 * shop row so that UpdateGUI can fill it. Awards maps two store product names to a resource award
 * and a value award.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using pririTo;
using UnityEngine;
using Xunit;

// Shop and purchases.
public class ShopTests : EngineTest
{
	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	static void Awards()
	{
		GameObject go = new GameObject("AwardManager");
		go.SetActive(false);
		// The awards are assigned while the object is inactive, so they are in place before
		// AwardManager's Awake runs.
		go.AddComponent<AwardManager>().awardEntry = new[] {
			new AwardManager.Award { awardName = "gems_1.android", awardKey = "totalGemCount", awardValue = 500, awardType = CustomDataType.AwardType.IsResource },
			new AwardManager.Award { awardName = "premium.android", awardKey = "premiumFlag", awardValue = 1, awardType = CustomDataType.AwardType.IsValue } };
		go.SetActive(true);
	}

	// The shop scene: one upgrade "moves" of three steps in every language's data sources.
	static shopManager Shop()
	{
		GameObject items = new GameObject("items");
		items.SetActive(false);
		// The same 1×1 texture array serves as both icon and alpha for each of the three steps.
		Texture2D[] tex = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		items.AddComponent<itemEntry>().enterItems = new[] { new itemData { name = "moves", cost = new[] { 100, 200, 300 }, coins = new[] { 10, 20, 30 },
			tex = tex, alpha = tex, itemInfo = new string[3], strengthBarValues = new strengthBarAddData { addStrength = new[] { 1, 1, 1 } } } };
		items.SetActive(true);
		GameObject go = new GameObject("shopManager");
		go.SetActive(false);
		shopManager shop = go.AddComponent<shopManager>();
		// Two data sources, each holding the same items object four times, so every source leads
		// to one item list.
		shop.dataSource = new[] { 0, 1 }.Select(i => new shopManager.DataSource { dataSourceObject = new[] { items, items, items, items } }).ToArray();
		shop.dataAdapter = go.AddComponent<DataAdapter>();
		shop.shopGUI = new GameObject("shopGUI");
		ObjectManager.addObject("shopManager", go);
		go.SetActive(true);
		return shop;
	}

	static shopUpdateItemInfo ItemInfo()
	{
		shopUpdateItemInfo info = Add<shopUpdateItemInfo>("item0");
		info.checkMark = Add<UITexture>("check");
		info.gemCoinGroup = new GameObject("gemCoin");
		info.upgradeButton = new GameObject("upgrade");
		info.itemIcon = Add<UITexture>("icon");
		info.itemIcon.material = new Material((Shader)null);
		info.bgImage = Add<UITexture>("bg");
		info.bgImage.material = new Material((Shader)null);
		info.itemCosts = Add<UILabel>("costs");
		info.itemText = Add<UILabel>("text");
		info.itemCoins = Add<cUILabel>("coins");
		info.itemStrengthBarText = Add<UILabel>("barText");
		info.upgradeNorm = Add<UISlicedSprite>("norm");
		info.gemIcon = Add<UISprite>("gem");
		info.lockObject = new GameObject("lock");
		info.itemStrengthBar = new GameObject("bar").transform;
		// The indicator clones its three element objects under its own transform, and the upgrade
		// test reads those clones back by name.
		info.pIndicator = Add<ProgressIndicator>("strength");
		info.pIndicator.activeElement = new GameObject("on");
		info.pIndicator.inactiveElement = new GameObject("off");
		info.pIndicator.highlightedElement = new GameObject("new");
		info.pIndicator.parentObject = info.pIndicator.transform;
		return info;
	}

	[Fact]
	public void BuyingAnUpgradeTakesItsPriceSavesItAndShowsTheNextStep()
	{
		ResourceManager rm = SaveDataTests.Resources();
		rm.setResourceValue("coinCount", 15);
		rm.setResourceValue("totalGemCount", 250);
		rm.saveResources();
		shopManager shop = Shop();
		shopUpdateItemInfo info = ItemInfo();
		Frames(1);

		// The first step costs 100 gems and 10 coins, so coins go from 15 to 5 and gems from 250
		// to 150. "movesSt" is saved as 1, and the row shows the next gem price, 200.
		shop.tryUpgrade();
		info.SendMessage("UpdateGUI", "0");
		Assert.Equal(5, rm.getResourceValue("coinCount"));
		Assert.Equal(150, rm.getResourceValue("totalGemCount"));
		Assert.Equal(1, (int)gCodec.load("sval")["movesSt"]);
		Assert.Equal("200", info.itemCosts.text);
		// With one of three steps bought, the indicator holds one active, one highlighted and one
		// inactive element, in that order.
		Assert.Equal(new[] { "on(Clone)", "new(Clone)", "off(Clone)" }, info.pIndicator.transform.Cast<Transform>().Select(t => t.name));

		// The second step needs 20 coins and only 5 are left, so nothing is taken. The message
		// value checked, 20, equals that step's coin price.
		shop.tryUpgrade();
		Assert.Equal(5, rm.getResourceValue("coinCount"));
		Assert.Equal("20", GlobalValueManager.instance.GetData("Shop_MissingResource"));
		// Coins 5 + 45 = 50 and gems 150 + 350 = 500 pay exactly for steps two and three (20 + 30
		// coins, 200 + 300 gems), so both counts end at 0 and the item is complete.
		rm.addResourceValue("coinCount", 45);
		rm.addResourceValue("totalGemCount", 350);
		rm.saveResources();
		shop.tryUpgrade();
		shop.tryUpgrade();
		info.SendMessage("UpdateGUI", "0");
		Assert.Equal(3, (int)gCodec.load("sval")["movesSt"]);
		Assert.True(shop.iEntry[0].complete && info.checkMark.enabled && !info.upgradeButton.activeSelf);
		Assert.Equal(0, rm.getResourceValue("coinCount") + rm.getResourceValue("totalGemCount"));
	}

	// An item with no coin prices costs gems alone, in the buy and in its shop entry.
	[Fact]
	public void AnItemWithoutCoinPricesIsBoughtForGemsAlone()
	{
		ResourceManager rm = SaveDataTests.Resources();
		rm.setResourceValue("totalGemCount", 250);
		rm.saveResources();
		shopManager shop = Shop();
		shopUpdateItemInfo info = ItemInfo();
		Frames(1);
		// Clearing the coin prices after start leaves gems as the only price: 250 − 100 = 150, and
		// the coins label shows 0.
		shop.iEntry[0].coins = new int[0];

		shop.tryUpgrade();
		info.SendMessage("UpdateGUI", "0");
		Assert.Equal(150, rm.getResourceValue("totalGemCount"));
		Assert.Equal(1, (int)gCodec.load("sval")["movesSt"]);
		Assert.Equal("0", info.itemCoins.text);
	}

	[Fact]
	public void OnlyAPaidPurchasePaysTheProductsAwardAndSavesIt()
	{
		// The private store suffix is set by reflection so that "gems_1" and "premium" match the
		// award names ending in ".android".
		typeof(pririTo.Preferences.Strings).GetField("_iapSuffix", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Singleton<pririTo.Preferences>.instance.strings, ".android");
		ResourceManager rm = SaveDataTests.Resources();
		rm.saveResources();
		Awards();
		shopManager shop = Shop();
		// With no network during the first frame, billing must stay uninitialized. The reachable
		// state is set before the first buy.
		EngineHost.Reachability = NetworkReachability.NotReachable;
		Frames(1);
		Assert.False(Singleton<UniBillManager>.instance.isInitialized);

		EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Unibiller.testPurchasesSucceed = true;
		shop.buyInAppProduct("gems_1");
		Frames(1);
		Assert.Equal(500, rm.getResourceValue("totalGemCount"));
		// A failed purchase leaves the gems and their saved value at 500, while the earlier paid
		// purchase keeps isIapDone true.
		Unibiller.testPurchasesSucceed = false;
		shop.buyInAppProduct("gems_1");
		Frames(1);
		Assert.Equal(500, rm.getResourceValue("totalGemCount"));
		Assert.Equal(500, (int)gCodec.load("sval")["totalGemCount"]);
		Assert.True(shop.isIapDone());
		// premiumFlag is paid as a value award, so premium status must come only from the paid
		// "premium" buy.
		Assert.False(PremiumAccount.IsPremiumUser());
		Unibiller.testPurchasesSucceed = true;
		shop.buyInAppProduct("premium");
		Frames(1);
		Assert.True(PremiumAccount.IsPremiumUser());
	}

	// Three views cycle through five items: the view that wraps round shows the item three places on.
	[Fact]
	public void ItemSliderWrapsTheOuterViewRoundToTheNextUnshownItem()
	{
		GameObject go = new GameObject("slider");
		go.SetActive(false);
		viewSlider slider = go.AddComponent<viewSlider>();
		slider.viewCount = 5;
		// The three views sit at positions -1, 0 and 1 and show items 4, 0 and 1. The shown
		// function lists item ids ordered by position.
		int[] pos = { -1, 0, 1 }, ids = { 4, 0, 1 };
		slider.tweenTargets = Enumerable.Range(0, 3).Select(i =>
		{
			viewDetail v = Add<viewDetail>("view" + i);
			v.gameObject.AddComponent<widgetFade>();
			v.curPos = pos[i];
			v.itemID = ids[i];
			v.transform.parent = go.transform;
			return v.transform;
		}).ToArray();
		go.SetActive(true);
		Func<int[]> shown = () => slider.tweenTargets.Select(t => t.GetComponent<viewDetail>()).OrderBy(v => v.curPos).Select(v => v.itemID).ToArray();
		Frames(1);

		// Scrolling up moves the shown items to 0, 1, 2. After 30 frames (one second at the step
		// Frames uses), two scrolls down must give 3, 4, 0.
		slider.scrollUp();
		Assert.Equal(new[] { 0, 1, 2 }, shown());
		Frames(30);
		slider.scrollDown();
		slider.scrollDown();
		Assert.Equal(new[] { 3, 4, 0 }, shown());
	}

	/// <summary>
	/// Host records calls to the respawn message so the test can check whether the save-me button
	/// reached its host object.
	/// </summary>
	public class Host : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void RespawnAfterSaveMePurchase() { got.Add("respawn"); }
	}

	[Fact]
	public void SaveMeRespawnsOnlyWhenPaid()
	{
		GameObject prefab = new GameObject("SaveMeButton");
		prefab.AddComponent<SaveMeButton>();
		UISprite sprite = Add<UISprite>("button");
		sprite.gameObject.AddComponent<nGuiButton>();
		sprite.transform.parent = prefab.transform;
		EngineHost.RegisterResource("GUI/SaveMeButton", prefab);
		Host host = Add<Host>("level");
		SaveMeButton b = SaveMeButton.Create(5f, host.gameObject);
		UISprite button = b.GetComponentInChildren<UISprite>();
		Frames(1);

		// testPurchasesSucceed is left false by the base constructor, so SaveMe must not respawn
		// the host, and the button keeps full alpha.
		b.SaveMe();
		Frames(1);
		Assert.Equal(1f, button.alpha);
		Assert.Empty(host.got);
	}

	[Fact]
	public void ResumeAdsComeBackAfterAPurchaseEnds()
	{
		AdTests.Register();
		List<string> opened = new List<string>();
		Messenger.AddListener<string>(EventName.AdManager.AdOpened, s => opened.Add(s));
		Add<InGameAdManager>("ads");
		Frames(1);
		Singleton<UniBillManager>.instance.PurchaseProduct("gems_1");
		// Unity clamps Time.deltaTime to maximumDeltaTime, so raising it lets each 20-second step
		// count in full. The resume after 40 seconds must open exactly one ad.
		Time.maximumDeltaTime = 20f;
		EngineHost.Step(2, 20f);
		EngineHost.ApplicationPause(false);
		Assert.Single(opened);
	}
}
