using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The level around the player as its Start finds it: globals with its children, LEVEL_GLOBALS, camera,
// the tagged audio, animation, impact and weapon objects, and the player's own children by name.
public static class PlayerScene
{
	static GameObject Go(string name, Transform parent = null, string tag = null)
	{
		GameObject g = new GameObject(name); if (tag != null) g.tag = tag; g.transform.parent = parent; return g;
	}
	static GameObject Path(Transform root, string path)
	{
		foreach (string n in path.Split('/')) { Transform c = root.Find(n); root = c != null ? c : Go(n, root).transform; }
		return root.gameObject;
	}
	static GameObject Shown(string name, Transform parent = null)
	{
		GameObject g = Go(name, parent); g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null); return g;
	}
	static object Make(Type t, string name)
	{
		if (t == typeof(GameObject)) return Shown(name);
		if (t == typeof(Texture2D)) return new Texture2D(1, 1);
		if (t == typeof(GameObjectPool)) { GameObject n = Go(name); n.SetActive(false); GameObjectPool gp = n.AddComponent<GameObjectPool>(); gp.objectType = Shown(name + "Type"); gp.objectCount = 2; n.SetActive(true); return gp; }
		if (t == typeof(numRenderer)) { GameObject n = Go(name); n.SetActive(false); Blanks(n.AddComponent<numRenderer>()); n.SetActive(true); return n.GetComponent<numRenderer>(); }
		return typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) ? Go(name).AddComponent(t) : null;
	}
	// What the inspector gives: every GameObject or component field left null gets a blank object named after it.
	public static void Blanks(Component c)
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				if (f.GetValue(c) != null && !(ft.IsArray && ((Array)f.GetValue(c)).Length == 0)) continue;
				if (!ft.IsArray) { object v = Make(ft, f.Name); if (v != null) f.SetValue(c, v); continue; }
				if (Make(ft.GetElementType(), f.Name) == null) continue;
				Array a = Array.CreateInstance(ft.GetElementType(), 5);
				for (int i = 0; i < 5; i++) a.SetValue(Make(ft.GetElementType(), f.Name + i), i);
				f.SetValue(c, a);
			}
	}
	// The saved progress ("sval") that levelGlobals reads at the level start, as key, value pairs.
	public static void Save(params object[] kv)
	{
		gCodec.createNewTable();
		for (int i = 0; i < kv.Length; i += 2) gCodec.addValue((string)kv[i], (int)kv[i + 1]);
		gCodec.save("sval");
	}
	// The level started as globals.LetsRoll starts it, with the player on the ground.
	public static playerController Rolling()
	{
		playerController pc = Make();
		pc.GetComponent<CharacterController>().isGrounded = true;
		EngineHost.Step(3, 1f / 30f);
		GameObject.FindWithTag("globals").GetComponent<globals>().LetsRoll();
		EngineHost.Step(5, 1f / 30f);
		return pc;
	}
	// One finger: down at (x, y0), then held at (x, y1) for the given frames (touches last one frame).
	public static void Slide(float x, float y0, float y1, int frames)
	{
		EngineHost.SetTouches(new Touch { fingerId = 1, position = new Vector2(x, y0), phase = TouchPhase.Began });
		EngineHost.Step(1f / 30f);
		for (int i = 0; i < frames; i++)
		{
			EngineHost.SetTouches(new Touch { fingerId = 1, position = new Vector2(x, y1), deltaPosition = new Vector2(0, i == 0 ? y1 - y0 : 0), phase = i == 0 ? TouchPhase.Moved : TouchPhase.Stationary });
			EngineHost.Step(1f / 30f);
		}
	}
	public static T F<T>(object o, string n)
	{
		return (T)o.GetType().GetField(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}
	public static ResourceManager.Resource Res(string id) { return new ResourceManager.Resource { resourceId = id }; }
	public static playerController Make()
	{
		GameObject rm = Go("ResourceManager"); rm.SetActive(false);
		rm.AddComponent<ResourceManager>().enterResources = new[] { Res("coinCount"), Res("totalGemCount") }; rm.SetActive(true);
		LevelInfo li = Go("LevelInfo").AddComponent<LevelInfo>(); li.loadedLevelName = "level05"; li.loadedLevel = 5;
		GameObject p = Go("Player", null, "Player"); p.SetActive(false);
		playerController pc = p.AddComponent<playerController>();
		Blanks(pc);
		pc.mainChild.AddComponent<Animation>();
		foreach (string n in new[] { "baseBall/modelBall/Ball", "balloonPos/rot" }) Path(pc.mainChild.transform, n);
		foreach (string n in new[] { "visualsStatic/rot/baseBall", "hedgy_anims/HedgyMesh/mainChildRenderer/j1/head" }) Path(p.transform, n);
		foreach (string n in new[] { "honeyInteractive", "iHelmet0", "iHelmet1", "iHelmet2", "iHelmet3", "balloonInstant", "hand_l_1", "hand_r_1", "balloonA" }) Shown(n, p.transform);
		Path(pc.mainChild.transform, "baseBall/modelBall").transform.Find("Ball").gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		EngineHost.RegisterResource("GUI/jumpBoxButtons", new GameObject("jumpBoxButtons"));
		for (int i = 0; i < 4; i++) EngineHost.RegisterResource("hItems/helmetDest" + i, new GameObject("helmetDest" + i));
		Go("playerAudio", p.transform, "playerAudio").AddComponent<soundManager>();
		Go("playerAnimations", p.transform, "playerAnimations").AddComponent<animationManager>();
		GameObject ic = Go("impact", p.transform, "playerImpactCollider");
		Go("hedgyEnergyBallL", ic.transform); Go("hedgyEnergyBallR", ic.transform);
		Go("weaponHolder", p.transform, "weaponHolder");
		p.SetActive(true);
		GameObject l = Go("LEVEL_GLOBALS"); l.SetActive(false); Blanks(l.AddComponent<levelGlobals>()); l.GetComponent<levelGlobals>().enabled = false; l.SetActive(true);
		GameObject c = Go("Camera", null, "MainCamera"); c.AddComponent<Camera>(); c.AddComponent<cameraScript>(); c.AddComponent<dynamicDistanceClipping>(); Go("hudCamera", c.transform);
		GameObject g = Go("globals", null, "globals"); g.SetActive(false);
		foreach (string n in new[] { "textCom", "gameHud2", "timeController", "soundController", "musicController" }) Go(n, g.transform);
		g.transform.Find("soundController").gameObject.AddComponent<soundManager>();
		g.transform.Find("musicController").gameObject.AddComponent<musicManager>();
		g.transform.Find("timeController").gameObject.AddComponent<timeController>();
		Blanks(g.transform.Find("textCom").gameObject.AddComponent<textCom>());
		Blanks(g.transform.Find("gameHud2").gameObject.AddComponent<gameHud2>());
		Blanks(g.AddComponent<globals>());
		g.SetActive(true);
		return pc;
	}
}

