/*
 * Checks that resources, the shop's purchase flag, stored values and slider settings, each written
 * through the game's own save calls, read back after Restart, and that currency changes reach the
 * HUD. Restart resets the engine on the same data folder, so saved files survive it. Resources,
 * Unstarted and Slider build their components on inactive objects so that fields are filled before
 * Awake runs on activation.
 */
using pririTo;
using UnityEngine;
using Xunit;

// Save data and currency.
public class SaveDataTests : EngineTest
{
	/// <summary>
	/// Passing the current DataPath keeps the save folder, while the base constructor picks a new
	/// folder for each test.
	/// </summary>
	static void Restart() { EngineHost.Reset(EngineHost.DataPath); }

	internal static ResourceManager Resources()
	{
		GameObject go = new GameObject("ResourceManager");
		go.SetActive(false);
		ResourceManager rm = go.AddComponent<ResourceManager>();
		// These three ids are the only resources the tests in this file read or write.
		rm.enterResources = new[] { Res("coinCount"), Res("totalGemCount"), Res("mediKitCount") };
		go.SetActive(true);
		return rm;
	}

	// A component whose scene-built Awake is not wanted: its object stays inactive.
	internal static T Unstarted<T>() where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	static ResourceManager.Resource Res(string id) { return new ResourceManager.Resource { resourceId = id }; }

	static UISlider Slider()
	{
		GameObject go = new GameObject("volume");
		go.SetActive(false);
		UISlider slider = go.AddComponent<UISlider>();
		slider.eventReceiver = go;
		slider.functionName = "OnChange";
		SerializeUISlider s = go.AddComponent<SerializeUISlider>();
		s.label = slider;
		s.dataId = "volume";
		// Source and target are the same GlobalGameValues instance, so the slider both reads and
		// writes its "volume" entry there.
		s.dataSource = new SmartComponent { value = Singleton<GlobalGameValues>.instance };
		s.dataTarget = new SmartComponent { value = Singleton<GlobalGameValues>.instance };
		go.SetActive(true);
		return slider;
	}

	[Fact]
	public void SavedValuesOfEveryWriterLastAcrossARestart()
	{
		ResourceManager rm = Resources();
		rm.addResourceValue("coinCount", 30);
		rm.saveResources();
		// The shop is never activated, so saveIapEntry runs without shopManager's Awake. Saves
		// from three writers are interleaved, and all four values must still read back after the
		// restart.
		shopManager shop = Unstarted<shopManager>();
		shop.saveIapEntry();
		rm.addResourceValue("totalGemCount", 7);
		rm.saveResources();
		Singleton<ValueManagerIO>.instance.SetValue("premiumFlag", 1);
		Singleton<ValueManagerIO>.instance.SaveValues();

		Restart();
		rm = Resources();
		Assert.Equal(30, rm.getResourceValue("coinCount"));
		Assert.Equal(7, rm.getResourceValue("totalGemCount"));
		Assert.Equal(1, Singleton<ValueManagerIO>.instance.GetValue("premiumFlag"));
		Assert.True(shop.isIapDone());
	}

	[Fact]
	public void HardDiskTableKeepsAFloatAndForgetsADeletedKey()
	{
		Slider().sliderValue = 0.25f;
		Singleton<GlobalGameValues>.instance.SaveData();

		Restart();
		Assert.Equal(0.25f, Slider().sliderValue);
		Singleton<GlobalGameValues>.instance.DeleteData("volume");
		Singleton<GlobalGameValues>.instance.SaveData();

		Restart();
		// Once "volume" is deleted and saved, a new slider must read 1.
		Assert.Equal(1f, Slider().sliderValue);
	}

	[Fact]
	public void CurrencyIsAddedTakenSavedAndShownOnTheHud()
	{
		ResourceManager rm = Resources();
		GameObject go = new GameObject("gems");
		go.SetActive(false);
		SerializeResource shown = go.AddComponent<SerializeResource>();
		shown.resourceId = "totalGemCount";
		shown.label = go.AddComponent<UILabel>();
		resourceHud hud = go.AddComponent<resourceHud>();
		hud.labelGems = shown.label;
		hud.objectToPos = new GameObject("gemIcon").transform;
		go.SetActive(true);
		// One frame lets the label and HUD start before any value changes.
		Frames(1);

		rm.addResourceValue("totalGemCount", 250);
		rm.addResourceValue("mediKitCount", 5);
		rm.subResourceValue("mediKitCount", 2);
		rm.saveResources();
		Assert.Equal("250", shown.label.text);
		// Gems at 250 move the icon to x -169, and kits end at 5 − 2 = 3 before the save.
		Assert.Equal(-169f, hud.objectToPos.localPosition.x);

		// Taking 300 from 250 shows 0 on the label, but this change is not saved, so after the
		// restart the count reads back as the saved 250.
		rm.subResourceValue("totalGemCount", 300);
		Assert.Equal("0", shown.label.text);
		Restart();
		rm = Resources();
		Assert.Equal(250, rm.getResourceValue("totalGemCount"));
		Assert.Equal(3, rm.getResourceValue("mediKitCount"));
	}

	[Fact]
	public void TheDebugViewerGivesCoins()
	{
		ResourceManager rm = Resources();
		Singleton<Preferences>.instance.isGameConsoleActivated = true;
		new GameObject("viewer").AddComponent<SavedValueViewer>();
		// Pressing this button with the console flag on must leave 25000 coins after one frame.
		EngineHost.PressButton("give 25000 resource");
		Frames(1);
		Assert.Equal(25000, rm.getResourceValue("coinCount"));
	}
}
