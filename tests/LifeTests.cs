using System;
using pririTo;
using UnityEngine;
using Xunit;

// Lives.
public class LifeTests : EngineTest
{
	static void Field(object o, string name, object value)
	{
		o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, value);
	}

	// The scene's life managers; awaySeconds and timerLeft stand for what the last run saved (null: nothing).
	static LifeManager Lives(int lives, double? awaySeconds, int? timerLeft)
	{
		PlayerPrefs.SetString("sval", "medikits=" + lives + "\n");
		if (awaySeconds != null) P31Prefs.setString("LocalTimeProvider_time", DateTime.Now.AddSeconds(-awaySeconds.Value).Ticks.ToString());
		if (timerLeft != null) P31Prefs.setString("Timer", CybCodec.AlphaCodeDecode("lifeTimeLeft=" + timerLeft));
		Make<ResourceManager>(r => r.enterResources = new[] { new ResourceManager.Resource { resourceId = "medikits" } });
		Make<TimeManager>(t => { });
		return Make<LifeManager>(l => { Field(l, "lifeResourceKey", "medikits"); Field(l, "lifeAwardKey", "medikit_pack"); Field(l, "lifeAwardCount", 3); Field(l, "timeUntilLifeAdd", 300); l.MaxLifeCount = 5; });
	}

	static int Left() { return TimerController.instance.GetTimer("lifeTimeLeft").GetTime() / 1000; }

	[Fact]
	public void OfflineTimeAndTheCountdownRefillLives()
	{
		LifeManager lives = Lives(1, 700, 100);
		Frames(5);
		Assert.Equal(4, lives.GetLifeCount());
		Assert.InRange(Left(), 297, 300);
		EngineHost.Step(1210, 0.25f);
		Assert.Equal(5, lives.GetLifeCount());
		Assert.Contains("medikits=5", PlayerPrefs.GetString("sval"));
		Assert.False(TimerController.instance.GetTimer("lifeTimeLeft").Active);
	}

	[Fact]
	public void WithNoSavedCountdownTheFullIntervalRuns()
	{
		LifeManager lives = Lives(1, 10, null);
		Frames(5);
		Assert.Equal(1, lives.GetLifeCount());
		Assert.InRange(Left(), 287, 290);
	}

	[Fact]
	public void BoughtAndGiftedLivesStopAtTheCap()
	{
		LifeManager lives = Lives(3, 1, 300);
		Frames(5);
		Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseComplete, "coin_pack");
		Assert.Equal(3, lives.GetLifeCount());
		Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseComplete, "medikit_pack");
		Assert.Equal(5, lives.GetLifeCount());
		lives.SubLife(7);
		Assert.Equal(0, lives.GetLifeCount());
		Assert.True(TimerController.instance.GetTimer("lifeTimeLeft").Active);
		Make<LifeExecution>(e => { e.operation = LifeExecution.Operation.GiveMax; }).Execute();
		Assert.Equal(5, lives.GetLifeCount());
		lives.SubLife(1);
		lives.Deactivate();
		lives.AddLife(1);
		Assert.Equal(4, lives.GetLifeCount());
	}
}