public class PlayerTests : EngineTest
{
	// Start fills the touch areas, physics values and the respawn point from its own set-up.
	[Fact]
	public void StartSetsTouchAreasGravityAndRespawn()
	{
		playerController pc = PlayerScene.Make();
		pc.transform.position = new Vector3(3, 1, 7);
		Frames(3);
		Assert.Equal(new Vector2(1280 / 2.5f, 720), PlayerScene.F<Vector2>(pc, "pB1"));
		Assert.Equal(new Vector2(1280, 720), PlayerScene.F<Vector2>(pc, "pJ3"));
		Assert.Equal(new Rect(0.64f * 1280 - 80, 0, 160, 160), PlayerScene.F<Rect>(pc, "powerSlamArea"));
		Assert.Equal(30f, PlayerScene.F<float>(pc, "playerGravity"));
		Assert.Equal(new Vector3(3, 1, 7), PlayerScene.F<Vector3>(pc, "respawnPos"));
		Assert.Equal(1, pc.getGameplayMode());
	}

	// The left-half slide gives gas and the tilt turns the roll.
	[Fact]
	public void SlideAndTiltSteerTheRoll()
	{
		playerController pc = PlayerScene.Rolling();
		Vector3 start = pc.transform.position;
		EngineHost.SetAcceleration(new Vector3(0.4f, 0, 0));
		PlayerScene.Slide(100, 300, 500, 30);
		Assert.True(pc.transform.eulerAngles.y > 10);
		Assert.True((pc.transform.position - start).magnitude > 1);
	}

