/*
 * Runs the game map and the minigames menu against saved values in gCodec's "sval" table. The
 * constructor hooks scene loads, so "emptyLevel" and "tipps" get the objects those scenes hold,
 * and a level start travels through them to its target scene. Map builds the map scene, with life
 * and level-index managers set before they activate, then calls gameMapInit. SaveSval writes a
 * fresh table that the managers read when they start, so it is called before Map or the menu
 * object activates.
 */
using System.Linq;
using System.Reflection;
using pririTo;
using UnityEngine;
using Xunit;

// Game map and minigames menu.
public class GameMapTests : EngineTest
{
	public GameMapTests()
	{
		// The scene "emptyLevel" holds the redirect that loads the level cGlobals stored.
		EngineHost.LevelLoaded += name => { if (name == "emptyLevel") new GameObject("redirect").AddComponent<redirect>(); };
		// The scene "tipps" shows a tip and then loads the level saved as "nextLevel".
		EngineHost.LevelLoaded += name =>
		{
			// Other scene loads are ignored, so only the tips scene gets a tip.
			if (name != "tipps") return;
			GameObject go = new GameObject("tipp");
			go.SetActive(false);
			tipp t = go.AddComponent<tipp>();
			// A single tip with a texture name, which the test's saved nTipp of 1 points past.
			t.tipps = new[] { new tipp.tippClass { tippTexName = "t0" } };
			t.tippLabel = go.AddComponent<UILabel>();
			t.tippTexture = go.AddComponent<UITexture>();
			t.tippTexture.material = new Material((Shader)null);
			go.SetActive(true);
		};
	}

	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	// The gameMap scene as its inspector sets it up: 35 level positions and the button prefabs.
	static gameMapManager Map()
	{
		Add<Light>("light").tag = "mainLight";
		ObjectManager.addObject("mediKitPlusIcon", new GameObject("plus"));
		ObjectManager.addObject("Main", new GameObject("Main"));
		SaveDataTests.Resources();
		LifeManager life = SaveDataTests.Unstarted<LifeManager>();
		// LifeManager's non-public settings are set by name while it is still unstarted: lives
		// live in mediKitCount, up to 5, with a 600 value for the add timer.
		foreach (var f in new (string, object)[] { ("lifeResourceKey", "mediKitCount"), ("maxLifeCount", 5), ("timeUntilLifeAdd", 600) })
			typeof(LifeManager).GetField(f.Item1, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(life, f.Item2);
		life.gameObject.SetActive(true);
		GameObject lvls = new GameObject("levelIndex");
		lvls.SetActive(false);
		LevelIndexManager index = lvls.AddComponent<LevelIndexManager>();
		index.levels = new[] { "Tutorial", "level1", "level2" };
		// The offset of 1 lines up map position 1 with "level1", and the test expects it to be
		// headed "Level 2".
		index.indexOffset = 1;
		lvls.SetActive(true);

		GameObject go = new GameObject("map");
		go.SetActive(false);
		gameMapManager map = go.AddComponent<gameMapManager>();
		map.gameCam = SaveDataTests.Unstarted<gmMoveGameCam>();
		map.gameCam.orientation = map.gameCam.transform;
		map.hitSphere = SaveDataTests.Unstarted<gmHitSphere>();
		// 35 positions, each with a gmLevelDetails carrying its index as gmLevelID.
		map.levelPositions = Enumerable.Range(0, 35).Select(i => { var d = Add<gmLevelDetails>("pos" + i); d.gmLevelID = i; return d.gameObject; }).ToArray();
		map.levelButtons = new[] { new GameObject("open"), new GameObject("done"), new GameObject("coins"), new GameObject("locked") };
		map.levelLock = new GameObject("lock");
		map.levelButtonInvisible = new GameObject("invisible");
		map.hedgy = new GameObject("hedgy");
		map.hedgyRot = Add<Animation>("hedgyRot").gameObject;
		map.fbfNewsCount = Add<IosCount>("news");
		map.fbfNewsCount.iosCountButton = new GameObject("newsButton");
		map.shopGUI = new GameObject("shop");
		map.creditTweenScale = Add<pririTo.TweenScale>("credit");
		gmSetTxt info = Add<gmSetTxt>("levelInfo");
		info.headlineLabel = Add<UILabel>("headline");
		info.scoreLabel = Add<UILabel>("score");
		info.coin1 = Add<UISlicedSprite>("c1"); info.coin2 = Add<UISlicedSprite>("c2"); info.coin3 = Add<UISlicedSprite>("c3");
		info.screenShot = Add<UITexture>("shot");
		map.lInfo = info.gameObject;
		go.SetActive(true);
		// One frame lets the scene's start-ups run before gameMapInit builds the level buttons.
		Frames(1);
		map.gameMapInit();
		return map;
	}

	[Fact]
	public void GameMapShowsTheReachedLevelsUnlocksOneForGemsAndStartsIt()
	{
		// nTipp 1 was saved by a build with more tips than the one tip the scene now holds.
		SaveSval("reachedLevel", 1, "nextLevel", 2, "totalGemCount", 5000, "mediKitCount", 5, "nTipp", 1);
		gameMapManager map = Map();
		int[] count = Enumerable.Range(0, 35).Select(i => Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == i.ToString())).ToArray();
		// Every number from 0 to 34 names exactly one Transform, so each position got exactly one
		// button.
		Assert.All(count, c => Assert.Equal(1, c));
		// With reachedLevel 1, position 2 is locked.
		Assert.True(map.levelPositions[2].GetComponent<gmLevelDetails>().locked);
		Assert.Equal(1, (int)gCodec.load("sval")["lastReachedLevel"]);

		map.levelClicked(map.levelPositions[1]);
		Assert.Equal("Level 2", map.lInfo.GetComponent<gmSetTxt>().headlineLabel.text);
		map.levelDeClicked();
		Frames(20);
		map.levelClicked(map.levelPositions[2]);
		Assert.Equal("Level 2", map.lInfo.GetComponent<gmSetTxt>().headlineLabel.text);
		map.unlockLevel();
		// Unlocking costs 5000 − 2000 = 3000 gems and raises reachedLevel to 2.
		Assert.Equal(2000, (int)gCodec.load("sval")["totalGemCount"]);
		Assert.Equal(2, (int)gCodec.load("sval")["reachedLevel"]);
		Assert.False(map.levelPositions[2].GetComponent<gmLevelDetails>().locked);

		map.levelClicked(map.levelPositions[2]);
		map.StartCoroutine(map.startLevel());
		Frames(60);
		Assert.Equal("level2", Application.loadedLevelName);
		// Within 60 frames, starting a level goes through the redirect and tip scenes to "level2",
		// uses one of five medikits, and leaves the gems untouched.
		Assert.Equal(4, Singleton<ResourceManager>.instance.getResourceValue("mediKitCount"));
		Assert.Equal(2000, (int)gCodec.load("sval")["totalGemCount"]);
	}

