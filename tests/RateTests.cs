/*
 * Checks the rate prompt. Manager builds a RateManager whose private event limit is set to 3.
 * Choice makes a RateExecution for one operation. The first test reaches the limit and lets the
 * prompt open the store review. It then shows that the rated state survives an engine reset. The
 * second test shows that "later" restarts the count and that "never" blocks the prompt for good.
 */
using System.Collections.Generic;
using System.Reflection;
using pririTo;
using UnityEngine;
using Xunit;

// Rate prompt.
public class RateTests : EngineTest
{
	static RateManager Manager()
	{
		var go = new GameObject("RateManager"); go.SetActive(false);
		var m = go.AddComponent<RateManager>();
		// The limit is set while the object is inactive, so the manager starts with it.
		typeof(RateManager).GetField("rateEventCountMax", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m, 3);
		go.SetActive(true);
		return m;
	}

	static RateExecution Choice(RateExecution.Operation op)
	{
		var e = new GameObject("choice").AddComponent<RateExecution>();
		e.operation = op;
		return e;
	}

	[Fact]
	public void PromptComesAfterEnoughLevelsAndRatingOpensTheStore()
	{
		var log = new List<string>();
		Application.RegisterLogCallback((c, s, t) => log.Add(c));
		var m = Manager();
		var go = new GameObject("ratePrompt"); go.SetActive(false);
		var c = go.AddComponent<RateCondition>();
		c.executeOnStart = true; c.executeOnSuccess = Choice(RateExecution.Operation.RateApp);
		// The events are added before the prompt wakes, so its check on start already sees a count
		// of 3.
		for (int i = 0; i < 3; i++) m.AddRateEvent(1);
		go.SetActive(true);
		Frames(1);
		Assert.Contains("EtceteraAndroid review page", log);
		// The reset keeps the same data path, so a fresh manager reads back the rated state.
		EngineHost.Reset(EngineHost.DataPath);
		Assert.True(Manager().HasAppBeenRated());
		Assert.False(RateManager.instance.CanAppBeRated());
	}

	[Fact]
	public void LaterStartsTheCountAgainAndNeverEndsIt()
	{
		var m = Manager();
		var go = new GameObject("ratePrompt");
		var c = go.AddComponent<RateCondition>();
		m.AddRateEvent(3);
		Choice(RateExecution.Operation.RateAppLater).Execute();
		// After Later, 2 events are below the limit of 3; the third one reaches it.
		m.AddRateEvent(2);
		Assert.False(c.Check());
		m.AddRateEvent(1);
		Assert.True(c.Check());
		Choice(RateExecution.Operation.NeverRateApp).Execute();
		m.AddRateEvent(5);
		Assert.False(c.Check());
	}
}
