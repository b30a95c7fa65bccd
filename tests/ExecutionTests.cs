/*
 * Tests execution chains, where components either run an Execute step, check a condition, or start
 * another execution. Fields wire them together here, as the inspector would. CountExecution
 * records how often a chain reaches a point. Most tests build their object inactive, set the
 * links, activate it and step frames, because starters, waits and timers act from their start-up
 * or per-frame callbacks. Resource values live in ResourceManager, and Save writes them to
 * gCodec's "sval" table, where one test reads them back.
 */
using UnityEngine;
using Xunit;
using pririTo;

// Counts how often a chain reaches it.
public class CountExecution : Execution
{
	public int count;
	public override void Execute() { count++; }
}

// Execution chains.
public class ExecutionTests : EngineTest
{
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// A ResourceExecution on coinCount with the given operation and amount. Save is used with
	/// value 0.
	/// </summary>
	static ResourceExecution Coins(GameObject go, ResourceExecution.Operation op, int value)
	{
		ResourceExecution e = go.AddComponent<ResourceExecution>();
		e.resourceId = "coinCount";
		e.operation = op;
		e.value = value;
		return e;
	}

	[Fact]
	public void ChainPaysWhenItCanAndElseWaitsAndGives()
	{
		UiScene.Resources("coinCount");
		Singleton<ResourceManager>.instance.setResourceValue("coinCount", 12);
		GameObject go = new GameObject("shop");
		go.SetActive(false);
		ResourceCondition enough = Add<ResourceCondition>(go);
		enough.resourceId = "coinCount";
		enough.compareType = CustomDataType.CompareType.GreaterOrEqual;
		enough.compareValue = 10;
		ExecutionList pay = Add<ExecutionList>(go);
		pay.executions = new Execution[] { Coins(go, ResourceExecution.Operation.Sub, 10), Coins(go, ResourceExecution.Operation.Save, 0) };
		enough.executeOnSuccess = pay;
		WaitExecution wait = Add<WaitExecution>(go);
		wait.waitDuration = 0.5f;
		wait.onComplete = Coins(go, ResourceExecution.Operation.Add, 5);
		enough.executeOnFail = wait;
		StartExecution start = Add<StartExecution>(go);
		start.startMethod = Enums.StartMethod.Start;
		start.execution = enough;
		go.SetActive(true);
		Frames(1);
		// 12 coins meet the "≥ 10" condition, so 10 are taken and the saved table holds 2.
		Assert.Equal(2, (int)gCodec.load("sval")["coinCount"]);

		// With 2 coins the condition fails and the wait runs. After 10 frames, short of 0.5 s (15
		// frames), the count is still 2; after 16 frames it is 2 + 5 = 7.
		enough.Execute();
		Frames(10);
		Assert.Equal(2, Singleton<ResourceManager>.instance.getResourceValue("coinCount"));
		Frames(6);
		Assert.Equal(7, Singleton<ResourceManager>.instance.getResourceValue("coinCount"));
	}

	[Fact]
	public void ConditionsCompareAsTheirTypeSays()
	{
		UiScene.Resources("coinCount");
		Singleton<ResourceManager>.instance.setResourceValue("coinCount", 5);
		ResourceCondition c = new GameObject("c").AddComponent<ResourceCondition>();
		c.resourceId = "coinCount";
		string got = "";
		foreach (int value in new[] { 3, 5, 7 })
			for (int t = 0; t < 6; t++)
			{
				c.compareValue = value;
				c.compareType = (CustomDataType.CompareType)t;
				got += c.Check() ? "1" : "0";
			}
		// One digit per compareValue (3, 5, 7) and per compare type 0–5, in that order, each
		// checked against a resource value of 5.
		Assert.Equal("011010" + "100011" + "010101", got);
		Assert.False(Execution.CheckCondition<CountExecution>());
	}

