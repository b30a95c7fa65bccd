/*
 * Tests countdown timers, timed locks, request cooldowns and a self-resetting bool by moving game
 * time forward with EngineHost.Step and Frames. The restart tests call ApplicationPause(true) to
 * save state, then destroy or rebuild the timer's owner. After the rebuild they check that the
 * time already spent was kept rather than restarted. Each Step(n, 0.25f) adds n quarter-seconds,
 * so the waits below are counted in steps of 0.25 s.
 */
using System;
using System.Collections.Generic;
using pririTo;
using UnityEngine;
using Xunit;

// Timers and locks.
public class TimerTests : EngineTest
{
	// Stands for the button that ObjectLock sends its lock and unlock functions to.
	public class LockTarget : MonoBehaviour
	{
		/// <summary>
		/// Records each Activate or Deactivate call in order, and the lock test reads only the last
		/// entry.
		/// </summary>
		public List<string> calls = new List<string>();
		void Activate() { calls.Add("Activate"); }
		void Deactivate() { calls.Add("Deactivate"); }
	}

	/// <summary>
	/// Both halves of the restart test build the condition here, so the rebuilt one finds the same
	/// "bonusTimer" running from 5 down to 0.
	/// </summary>
	static TimedCondition Countdown(ValueManagerIOExecution done)
	{
		return Make<TimedCondition>(t => { t.timerName = "bonusTimer"; t.startTime = 5; t.endTime = 0; t.checkOnUpdate = true; t.executeOnFinish = done; });
	}

	[Fact]
	public void TimedConditionCountsDownAcrossARestart()
	{
		var done = Make<ValueManagerIOExecution>(e => { e.valueId = "bonus"; e.value = 1; });
		Countdown(done).Execute();
		// 8 × 0.25 = 2 s of the 5 s countdown have passed, so the finish action has not run yet.
		EngineHost.Step(8, 0.25f);
		Assert.Equal(0, ValueManagerIO.instance.GetValue("bonus"));
		EngineHost.ApplicationPause(true);
		UnityEngine.Object.DestroyImmediate(TimerController.instance.gameObject);

		TimedCondition again = Countdown(done);
		// 5000 − 2000 = 3000 ms remain, which shows the 2 s spent before the restart were kept.
		Assert.Equal(3000, TimerController.instance.GetTimer("bonusTimer").GetTime());
		again.Execute();
		// Another 2.5 s makes 4.5 s in total, still short of 5 s.
		EngineHost.Step(10, 0.25f);
		Assert.Equal(0, ValueManagerIO.instance.GetValue("bonus"));
		// One more second brings the total to 5.5 s, so the countdown finishes and sets bonus to
		// 1.
		EngineHost.Step(4, 0.25f);
		Assert.Equal(1, ValueManagerIO.instance.GetValue("bonus"));
		// After it finishes, the timer reads its full 5000 ms again.
		Assert.Equal(5000, TimerController.instance.GetTimer("bonusTimer").GetTime());
	}

	[Fact]
	public void TimedLockHoldsThroughSavesAndARestartThenOpens()
	{
		Make<TimerManager>(t => { });
		LockTarget button = Make<LockTarget>(b => { });
		ObjectLock gift = Make<ObjectLock>(l => { l.objectId = "gift"; l.timedUse = true; l.lockForSeconds = 60; l.lockTarget = button.gameObject; });
		Frames(2);
		gift.setObjectLock();
		// 80 steps add 20 s of the 60 s lock before the state is saved.
		EngineHost.Step(80, 0.25f);
		EngineHost.ApplicationPause(true);
		gift.checkObjectLock();
		Assert.Equal("Deactivate", button.calls[button.calls.Count - 1]);

		gift.checkObjectLock();
		// 37.5 s more makes 57.5 s, so the lock still holds.
		EngineHost.Step(150, 0.25f);
		gift.checkObjectLock();
		Assert.Equal("Deactivate", button.calls[button.calls.Count - 1]);
		// Another 2.5 s reaches 60 s, and the button is activated again.
		EngineHost.Step(10, 0.25f);
		gift.checkObjectLock();
		Assert.Equal("Activate", button.calls[button.calls.Count - 1]);
		Assert.Contains("giftObjectLocked=0", PlayerPrefs.GetString("sval"));
	}

	[Fact]
	public void RequestCooldownsRunOutAndSurviveARestart()
	{
		Make<TimerManager>(t => { });
		RequestTimers requests = Make<RequestTimers>(r => r.startTime = 60);
		requests.setTimer("ann_gkit");
		EngineHost.Step(80, 0.25f);
		Assert.False(requests.hasTimerFinished("ann_gkit"));
		// A name that was never set counts as finished.
		Assert.True(requests.hasTimerFinished("bob_gkit"));
		EngineHost.ApplicationPause(true);

		UnityEngine.Object.DestroyImmediate(requests.gameObject);
		requests = Make<RequestTimers>(r => r.startTime = 60);
		Application.LoadLevel("gameMap");
		// 20 s + 37.5 s = 57.5 s, still short of the 60 s cooldown.
		EngineHost.Step(150, 0.25f);
		Assert.False(requests.hasTimerFinished("ann_gkit"));
		EngineHost.Step(20, 0.25f);
		Assert.True(requests.hasTimerFinished("ann_gkit"));
		// Once every cooldown has run out, the stored timer string is empty.
		Assert.Equal("", P31Prefs.getString("requestTimers"));
	}

	[Fact]
	public void TimedBoolFallsBackAfterItsDuration()
	{
		var busy = new TimedBool(0.5f);
		busy.Value = true;
		// The frame counts on either side fall inside and past the 0.5 s duration.
		Frames(10);
		Assert.True(busy.Value);
		Frames(6);
		Assert.False(busy.Value);
	}
}