	// With honey on, a sticky surface holds the player (mode 9) until a right-half tap launches it off.
	[Fact]
	public void HoneyStickyHoldsUntilTap()
	{
		playerController pc = PlayerScene.Rolling();
		pc.triggeredAction("doHoney", 0);
		GameObject wall = new GameObject("wall"), rot = new GameObject("rot"), st = new GameObject("sticky");
		rot.transform.parent = wall.transform; st.transform.parent = rot.transform; st.tag = "stickyTransformer"; st.AddComponent<BoxCollider>();
		EngineHost.SendTrigger(pc.gameObject, st);
		Frames(10);
		Assert.Equal(9, pc.getGameplayMode());
		Assert.Equal(rot.transform, pc.transform.parent);
		Tap(1200, 700);
		Assert.Equal(1, pc.getGameplayMode());
		Assert.Null(pc.transform.parent);
	}

	float Rise(playerController pc, int frames)
	{
		float y = pc.transform.position.y;
		Frames(frames);
		return pc.transform.position.y - y;
	}
	void Tap(float x, float y)
	{
		EngineHost.SetTouches(new Touch { fingerId = 2, position = new Vector2(x, y), phase = TouchPhase.Began });
		Frames(1);
	}

	// A tap in the jump area jumps from the ground; in the air it opens the balloon once per jump; a trampoline lifts.
	[Fact]
	public void JumpBalloonAndTrampolineLift()
	{
		playerController pc = PlayerScene.Rolling();
		Tap(1200, 700);
		pc.chController.isGrounded = false;
		Assert.True(Rise(pc, 3) > 0.3f);
		GameObject balloon = pc.transform.Find("balloonInstant").gameObject;
		Tap(1200, 700);
		Assert.True(balloon.activeSelf);
		Frames(20);
		Assert.False(balloon.activeSelf);
		Tap(1200, 700);
		Assert.False(balloon.activeSelf);
		Frames(30);
		GameObject t = new GameObject("tramp"); t.tag = "trampolin"; t.AddComponent<BoxCollider>();
		EngineHost.SendTrigger(pc.gameObject, t);
		Assert.True(Rise(pc, 3) > 0.5f);
	}

	// A tap in the box area punches: the punch zone is live for a moment, then off.
	[Fact]
	public void BoxTapPunches()
	{
		playerController pc = PlayerScene.Rolling();
		Tap(1200, 40);
		Assert.True(pc.punchAttack.activeSelf);
		Frames(5);
		Assert.False(pc.punchAttack.activeSelf);
	}

	// The booster buttons fire on the frame they are tapped: potion, the balloon rocket that flies and bursts on a hit,
	// and the slam that blasts rigidbodies on landing.
	[Fact]
	public void BoosterButtonsFireOnTheirTap()
	{
		playerController pc = PlayerScene.Rolling();
		globals g = GameObject.FindWithTag("globals").GetComponent<globals>();
		g.activateCrazyPotionBooster(); g.activateBalloonBooster(); g.activatePowerSlampBooster();
		Tap(640, 80);
		Assert.True(g.crazyModus);
		Frames(10);
		GameObject rocket = new GameObject("rocket"), area = new GameObject("area"); area.transform.parent = rocket.transform;
		balloonRocket br = rocket.AddComponent<balloonRocket>(); br.areaAttack = area; br.bParticle = new GameObject("burst");
		EngineHost.RegisterResource("rocket", rocket); pc.balloonRockets[0] = rocket;
		Tap(460, 80);
		Frames(10);
		GameObject bR = GameObject.Find("bR0");
		Assert.True(bR.transform.position.z > 0.5f);
		EngineHost.SendTrigger(bR, Hazard("enemy", "enemy"));
		Assert.NotNull(GameObject.Find("area"));
		GameObject box = new GameObject("box"); box.AddComponent<BoxCollider>(); Rigidbody rb = box.AddComponent<Rigidbody>();
		box.transform.position = pc.transform.position + new Vector3(0, 0, 2);
		Tap(819, 80);
		pc.chController.isGrounded = false;
		Frames(10);
		Assert.Equal(15, pc.getGameplayMode());
		pc.chController.isGrounded = true;
		Frames(2);
		Assert.True(pc.powerSlam.activeSelf);
		Assert.True(rb.velocity.z > 0);
	}