	[Fact]
	public void StartersRunTheirExecutionOnTheirEvent()
	{
		GameObject go = new GameObject("starters");
		go.SetActive(false);
		CountExecution onEnable = Add<CountExecution>(go), onResume = Add<CountExecution>(go), onUpdate = Add<CountExecution>(go), onFixed = Add<CountExecution>(go);
		StartExecutionOnMonoEvent e = Add<StartExecutionOnMonoEvent>(go);
		// The starter left on its default event is expected to fire once on activation, and the
		// resume starter once after pause and unpause.
		e.execution = onEnable;
		StartExecutionOnMonoEvent r = Add<StartExecutionOnMonoEvent>(go);
		r.monoEvent = Enums.MonoEvent.OnApplicationResume;
		r.execution = onResume;
		Add<StartExecutionOnUpdate>(go).execution = onUpdate;
		Add<StartExecutionOnFixedUpdate>(go).execution = onFixed;
		go.SetActive(true);
		Frames(3);
		EngineHost.ApplicationPause(true);
		EngineHost.ApplicationPause(false);
		Assert.Equal(1, onEnable.count);
		Assert.Equal(1, onResume.count);
		Assert.Equal(3, onUpdate.count);
		// Three frames give three Update calls but at least four FixedUpdate calls, so the fixed
		// step is shorter than a frame.
		Assert.True(onFixed.count >= 4);
	}

	[Fact]
	public void SwitchTogglesAndReplaysItsSavedState()
	{
		Answers target = new GameObject("target").AddComponent<Answers>();
		Switch s = target.gameObject.AddComponent<Switch>();
		s.eventId = "tutorialDone";
		s.doFunction = "hide";
		s.undoFunction = "show";
		Frames(1);
		s.Execute();
		s.Execute();
		s.Execute();
		// Each Execute alternates between doFunction and undoFunction on the target. After three
		// calls the switch is in the "done" state.
		Assert.Equal(new[] { "hide", "show", "hide" }, target.got);

		Answers again = new GameObject("again").AddComponent<Answers>();
		Switch replay = again.gameObject.AddComponent<Switch>();
		replay.eventId = "tutorialDone";
		replay.doFunction = "hide";
		Frames(1);
		// A new Switch with the same eventId sends "hide" on start, so the state left by the odd
		// number of calls was stored and replayed.
		Assert.Equal(new[] { "hide" }, again.got);
	}

	[Fact]
	public void NumericFillerCountsUpToItsEndAndFinishes()
	{
		GameObject go = new GameObject("filler");
		go.SetActive(false);
		NumericFiller filler = go.AddComponent<NumericFiller>();
		filler.label = go.AddComponent<UILabel>();
		filler.endValue = 30;
		filler.steps = 10;
		filler.executeOnFinish = go.AddComponent<CountExecution>();
		go.SetActive(true);
		filler.Execute();
		Frames(2);
		Assert.Equal("20", filler.label.text);
		Frames(5);
		// Counting stops at endValue and runs executeOnFinish once.
		Assert.Equal("30", filler.label.text);
		Assert.Equal(1, go.GetComponent<CountExecution>().count);

		filler.adaptiveStepsize = true;
		filler.SetStartValue(0);
		filler.SetEndValue(4);
		// With an adaptive step size, a new range from 0 to 4 also ends on its end value within 8
		// frames and runs the finish execution a second time.
		filler.Execute();
		Frames(8);
		Assert.Equal("4", filler.label.text);
		Assert.Equal(2, go.GetComponent<CountExecution>().count);
	}

	[Fact]
	public void TimedConditionRunsOnceWhenItsTimerEnds()
	{
		GameObject go = new GameObject("timed");
		go.SetActive(false);
		TimedCondition timed = go.AddComponent<TimedCondition>();
		timed.timerName = "gift";
		timed.endTime = 2;
		// Not persistent, and checked every frame. The timer does not start until Execute, so the
		// first 90 frames finish nothing.
		timed.persistentTimer = false;
		timed.checkOnUpdate = true;
		CountExecution done = go.AddComponent<CountExecution>();
		timed.executeOnFinish = done;
		go.SetActive(true);
		Frames(90);
		Assert.Equal(0, done.count);
		timed.Execute();
		Frames(45);
		Assert.Equal(0, done.count);
		Frames(30);
		// After Execute, 45 frames (1.5 s) are short of 2 s and 75 frames (2.5 s) are past it. The
		// finish runs once and then Check is false, so later frames do not run it again.
		Assert.Equal(1, done.count);
		Assert.False(timed.Check());
		Frames(90);
		Assert.Equal(1, done.count);
	}
}
