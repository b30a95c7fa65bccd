using System;
using System.Collections;
using UnityEngine;
using Xunit;

// A level as its scene lays it out: LevelInfo, player, LEVEL_GLOBALS, camera, and globals with textCom,
// gameHud2 (its prefabs, digit meshes and GUI textures as the inspector sets them) and the sound objects.
public static class Hub
{
	public static GameObject Go(string n, Transform p = null) { GameObject g = new GameObject(n); g.transform.parent = p; return g; }
	/// <summary>
	/// Every public field still unset gets a placeholder: a new GameObject, 1x1 textures (two for
	/// an array), a numRenderer with a four-vertex digit mesh, or a new component. MonoBehaviours
	/// other than UI* types stay unset.
	/// </summary>
	public static T Fill<T>(T c) where T : Component
	{
		foreach (var f in c.GetType().GetFields())
		{
			Type t = f.FieldType; object v = null;
			// Unity's bool test treats destroyed objects as unset too, while fields holding a live
			// object are kept.
			if (f.GetValue(c) is UnityEngine.Object o && o) continue;
			if (t == typeof(GameObject)) v = Go(f.Name);
			else if (t == typeof(Texture2D)) v = new Texture2D(1, 1);
			else if (t == typeof(Texture2D[])) v = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
			else if (t == typeof(numRenderer)) { GameObject d = Go("digit"); d.AddComponent<MeshFilter>().mesh.uv = new Vector2[4]; d.AddComponent<MeshRenderer>(); numRenderer r = Go(f.Name).AddComponent<numRenderer>(); r.renderType = d; v = r; }
			else if (typeof(Component).IsAssignableFrom(t) && (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.Name.StartsWith("UI"))) v = Go(f.Name).AddComponent(t);
			if (v != null) f.SetValue(c, v);
		}
		return c;
	}
	/// <summary>
	/// Each segment is looked up under the previous one and created when absent.
	/// </summary>
	static GameObject Path(Transform t, string path) { foreach (string n in path.Split('/')) t = t.Find(n) ?? Go(n, t).transform; return t.gameObject; }
	static void Tagged(string n, Transform p) { GameObject g = Go(n, p); g.tag = n; }
	// The player with the children, tagged helpers and meshes its Start looks up.
	static void Player()
	{
		// The player stays inactive until the children and tagged helpers below exist, so its
		// Start finds them.
		GameObject p = Go("Player"); p.tag = "Player"; p.SetActive(false);
		p.AddComponent<CharacterController>();
		playerController pc = Fill(p.AddComponent<playerController>()); pc.enabled = false;
		pc.mainChild.AddComponent<Animation>();
		foreach (string n in new[] { "baseBall/modelBall/Ball", "balloonPos/rot" }) Path(pc.mainChild.transform, n).AddComponent<MeshRenderer>();
		foreach (string n in new[] { "visualsStatic/rot/baseBall", "hedgy_anims/HedgyMesh/mainChildRenderer/j1/head", "honeyInteractive", "iHelmet0", "iHelmet1", "iHelmet2", "iHelmet3", "balloonInstant", "hand_l_1", "hand_r_1", "balloonA" }) Path(p.transform, n).AddComponent<MeshRenderer>();
		foreach (string n in new[] { "playerAudio", "playerAnimations", "playerImpactCollider", "weaponHolder" }) Tagged(n, p.transform);
		p.transform.Find("playerAudio").gameObject.AddComponent<soundManager>();
		p.transform.Find("playerAnimations").gameObject.AddComponent<animationManager>().animObject = pc.mainChild.animation;
		foreach (string n in new[] { "hedgyEnergyBallL", "hedgyEnergyBallR" }) Go(n, p.transform.Find("playerImpactCollider"));
		p.SetActive(true);
	}
	public static globals Level(string name, int index, Action<globals, gameHud2> set = null)
	{
		Application.LoadLevel(name);
		LevelInfo li = Go("LevelInfo").AddComponent<LevelInfo>(); li.loadedLevelName = name; li.loadedLevel = index;
		EngineHost.RegisterResource("GUI/jumpBoxButtons", Go("jumpBoxButtons"));
		GameObject r = Go("ResourceManager"); r.SetActive(false);
		r.AddComponent<ResourceManager>().enterResources = new[] { new ResourceManager.Resource { resourceId = "totalGemCount" }, new ResourceManager.Resource { resourceId = "coinCount" } }; r.SetActive(true);
		GameObject s = Go("GameServiceManager"); s.SetActive(false);
		var map = s.AddComponent<NameValueMapper>();
		map.nameValueLists = new[] { new NameValueMapper.NameValueList { identifier = "androidAchKeys" }, new NameValueMapper.NameValueList { identifier = "androidScoreKeys" } };
		// Both story leaderboard ids map to "gp_" plus the id.
		foreach (string id in new[] { "crazyhedgy_story", "crazyhedgyfree_story" }) map.nameValueLists[1].nameValueCollection.Add(new NameValueMapper.NameValuePair { name = id, values = "gp_" + id });
		s.AddComponent<GameServiceManager>(); s.SetActive(true);
		Player();
		GameObject l = Go("LEVEL_GLOBALS"); l.SetActive(false); levelGlobals lg = Fill(l.AddComponent<levelGlobals>()); lg.enabled = false; l.SetActive(true);
		GameObject c = Go("Camera"); c.tag = "MainCamera"; c.AddComponent<Camera>(); c.AddComponent<cameraScript>(); Go("hudCamera", c.transform);
		// globals stays inactive until the set callback has adjusted it and the HUD, so their
		// startup sees those changes.
		GameObject g = Go("globals"); g.tag = "globals"; g.SetActive(false);
		Fill(Go("textCom", g.transform).AddComponent<textCom>());
		gameHud2 h = Fill(Go("gameHud2", g.transform).AddComponent<gameHud2>()); h.enabled = false;
		Go("timeController", g.transform).AddComponent<timeController>();
		Go("soundController", g.transform).AddComponent<soundManager>();
		Go("musicController", g.transform).AddComponent<musicManager>();
		globals gl = g.AddComponent<globals>(); gl.loopSound = g.AddComponent<AudioSource>();
		if (set != null) set(gl, h);
		g.SetActive(true);
		return gl;
	}
}

