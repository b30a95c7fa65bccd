// The start: does the engine's part for the game. It builds the boot scene with FirstInit, builds the
// main menu's controller when "mainMenu" is loaded, and runs the frame loop, printing the log, until the
// game quits or the frame limit (first argument, default 300) is reached.
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
		EngineHost.Platform = RuntimePlatform.Android;
		EngineHost.LevelLoaded += BuildScene;

		// The boot scene's kept manager of the currencies that the main menu saves.
		GameObject managers = new GameObject("ResourceManager");
		managers.SetActive(false);
		managers.AddComponent<ResourceManager>().enterResources = new ResourceManager.Resource[] {
			new ResourceManager.Resource { resourceId = "totalGemCount" },
			new ResourceManager.Resource { resourceId = "coinCount" },
			new ResourceManager.Resource { resourceId = "mediKitCount" } };
		managers.SetActive(true);

		FirstInit boot = new GameObject("FirstInit").AddComponent<FirstInit>();
		boot.loadLevel = "mainMenu";
		boot.delaySeconds = 0f;
		Console.WriteLine("host: boot scene started with FirstInit (platform " + Application.platform + ")");

		for (int i = 0; i < frames && !EngineHost.QuitRequested; i++)
			EngineHost.Step(1f / 30f);
		Console.WriteLine("host: stopped after " + Time.frameCount + " frames at level '" + Application.loadedLevelName + "'");
	}

	// Scenes are not written: the host builds what a level's controller needs.
	static void BuildScene(string level)
	{
		Console.WriteLine("host: level '" + level + "' loaded");
		if (level != "mainMenu")
			return;
		GameObject menu = new GameObject("mainMenu");
		menu.SetActive(false);
		gameStart start = menu.AddComponent<gameStart>();
		start.creditsObject = new GameObject("credits");
		start.mainMenuL = new GameObject("mainMenuL");
		start.mainMenuR = new GameObject("mainMenuR");
		start.miniGamesLock = new GameObject("miniGamesLock");
		start.startButton = new GameObject("startButton");
		start.classicMenu = new GameObject[] { new GameObject("classicMenu") };
		start.music = new GameObject("music").AddComponent<AudioSource>();
		CinematicLayer fade = menu.AddComponent<CinematicLayer>();
		fade.rootObject = new GameObject("cinematicLayer");
		menu.SetActive(true);
	}
}
