using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine with its own PlayerPrefs folder, on an English Android device,
// with no event listeners, timers, open menus, button locks, save codes, billing subscribers, paid
// purchases or pressed alert buttons left by another test (as in a new process).
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		EngineHost.Platform = RuntimePlatform.Android;
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		typeof(langManager).GetField("langID", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
		Messenger.Cleanup();
		Unibiller.testPurchasesSucceed = false;
		Prime31.EtceteraAndroid.testButtonPressed = 0;
		foreach (FieldInfo f in typeof(Unibiller).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		TimerManager.clearAllTimers();
		BoosterMenu.isOpen = ScoreScreenLoadLevel.isOpen = false;
		cGlobals.enableAllButtonInteraction();
		typeof(pririTo.nGuiButton).GetField("touchTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		((IDictionary)typeof(gCodec).GetField("importantValues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	// A scene object: its fields are set before Awake, as Unity's scene loading does.
	protected static T Make<T>(Action<T> set) where T : Component
	{
		var go = new GameObject(typeof(T).Name); go.SetActive(false);
		T c = go.AddComponent<T>(); set(c); go.SetActive(true);
		return c;
	}

	protected static void Frames(int n)
	{
		EngineHost.Step(n, 1f / 30f);
	}
}