// Level hub, HUD and score screen.
public class LevelHubTests : EngineTest
{
	// The score screen prefab: hedgehog pictures, the "new high score" label and three coins that scale in.
	static void ScoreScreen()
	{
		EngineHost.RegisterResource("gameScore_ngui_bg", Hub.Go("bg"));
		GameObject g = Hub.Go("gameScore_ngui"); g.SetActive(false);
		g.AddComponent<AudioSource>(); g.AddComponent<soundManager>();
		scoreChooseHiScoreImg img = g.AddComponent<scoreChooseHiScoreImg>();
		img.highScoreHedgy = Hub.Go("hi", g.transform).AddComponent<UITexture>(); img.hedgy = Hub.Go("normal", g.transform).AddComponent<UITexture>();
		img.newHighScoreLabel = Hub.Go("newHi", g.transform).AddComponent<UILabel>(); img.newHighScoreLabel.enabled = false;
		scoreFadeInCoins c = g.AddComponent<scoreFadeInCoins>(); c.coinsRoot = Hub.Go("coins", g.transform);
		c.coins = new GameObject[3]; c.pEmitter = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			c.coins[i] = Hub.Go("coin", Hub.Go("scale" + i, c.coinsRoot.transform).transform); c.coins[i].AddComponent<UISprite>();
			c.pEmitter[i] = Hub.Go("fx" + i, g.transform); c.pEmitter[i].AddComponent<ParticleEmitter>(); c.pEmitter[i].AddComponent<particleController>();
		}
		g.SetActive(true);
		EngineHost.RegisterResource("gameScore_ngui", g);
	}

	// The digits a numRenderer shows, read back from each digit mesh's UV shift.
	static string Digits(numRenderer r)
	{
		string s = "";
		foreach (GameObject d in (GameObject[])typeof(numRenderer).GetField("numObj", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(r))
			s += Mathf.RoundToInt(d.GetComponent<MeshFilter>().mesh.uv[0].x / 0.068f);
		return s;
	}

	static int Hearts(globals gl)
	{
		int n = 0;
		// Only active hudHeart children of the HUD camera count.
		foreach (Transform t in gl.mCamera.transform.Find("hudCamera")) if (t.name.StartsWith("hudHeart") && t.gameObject.activeSelf) n++;
		return n;
	}

	static Hashtable Sval() { return gCodec.load("sval"); }

	[Fact]
	public void FinishedLevelSavesProgressAndTheScoreScreenShowsTheNewBestAndCoins()
	{
		PlayerPrefs.SetString("sval", "totalGemCount=100\nreachedLevel=5\n5c2=1\n");
		globals gl = Hub.Level("level05", 5);
		ScoreScreen();
		GameObject sign = Hub.Go("sign"); sign.AddComponent<GUITexture>(); langTexSwitcher lang = sign.AddComponent<langTexSwitcher>();
		lang.langTexture = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		Frames(2);
		Assert.Same(lang.langTexture[langManager.getLangID()], sign.GetComponent<GUITexture>().texture);
		foreach (string gem in new[] { "gemA", "gemB", "gemC", "gemC" }) gl.levelG.addGemByType(gem);
		// Starting from 100 gems, the four gems add 26, shown as 126.
		Assert.Equal("126", Digits(gl.gHud.gemCountRenderer));
		gl.finishLevel_Console();
		Frames(45);
		Hashtable sval = Sval();
		// Level 5 was already the reached level, so reachedLevel stays 5, nextLevel becomes 6 and
		// the stored 5c2 is kept.
		Assert.Equal(new object[] { 126, 5, 6, 1, 1 }, new[] { sval["totalGemCount"], sval["reachedLevel"], sval["nextLevel"], sval["lPlayed"], sval["5c2"] });
		// The level score saved as "5s" equals the 26 gems collected in this run.
		Assert.Equal(26, gCodec.load("storyScore")["5s"]);
		Assert.True(gl.gamePause);
		scoreChooseHiScoreImg img = gl.gameScoreObject.GetComponent<scoreChooseHiScoreImg>();
		Assert.True(img.highScoreHedgy.enabled && img.highScoreHedgy.color.a == 1f && img.newHighScoreLabel.enabled);
		Assert.False(img.hedgy.enabled);
		scoreFadeInCoins coins = gl.gameScoreObject.GetComponent<scoreFadeInCoins>();
		// Only the first coin is shown, and after 45 frames its scaling parent has reached full
		// size.
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(coins.coins, c => c.activeSelf));
		Assert.True((coins.coins[0].transform.parent.localScale - Vector3.one).magnitude < 0.01f);
	}

	[Fact]
	public void ReplayBelowTheBestKeepsItAndShowsTheNormalPicture()
	{
		// A stored best of 30 beats this run's 10 from a single gemC.
		PlayerPrefs.SetString("storyScore", "5s=30\n");
		globals gl = Hub.Level("level05", 5);
		ScoreScreen();
		Frames(2);
		gl.levelG.addGemByType("gemC");
		gl.finishLevel_Console();
		Frames(30);
		Assert.Equal(30, gCodec.load("storyScore")["5s"]);
		// With no saved sval the total starts at 0 and gains the run's 10.
		Assert.Equal(10, Sval()["totalGemCount"]);
		scoreChooseHiScoreImg img = gl.gameScoreObject.GetComponent<scoreChooseHiScoreImg>();
		Assert.True(img.hedgy.enabled && img.hedgy.color.a == 1f);
		Assert.False(img.highScoreHedgy.enabled || img.newHighScoreLabel.enabled);
	}

	[Fact]
	public void HeartsFollowHealthAndFirstSpankosStartsOneHeartDown()
	{
		// With heartSt 2, First_Spankos starts at 9 of 10 health.
		PlayerPrefs.SetString("sval", "heartSt=2\nbtS=1\ntotalGemCount=20\n");
		globals gl = Hub.Level("First_Spankos", 2);
		Frames(2);
		Assert.Equal(new[] { 10, 9, 9 }, new[] { gl.levelG.maxHealth, gl.levelG.health, Hearts(gl) });
		gl.levelG.addAppleCrate();
		// An apple crate refills health to 10.
		Assert.Equal(new[] { 10, 10 }, new[] { gl.levelG.health, Hearts(gl) });
		gl.levelG.StartCoroutine(gl.levelG.subtractHealth());
		gl.levelG.StartCoroutine(gl.levelG.subtractHealth());
		Frames(1);
		// Both hits land in one frame, taking health from 10 to 8.
		Assert.Equal(new[] { 8, 8 }, new[] { gl.levelG.health, Hearts(gl) });
		gl.levelG.saveGame();
		// Saving takes totalGemCount from 20 to 50 and btS from 1 to 2.
		Assert.Equal(new object[] { 50, 2 }, new[] { Sval()["totalGemCount"], Sval()["btS"] });
	}

	[Fact]
	public void SaveMeRevivesAfterAPurchaseAndClosingWithNoLivesLeavesForTheMap()
	{
		globals gl = Hub.Level("level05", 5);
		GameObject b = Hub.Go("SaveMeButton"); b.AddComponent<SaveMeButton>();
		EngineHost.RegisterResource("GUI/SaveMeButton", b);
		Frames(2);
		gl.levelG.health = 1;
		// Dropping to 0 health pauses the game, hides the HUD and spawns the SaveMe button.
		gl.levelG.StartCoroutine(gl.levelG.subtractHealth());
		Frames(40);
		SaveMeButton save = GameObject.Find("SaveMeButton(Clone)").GetComponent<SaveMeButton>();
		Assert.True(gl.gamePause && !gl.gHud.hudShown);
		Unibiller.testPurchasesSucceed = true;
		save.SaveMe();
		Frames(40);
		// A successful purchase revives with 6 health, and the button is destroyed, which Unity's
		// == null check reports.
		Assert.Equal(6, gl.levelG.health);
		Assert.True(save == null && gl.gHud.hudShown);

		gl.levelG.health = 1;
		gl.levelG.StartCoroutine(gl.levelG.subtractHealth());
		Frames(40);
		GameObject.Find("SaveMeButton(Clone)").GetComponent<SaveMeButton>().Close();
		Frames(10);
		// Closing without a purchase loads emptyLevel and stores "gameMap" under loadLevel.
		Assert.Equal("emptyLevel", Application.loadedLevelName);
		Assert.Equal("gameMap", PlayerPrefs.GetString("loadLevel"));
	}

	[Fact]
	public void ScoreScreenRotatorAlternatesTheDoublerAndTheFacebookButton()
	{
		// Each call builds a fresh rotator, so the alternation is kept outside the instance.
		bool[] Shown()
		{
			GameObject g = Hub.Go("rotator"); g.SetActive(false);
			ChScorescreenButtonRotator r = Hub.Fill(g.AddComponent<ChScorescreenButtonRotator>());
			g.SetActive(true); Frames(1);
			return new[] { r.buttonDoubler.activeSelf, r.buttonFacebookLogin.activeSelf, r.buttonFacebookFeed.activeSelf };
		}
		Assert.Equal(new[] { true, false, false }, Shown());
		Assert.Equal(new[] { false, true, false }, Shown());
		Assert.Equal(new[] { true, false, false }, Shown());
		// Once gemDoublerFlag is set, the doubler is no longer offered and only the Facebook login
		// shows.
		pririTo.Singleton<ValueManagerIO>.instance.SetValue("gemDoublerFlag", 1);
		Assert.Equal(new[] { false, true, false }, Shown());
		Assert.Equal(new[] { false, true, false }, Shown());
	}

	[Fact]
	public void EnemyHealthBarSlidesWithTheDamageAndFloatsAboveTheEnemy()
	{
		globals gl = Hub.Level("level05", 5);
		// The bar mesh spans UV x from 0 to 0.5.
		GameObject bar = Hub.Go("pBar"); bar.AddComponent<MeshFilter>().mesh.uv = new[] { new Vector2(0, 0), new Vector2(0.5f, 1) }; bar.AddComponent<progressBar>();
		EngineHost.RegisterResource("pBar", bar);
		enemyBase e = EnemyTests.Enemy<boxerAttack>("boxer", new Vector3(2, 0, 5));
		e.pBarType = bar;
		Frames(3);
		progressBar pb = e.GetComponentInChildren<progressBar>();
		e.setHitsUntilDeath(0.5f);
		Vector2[] uv = pb.GetComponent<MeshFilter>().mesh.uv;
		// Half the hits shift both UV x values by 1/6, which keeps the 0.5 width.
		Assert.Equal(1f / 6f, uv[0].x, 4);
		Assert.Equal(0.5f + 1f / 6f, uv[1].x, 4);
		e.transform.position = new Vector3(4, 0, 5); Frames(1);
		// The bar follows the enemy one unit above it.
		Assert.Equal(new Vector3(4, 1, 5), pb.transform.position);
	}
}
