using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine with its own PlayerPrefs folder, on Android as the host runs,
// with no event listeners, open menus or paid purchases left by another test (as in a new process).
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		EngineHost.Platform = RuntimePlatform.Android;
		Messenger.Cleanup();
		Unibiller.testPurchasesSucceed = false;
		BoosterMenu.isOpen = ScoreScreenLoadLevel.isOpen = false;
	}

	protected static void Frames(int n)
	{
		EngineHost.Step(n, 1f / 30f);
	}
}
