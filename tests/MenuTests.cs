using System.Collections;
using UnityEngine;
using Xunit;
using pririTo;

// Main menu, options and reset.
public class MenuTests : EngineTest
{
	static gameStart Menu()
	{
		GameObject go = new GameObject("mainMenu");
		go.SetActive(false);
		gameStart menu = go.AddComponent<gameStart>();
		menu.creditsObject = new GameObject("credits");
		menu.creditsObject.SetActive(false);
		menu.mainMenuL = new GameObject("mainMenuL");
		menu.mainMenuR = new GameObject("mainMenuR");
		menu.miniGamesLock = new GameObject("miniGamesLock");
		menu.startButton = new GameObject("startButton");
		menu.classicMenu = new[] { new GameObject("classicMenu") };
		menu.music = new GameObject("music").AddComponent<AudioSource>();
		go.AddComponent<CinematicLayer>().rootObject = new GameObject("cinematicLayer");
		go.SetActive(true);
		Frames(2);
		return menu;
	}

	[Fact]
	public void FirstStartWritesANewSaveAndStartsTheTutorial()
	{
		UiScene.Resources("totalGemCount", "coinCount", "mediKitCount");
		gameStart menu = Menu();
		Hashtable save = gCodec.load("sval");
		Assert.Equal(new object[] { 0, 0, 5, 0 }, new[] { save["totalGemCount"], save["coinCount"], save["mediKitCount"], save["magnetSt"] });
		Assert.True(menu.startButton.activeSelf);
		Assert.False(menu.classicMenu[0].activeSelf);
		menu.StartGame();
		Frames(5);
		Assert.Equal("emptyLevel", Application.loadedLevelName);
		Assert.Equal("Tutorial", PlayerPrefs.GetString("loadLevel"));
	}

	[Fact]
	public void ReturningPlayerGoesToTheMapUnlessBackFromIt()
	{
		gCodec.createNewTable();
		gCodec.addValue("btC", 1);
		gCodec.save("sval");
		Menu();
		Frames(5);
		Assert.Equal("gameMap", PlayerPrefs.GetString("loadLevel"));

		PlayerPrefs.SetInt("backFromGameMap", 1);
		PlayerPrefs.SetString("loadLevel", "");
		gameStart menu = Menu();
		Frames(5);
		Assert.Equal("", PlayerPrefs.GetString("loadLevel"));
		menu.openCredits();
		Assert.True(menu.creditsObject.activeSelf);
		Assert.False(menu.mainMenuL.activeSelf);
		EngineHost.SetTouches(new Touch());
		Frames(1);
		Assert.True(menu.creditsObject.activeSelf);
		Frames(20);
		EngineHost.SetTouches(new Touch());
		Frames(1);
		Assert.False(menu.creditsObject.activeSelf);
		Assert.True(menu.mainMenuL.activeSelf);
	}

	static mmSwitchOptions Options()
	{
		GameObject go = new GameObject("options");
		go.SetActive(false);
		mmSwitchOptions options = go.AddComponent<mmSwitchOptions>();
		options.optionMenues = new[] { new btnOptions { optWidgetsBtn = new GameObject("tab"), optWidgets = new GameObject("widgets") } };
		options.ctrlLabel = new GameObject("ctrl").AddComponent<UILabel>();
		options.helpButton = new GameObject("help").AddComponent<cButton>();
		options.jumpLabel = new GameObject("jump");
		options.punchLabel = new GameObject("punch");
		options.jumpLabel.transform.localPosition = new Vector3(100f, 0f, 0f);
		controlsManager controls = go.AddComponent<controlsManager>();
		controls.sensibilitySlider = new GameObject("sen").AddComponent<UISlider>();
		controls.stickSensibilitySlider = new GameObject("stickSen").AddComponent<UISlider>();
		controls.optionObject = go;
		go.SetActive(true);
		Frames(1);
		return options;
	}

	[Fact]
	public void ControlsAreSavedAndReadBack()
	{
		mmSwitchOptions options = Options();
		Assert.Equal("Controls: stick", options.ctrlLabel.text);
		options.SendMessage("switchControls");
		options.SendMessage("invertControls");
		options.SendMessage("setSensibility", 0.8f);
		Assert.Equal("Controls: tilt", options.ctrlLabel.text);
		Assert.Equal("HelpTilt", options.helpButton.showGUI);
		options.SendMessage("saveValues");
		Object.Destroy(options.gameObject);
		Frames(1);

		options = Options();
		Assert.Equal("Controls: tilt", options.ctrlLabel.text);
		Assert.Equal(-100f, options.jumpLabel.transform.localPosition.x);
		Assert.Equal(0.8f, options.GetComponent<controlsManager>().sensibilitySlider.sliderValue);
	}

	[Fact]
	public void SoundMutesAndKeepsItsVolumes()
	{
		GameObject go = new GameObject("sound");
		go.SetActive(false);
		SoundVolumeManager sound = go.AddComponent<SoundVolumeManager>();
		sound.aSource = go.AddComponent<AudioSource>();
		sound.aSource.volume = 0.5f;
		go.SetActive(true);
		Frames(1);
		sound.setMasterVolume(0.6f);
		sound.setMusicVolume(0.8f);
		Assert.Equal(0.4f, sound.aSource.volume, 3);
		MuteSound mute = go.AddComponent<MuteSound>();
		mute.muteState = Enums.ActiveState.Activate;
		mute.Execute();
		Assert.Equal(0f, AudioListener.volume);
		mute.muteState = Enums.ActiveState.Deactivate;
		mute.Execute();
		Assert.Equal(0.6f, AudioListener.volume);
		sound.saveValues();
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("mV"));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("sV"));
	}

	[Fact]
	public void ResetAsksThenWipesTheSaveAndReloads()
	{
		UiScene.Boxes();
		UiScene.Resources("coinCount");
		gCodec.createNewTable();
		gCodec.addValue("coinCount", 70);
		gCodec.save("sval");
		PlayerPrefs.SetString("achval", "x=1");
		HardDisk invites = new HardDisk("cChFriendInvite2", Enums.Encryption.None);
		invites.SetData<string>("invitedFriends", "Ann,Bob");
		invites.Save();
		ChFriendInvite.instance.Init();
		Application.LoadLevel("mainMenu");
		Frames(1);
		string reloaded = null;
		EngineHost.LevelLoaded += level => reloaded = level;

		GameObject go = new GameObject("reset");
		go.SetActive(false);
		resetGame reset = go.AddComponent<resetGame>();
		Answers options = new GameObject("options").AddComponent<Answers>();
		reset.options = options.gameObject;
		go.SetActive(true);
		reset.askForReset(null);
		UiScene.Press(GameObject.Find("stdBox(Clone)"), "no");
		Assert.Equal(new[] { "hide", "show" }, options.got);
		Assert.True(PlayerPrefs.HasKey("sval"));

		reset.askForReset(null);
		UiScene.Press(GameObject.Find("stdBox(Clone)"), "yes");
		Assert.Equal("mainMenu", reloaded);
		Assert.False(gCodec.load("sval").ContainsKey("coinCount"));
		Assert.False(PlayerPrefs.HasKey("achval"));
		invites = new HardDisk("cChFriendInvite2", Enums.Encryption.None);
		invites.Load();
		Assert.Equal("", invites.GetData<string>("invitedFriends"));
	}
}