	// On an iPhone a finger resting on a HUD button is one press; the button answers again once every finger has lifted.
	[Fact]
	public void ARestingFingerPressesAHudButtonOnce()
	{
		PlayerScene.Rolling();
		gameHud2 h = GameObject.FindWithTag("globals").GetComponent<globals>().gHud;
		EngineHost.Platform = RuntimePlatform.IPhonePlayer;
		h.showStrike();
		Rect r = h.guiStrike.pixelInset;
		Touch finger = new Touch { fingerId = 1, position = new Vector2(r.x + r.width / 2, r.y + r.height / 2) };
		EngineHost.SetTouches(finger);
		Assert.True(h.getStrike(true));
		Assert.False(h.getStrike(true));
		EngineHost.SetTouches();
		Assert.False(h.getStrike(true));
		EngineHost.SetTouches(finger);
		Assert.True(h.getStrike(true));
	}

	static GameObject Body(string name, int layer, Vector3 pos)
	{
		GameObject b = new GameObject(name); b.layer = layer; b.AddComponent<SphereCollider>().radius = 0.1f; b.transform.position = pos; return b;
	}

	// With all moves learnt: an almost-dead enemy ahead takes the uppercut, an enemy beside an obstacle the sweep;
	// a downward swipe grabs a crate and the next tap throws it.
	[Fact]
	public void UppercutSweepGrabAndThrow()
	{
		PlayerScene.Save("movesSt", 3);
		playerController pc = PlayerScene.Rolling();
		GameObject weak = Body("weak", 9, new Vector3(0, 0, 0.3f));
		Tap(1200, 40);
		Assert.True(pc.upperCutAttack.activeSelf);
		UnityEngine.Object.Destroy(weak);
		Frames(30);
		Body("enemy", 15, new Vector3(0.5f, 0, 0)); Body("wall", 12, new Vector3(-0.5f, 0, 1.25f));
		Tap(1200, 40);
		Assert.True(pc.sweepAttackL.activeSelf || pc.sweepAttackR.activeSelf);
		Assert.Equal("sweepAttack", pc.sweepAttackL.name);
		Frames(30);
		foreach (string n in new[] { "enemy", "wall" }) UnityEngine.Object.Destroy(GameObject.Find(n));
		GameObject crate = new GameObject("crate"); crate.SetActive(false);
		Rigidbody rb = crate.AddComponent<Rigidbody>(); crate.AddComponent<rbInteraction>().forceStrength = 5; crate.SetActive(true);
		Body("crateColl", 26, new Vector3(0, 0, 0.6f)).transform.parent = crate.transform;
		Frames(2);
		EngineHost.SetTouches(new Touch { fingerId = 1, position = new Vector2(100, 200), deltaPosition = new Vector2(0, -60), phase = TouchPhase.Moved });
		Frames(10);
		Assert.Equal(pc.transform, crate.transform.parent);
		Assert.Equal(13, pc.getGameplayMode());
		Tap(1200, 700);
		Frames(1);
		Assert.Null(crate.transform.parent);
		Assert.True(rb.velocity.z > 1);
	}

	static GameObject Hazard(string tag, string name)
	{
		GameObject k = new GameObject(name); k.tag = tag; k.AddComponent<BoxCollider>().isTrigger = true; return k;
	}