	static void SaveSval(params object[] kv)
	{
		// Starts a new table, so only the pairs given here are saved. Each key is followed by its
		// int value.
		gCodec.createNewTable();
		for (int i = 0; i < kv.Length; i += 2)
			gCodec.addValue((string)kv[i], (int)kv[i + 1]);
		gCodec.save("sval");
	}

	[Fact]
	public void MinigamesMenuResetsTheChosenGameAndStartsIt()
	{
		SaveSval("ghArenaR", 3, "ghArena2R", 2);
		GameObject go = new GameObject("minigames");
		go.SetActive(false);
		minigamesManager m = go.AddComponent<minigamesManager>();
		m.iEntry = new System.Collections.Generic.List<miniGamesDataDef> { new miniGamesDataDef { name = "ghArena" }, new miniGamesDataDef { name = "ghArena2" } };
		m.mGamesUI = new GameObject("menu");
		m.shopGUI = new GameObject("shop");
		m.resourceObject = new GameObject("resources");
		go.SetActive(true);
		Frames(2);
		// On start the menu reads each game's round from "<name>R", so the second entry gets 2.
		Assert.Equal(2, m.iEntry[1].round);

		m.nextItemSlide();
		// paramInt 1 selects the second entry. Its saved round resets to 0 and it loads, while the
		// first game's round of 3 stays.
		m.restartGame(new forwardFuncDef { paramInt = new[] { 1 } });
		Frames(10);
		Assert.Equal("ghArena2", Application.loadedLevelName);
		Assert.Equal(0, (int)gCodec.load("sval")["ghArena2R"]);
		Assert.Equal(3, (int)gCodec.load("sval")["ghArenaR"]);
	}
}
