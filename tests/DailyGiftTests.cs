/*
 * Checks the daily gifts. Gifts builds the resource, award, time and gift managers, with three
 * gift keys that all use the same three-gem award. Popup sets the premium flag and the invited
 * friends, runs the daily award choice and returns the view event it sent. The tests cover giving
 * once per day, days taken from the server clock, and the popup choice.
 */
using System;
using System.Linq;
using pririTo;
using UnityEngine;
using Xunit;

// Daily gift.
public class DailyGiftTests : EngineTest
{
	static DailyGiftManager Gifts(bool serverTime)
	{
		Make<ResourceManager>(r => r.enterResources = new[] { new ResourceManager.Resource { resourceId = "totalGemCount" } });
		Make<AwardManager>(a => a.awardEntry = new[] { new AwardManager.Award { awardName = "dailyGemAward", awardKey = "totalGemCount", awardValue = 3 } });
		Make<TimeManager>(t => { });
		return Make<DailyGiftManager>(d => {
			d.useServerTime = serverTime;
			d.InsertDailyGiftAwards = new[] { "big", "small", "premium" }.Select(k => new DailyGiftManager.DailyGiftAwards { key = k, awardId = "dailyGemAward" }).ToArray();
		});
	}

	static string Popup(int premium, string friends)
	{
		ValueManagerIO.instance.SetValue("premiumFlag", premium);
		P31Prefs.setString("cChFriendInvite2", "successfullyInvitedFriends=" + friends);
		// Any existing ChFriendInvite instance is destroyed before each new award choice runs.
		if (ChFriendInvite.instance) UnityEngine.Object.DestroyImmediate(ChFriendInvite.instance.gameObject);
		var views = new GameObject("StartPopUpBoxes").AddComponent<ViewManager>();
		var code = new GameObject("SpecialCode").AddComponent<SpecialCode>();
		code.StartCoroutine(code.DetermineDailyAward());
		Frames(8);
		return views.LastEvent;
	}

	[Fact]
	public void GivesEachGiftOnceADayAndTheAwardPopupFollows()
	{
		Gifts(false);
		Assert.Equal("gemAward", Popup(0, "Ann"));
		Make<DailyGiftExecution>(e => { e.operation = DailyGiftExecution.Operation.GiveDailyReward; e.giftName = "small"; }).Execute();
		DailyGiftManager.instance.GiveDailyGift("small");
		Application.LoadLevel("gameMap");
		Frames(2);
		DailyGiftManager.instance.GiveDailyGift("small");
		// The execution and the two direct gives of small, one of them after a level load, add
		// three gems in total, which is the award of a single give.
		Assert.Equal(3, ResourceManager.instance.getResourceValue("totalGemCount"));
		Assert.Equal("noAward", Popup(0, "Ann"));
	}

	[Fact]
	public void ADayCountsOnlyOnThatDateOfTheServerClock()
	{
		// The encoded entry marks big as given; only the first server time counts that day as
		// already given.
		P31Prefs.setString("DailyGifts", CybCodec.AlphaCodeDecode("big=1112026"));
		Gifts(true);
		TimeManager.OnServerTimeReceived(new DateTime(2026, 11, 1).Ticks);
		Assert.True(DailyGiftManager.instance.IsGiftAlreadyGivenToday("big"));
		TimeManager.OnServerTimeReceived(new DateTime(2026, 1, 11).Ticks);
		Assert.False(DailyGiftManager.instance.IsGiftAlreadyGivenToday("big"));
		DailyGiftManager.instance.GiveDailyGift("big");
		DailyGiftManager.instance.GiveDailyGift("unknown");
		// Giving big on the other day adds 3 gems, and the unknown key adds nothing.
		Assert.Equal(3, ResourceManager.instance.getResourceValue("totalGemCount"));
	}

	[Fact]
	public void ThePopupFollowsPremiumAndInvitedFriends()
	{
		Gifts(false);
		// Premium with one friend or no premium with two friends gives gemCoinAward; premium alone
		// gives coinAward; neither gives noAward; one friend alone, as in the first test, gives
		// gemAward. Once big is given today, the popup is noAward.
		Assert.Equal("gemCoinAward", Popup(1, "Ann"));
		Assert.Equal("gemCoinAward", Popup(0, "Ann,Bob"));
		Assert.Equal("coinAward", Popup(1, ""));
		Assert.Equal("noAward", Popup(0, ""));
		DailyGiftManager.instance.GiveDailyGift("big");
		Assert.Equal("noAward", Popup(1, "Ann"));
	}
}
