/*
 * Tests of AdManager and its providers. Register maps two ad spaces to Android ids, makes the
 * AdColony and Unity ad managers with that map, activates AdManager and then registers providers;
 * Heard records the string payloads of a Messenger event. Tests then cache and show interstitials,
 * play rewarded videos and resume the app, checking heard events, audio volume, the Chartboost
 * cache and CanShowAd.
 */
using System;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using Xunit;

// Ads.
public class AdTests : EngineTest
{
	/// <summary>
	/// The listener stays registered and the list fills as evt is broadcast, so tests read it after
	/// acting.
	/// </summary>
	static List<string> Heard(string evt)
	{
		var l = new List<string>();
		Messenger.AddListener<string>(evt, s => l.Add(s));
		return l;
	}

	internal static void Register()
	{
		// "booster" maps to vz1 and "scorescreen" to vz2, but only vz1 is listed as an AdColony
		// zone.
		var ids = new[] { new IdMapper.IdPair { id = "booster", id_android = "vz1" }, new IdMapper.IdPair { id = "scorescreen", id_android = "vz2" } };
		Make<AdColonyManager>(a => { a.spaceIds = ids; a.zoneIds_android = new[] { "vz1" }; });
		Make<UnityAdManager>(u => u.spaceIds = ids);
		AdManager.instance.Activated = true;
		Segmentation.instance.AddPlayTime(0);
		Make<RegisterAdProviders>(r => { });
	}

	[Fact]
	public void ShowsACachedAdAndCachesItsLocationAgain()
	{
		Register();
		var opened = Heard(pririTo.EventName.AdManager.AdOpened);
		AdManager.instance.CacheAd("gamemap");
		Frames(1);
		AdManager.instance.ShowAd("gamemap");
		Assert.Equal(new[] { "gamemap" }, opened);
		Assert.True(Segmentation.instance.GetTimeSinceLastAdView() < 1f);
		Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));
	}

	[Fact]
	public void RewardedVideoPaysItsReward()
	{
		Register();
		var paid = Heard(pririTo.EventName.AdManager.GiveReward);
		// testVideoWatched is static, so it is set only around Execute and reset in finally,
		// keeping it out of later tests even when Execute throws.
		AdColony.testVideoWatched = true;
		try
		{
			AdManager.instance.SetRewardKey("BoosterReward");
			Make<pririTo.ShowVideoAd>(v => v.adSpace = "booster").Execute();
		}
		finally { AdColony.testVideoWatched = false; }
		Assert.Equal(new[] { "BoosterReward" }, paid);
		// Volume is 0 right after the video and back to 1 once 40 frames have passed.
		Assert.Equal(0f, AudioListener.volume);
		Frames(40);
		Assert.Equal(1f, AudioListener.volume);

		Make<ResourceManager>(r => r.enterResources = new[] { new ResourceManager.Resource { resourceId = "coinCount" } });
		Make<AwardManager>(a => a.awardEntry = new[] { new AwardManager.Award { awardName = "videoCoins", awardKey = "coinCount", awardValue = 30 } });
		// With awardId "videoCoins", the VideoUploaded broadcast pays that award's 30 coins and
		// shows a toast naming 30.
		Make<EveryPlayReward>(e => e.awardId = "videoCoins");
		NoticeTests.RegisterToast();
		Messenger.Broadcast(pririTo.EventName.EveryPlayManager.VideoUploaded);
		Assert.Equal(30, ResourceManager.instance.getResourceValue("coinCount"));
		Assert.Equal(new[] { "Thank you!\nYour reward: 30 coins!" }, NoticeTests.Toasts());
	}

	[Fact]
	public void FallsBackWhenTheMainProviderHasNone()
	{
		Register();
		var failed = Heard(pririTo.EventName.AdManager.GiveRewardFailed);
		int none = 0;
		Messenger.AddListener(pririTo.EventName.AdManager.AdNotAvailable, () => none++);
		AdManager.instance.SetRewardKey("k");
		// HasVideoAd reports a video for "scorescreen", yet showing it broadcasts GiveRewardFailed
		// with the reward key "k".
		Assert.True(AdManager.instance.HasVideoAd("scorescreen"));
		AdManager.instance.ShowVideoAd("scorescreen");
		Assert.Equal(new[] { "k" }, failed);
		Frames(40);
		AdManager.instance.ShowAd("mainmenu");
		// Only ShowAd("mainmenu") is expected to raise AdNotAvailable, so none is 1.
		Assert.Equal(1, none);
	}

	[Fact]
	public void ResumeShowsAnAdOnlyWhenItsConditionsAllow()
	{
		Register();
		// Sets the private minimum gap between ads to 60 seconds through reflection.
		typeof(pririTo.Preferences.Time).GetField("_timeBetweenAds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(pririTo.Preferences.instance.time, 60f);
		var opened = Heard(pririTo.EventName.AdManager.AdOpened);
		Make<InGameAdManager>(i => { });
		// Set to 40, the largest single step these tests take, since Unity caps Time.deltaTime at
		// maximumDeltaTime.
		Time.maximumDeltaTime = 40f;
		Frames(1);
		EngineHost.ApplicationPause(false);
		// The first resume opens an ad; the resumes after 20 and 40 seconds of steps, the second
		// during a purchase, and the pause itself open none, and the resume after a further 4
		// seconds opens the second.
		Assert.Single(opened);
		EngineHost.Step(1, 20f);
		EngineHost.ApplicationPause(false);
		Assert.Single(opened);
		EngineHost.Step(1, 20f);
		Messenger.Broadcast(pririTo.EventName.InAppPurchase.PurchaseInProgress);
		EngineHost.ApplicationPause(false);
		Assert.Single(opened);
		Messenger.Broadcast(pririTo.EventName.InAppPurchase.PurchaseProgressEnded);
		EngineHost.Step(1, 4f);
		EngineHost.ApplicationPause(true);
		Assert.Single(opened);
		EngineHost.ApplicationPause(false);
		Assert.Equal(2, opened.Count);

		var can = Make<pririTo.CanShowAd>(c => { });
		EngineHost.Step(1, 40f);
		// 40 seconds after the second ad CanShowAd refuses; 25 more, 65 in all and above the
		// 60-second gap, allow it until the network is unreachable.
		Assert.False(can.Check());
		EngineHost.Step(1, 25f);
		Assert.True(can.Check());
		EngineHost.Reachability = NetworkReachability.NotReachable;
		Assert.False(can.Check());
	}
}
