using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// Languages.
public class LanguageTests : EngineTest
{
	// The device language as the game reads it again on resume; English is set back afterwards.
	static void DeviceLanguage(string culture)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		EngineHost.ApplicationPause(true);
		EngineHost.ApplicationPause(false);
	}

	[Fact]
	public void LabelsFollowTheDeviceLanguage()
	{
		Answers target = new GameObject("target").AddComponent<Answers>();
		GameObject go = new GameObject("title");
		go.SetActive(false);
		UILabel label = go.AddComponent<UILabel>();
		SetLabelText set = go.AddComponent<SetLabelText>();
		set.textAssetCategory = "dbox";
		set.category = "askForReset";
		OnLanguageChange change = go.AddComponent<OnLanguageChange>();
		change.mAction = new[] { new MessageDispatcher.MessageAction { mData = new[] { new MessageDispatcher.MessageData { functionName = "hit", target = target.gameObject, passString = true, stringValue = "relabel" } } } };
		go.SetActive(true);
		Make<AchievementManager>(a => a.ignoreLevels = new string[0]);
		Func<string> achievement = () => AchievementManager.instance.getAchievement("trapCollector").title;
		Frames(1);
		Assert.Equal("Are you sure, you want\nto reset the whole game?", label.text);
		Assert.Equal("Trap Collector", achievement());
		// The finally block sets English back even when an assertion fails, so later tests do not
		// run in German.
		try
		{
			DeviceLanguage("de-DE");
			Assert.Equal("Bist du sicher, dass du deinen\nkompleten Spielstand zurücksetzen willst?", label.text);
			Assert.Equal("Fallen-Sammler", achievement());
			Assert.Equal("de", langManager.instance.getLangEntity());
			// OnLanguageChange sends its message once per change, and switching back adds the
			// second.
			Assert.Equal(new[] { "hit relabel" }, target.got);
		}
		finally { DeviceLanguage("en-US"); }
		Assert.Equal("Are you sure, you want\nto reset the whole game?", label.text);
		Assert.Equal(2, target.got.Count);
	}

	[Fact]
	public void TextsAreLookedUpByTheirWholeKey()
	{
		langManager lang = langManager.instance;
		Assert.Equal("Yes", lang.getText("button", "quitAlart", "button1"));
		// A partial key returns the key path itself rather than any entry under it.
		Assert.Equal("button/quitAlart", lang.getText("button", "quitAlart"));
		int changes = 0;
		Action count = () => changes++;
		langManager.languageDidChangeEvent += count;
		// Resuming with an unchanged device language must not raise languageDidChangeEvent.
		EngineHost.ApplicationPause(false);
		langManager.languageDidChangeEvent -= count;
		Assert.Equal(0, changes);
	}
}
