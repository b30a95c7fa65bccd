/*
 * Checks how the boot component starts the game. The component is built inactive so its fields are
 * set before it wakes. It loads the main menu only after its delay, or it first sends the device
 * to the benchmark level until the benchmark's done flag is stored.
 */
using UnityEngine;
using Xunit;

// Boot.
public class BootTests : EngineTest
{
	static FirstInit Boot(bool performanceTest)
	{
		GameObject go = new GameObject("FirstInit");
		// Unity runs a component's start-up code only once its object is active, so every field
		// below is in place when it first reads them.
		go.SetActive(false);
		FirstInit boot = go.AddComponent<FirstInit>();
		boot.loadLevel = "mainMenu";
		boot.delaySeconds = 0.5f;
		boot.doAndroidPerformanceTest = performanceTest;
		boot.performanceTestLevel = "performanceTest";
		go.SetActive(true);
		return boot;
	}

	[Fact]
	public void LoadsTheMainMenuAfterItsDelay()
	{
		Boot(false);
		Frames(5);
		Assert.NotEqual("mainMenu", Application.loadedLevelName);
		Frames(20);
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RunsTheBenchmarkFirstUntilItIsDone()
	{
		Boot(true);
		Frames(20);
		Assert.Equal("performanceTest", Application.loadedLevelName);

		PlayerPrefs.SetInt("isPerformanceTestDone", 1);
		Boot(true);
		Frames(20);
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}
}