	// The save point the player rolls through becomes the respawn point; a hole kills, costs a heart and respawns there.
	[Fact]
	public void HoleKillRespawnsAtTheSavePoint()
	{
		PlayerScene.Save("heartSt", 0);
		playerController pc = PlayerScene.Rolling();
		globals g = GameObject.FindWithTag("globals").GetComponent<globals>();
		int health = g.levelG.health;
		UiScene.BoxPrefab("checkPointBox"); new GameObject("dBoxCreate").AddComponent<dBoxCreate>();
		GameObject sp = new GameObject("savePoint"); sp.SetActive(false);
		sp.transform.position = new Vector3(0, 0, 20);
		sp.AddComponent<AudioSource>(); PlayerScene.Blanks(sp.AddComponent<savePoint>());
		objectEnteredTrigger t = sp.AddComponent<objectEnteredTrigger>();
		t.callFunction = "playerEntered"; t.sendNothing = false; t.sendMessage = true;
		sp.SetActive(true);
		Frames(1);
		EngineHost.SendTrigger(sp, pc.gameObject);
		pc.transform.position = new Vector3(5, -3, 40);
		EngineHost.SendTrigger(pc.gameObject, Hazard("killer", "holeKiller"));
		Frames(1);
		Assert.Equal(health - 1, g.levelG.health);
		Assert.True(pc.isPlayerDead());
		Frames(90);
		Assert.Equal(new Vector3(0, 0, 20), pc.transform.position);
		Assert.False(pc.isPlayerDead());
		Assert.False(g.gamePause);
	}

	// A trigger that pauses input and destroys itself on entry still gives the input back.
	[Fact]
	public void ASelfDestroyingTriggerGivesTheInputBack()
	{
		playerController pc = PlayerScene.Rolling();
		globals g = GameObject.FindWithTag("globals").GetComponent<globals>();
		GameObject tr = new GameObject("pauseTrigger"); tr.SetActive(false);
		objectEnteredTrigger t = tr.AddComponent<objectEnteredTrigger>();
		t.inputPause = 0.5f; t.destroyOnEnter = true;
		tr.SetActive(true);
		Frames(1);
		EngineHost.SendTrigger(tr, pc.gameObject);
		Assert.True(g.inputPause);
		EngineHost.Step(30, 1f / 30f);
		Assert.False(g.inputPause);
	}

	// Attackers by name: a box hit costs a heart and starts a grace period; a helmet takes the hit instead; the last heart ends the run.
	[Fact]
	public void HitsGraceHelmetAndLastHeart()
	{
		PlayerScene.Save("heartSt", 0);
		playerController pc = PlayerScene.Rolling();
		levelGlobals lg = GameObject.Find("LEVEL_GLOBALS").GetComponent<levelGlobals>();
		int h = lg.health;
		GameObject box = Hazard("attack", "boxAttack");
		EngineHost.SendTrigger(pc.gameObject, box);
		Frames(1);
		EngineHost.SendTrigger(pc.gameObject, box);
		Frames(80);
		Assert.Equal(h - 1, lg.health);
		pc.triggeredAction("addHelmet", 0);
		Frames(50);
		EngineHost.SendTrigger(pc.gameObject, box);
		Frames(30);
		Assert.Equal(h - 1, lg.health);
		Assert.Equal(0, pc.getHelmetStatus());
		lg.health = 1;
		pc.transform.position = new Vector3(0, -9, 9);
		EngineHost.SendTrigger(pc.gameObject, Hazard("killer", "holeKiller"));
		Frames(120);
		Assert.Equal(0, lg.health);
		Assert.True(pc.isPlayerDead());
		Assert.Equal(new Vector3(0, -9, 9), pc.transform.position);
	}

	// A crazy round cut short by death leaves the next potion its full 15 s.
	[Fact]
	public void CrazyRoundAfterDeathLastsFull()
	{
		PlayerScene.Save("heartSt", 0);
		playerController pc = PlayerScene.Rolling();
		globals g = GameObject.FindWithTag("globals").GetComponent<globals>();
		g.activateCrazyPotionBooster();
		Tap(640, 80);
		Frames(150);
		EngineHost.SendTrigger(pc.gameObject, Hazard("killer", "holeKiller"));
		Frames(120);
		Assert.False(g.crazyModus);
		EngineHost.Step(600, 0.1f);
		Tap(640, 80);
		Assert.True(g.crazyModus);
		Frames(360);
		Assert.True(g.crazyModus);
	}
}
