/*
 * Runs tutorial scenes and cutscenes through Hub.Level, whose setup callback adds managers to a
 * deactivated object and turns it back on only after their fields are set. Unity runs Awake on
 * components added to an inactive object only when that object is activated, so the managers start
 * with these fields already set. The tests then advance frames, press "ok" on spawned boxes, send
 * messages to the managers and check globals flags. They also check which box prefabs are spawned,
 * which scene is loaded and what values were saved. Flow control comes only from these messages
 * and from frame counts, so changes to timing in the managers will show up here as failures.
 */
using UnityEngine;
using Xunit;

// Tutorials and cutscenes.
public class TutorialTests : EngineTest
{
	/// <summary>
	/// Creates count objects named n plus an index, so Objs("marker", 6) gives marker0 through
	/// marker5.
	/// </summary>
	static GameObject[] Objs(string n, int count) { var a = new GameObject[count]; for (int i = 0; i < count; i++) a[i] = Hub.Go(n + i); return a; }
	/// <summary>
	/// Instantiated prefabs carry Unity's "(Clone)" suffix. A missing box comes back null, which
	/// the assertions treat as false.
	/// </summary>
	static GameObject Box(string type) { return GameObject.Find(type + "(Clone)"); }

	// The Tutorial scene: its manager and intro on the dialog object, the tilt box prefab and the hint boxes.
	static globals Tutorial(out TutorialManager tm)
	{
		// The lambda fills in m, and the method hands it back through the out parameter once the
		// level is built.
		TutorialManager m = null;
		globals gl = Hub.Level("Tutorial", 1, (g, h) =>
		{
			g.tutorial = true;
			GameObject t = UiScene.Boxes().gameObject; t.SetActive(false);
			foreach (string b in new[] { "gasLeftBox", "gasLeftBoxBack", "thinkBox", "deviceTiltBoxNew" }) UiScene.BoxPrefab(b);
			// The component is added to the loaded prefab itself, so every tilt box spawned from
			// it carries a DeviceTiltBox.
			Hub.Fill(((GameObject)Resources.Load("GUI/deviceTiltBoxNew")).AddComponent<DeviceTiltBox>());
			m = Hub.Fill(t.AddComponent<TutorialManager>()); m.stickBox = m.stickBoxBack = m.newTiltBox = null;
			m.wayMarkers = Objs("marker", 6); m.doorColliders = Objs("door", 2); m.dummies = Objs("dummy", 2);
			// The second stage position is moved to (50, 0, 0), and the test later expects the
			// player to land exactly there.
			m.stagePos = new[] { Hub.Go("stage0").transform, Hub.Go("stage1").transform }; m.stagePos[1].position = new Vector3(50, 0, 0);
			Hub.Fill(t.AddComponent<dialogEventManager>()).tManager = m;
			h.tManager = m; t.SetActive(true);
		});
		tm = m;
		return gl;
	}

	[Fact]
	public void TutorialRunsFromTheWakeUpThroughBothStagesToTheMap()
	{
		globals gl = Tutorial(out TutorialManager tm);
		Frames(30 * 28);
		// After the wake-up, the first gas box and marker 0 are shown, and only forward rolling is
		// allowed.
		Assert.True(Box("gasLeftBox") && tm.wayMarkers[0].activeSelf && !gl.gamePause && gl.forwardRollAllowed && !gl.backwardRollAllowed);
		tm.SendMessage("clearMarker"); Frames(60);
		Assert.True(Box("gasLeftBoxBack") && !Box("gasLeftBox") && tm.wayMarkers[1].activeSelf && gl.backwardRollAllowed);
		tm.SendMessage("clearMarker"); Frames(150);
		// The tilt step starts at status 1 with only left rotation allowed. A left tilt of −0.5
		// then moves it to status 2, and a right tilt of +0.5 moves it to status 3.
		Assert.True(Box("deviceTiltBoxNew") && tm.tiltStatus == 1 && gl.leftRotationAllowed && !gl.rightRotationAllowed);
		EngineHost.SetAcceleration(new Vector3(-0.5f, 0, 0)); Frames(60);
		Assert.True(tm.tiltStatus == 2 && gl.rightRotationAllowed && !gl.leftRotationAllowed);
		EngineHost.SetAcceleration(new Vector3(0.5f, 0, 0)); Frames(150);
		Assert.Equal(3, tm.tiltStatus);
		UiScene.Press(Box("stdBox"), "ok");
		Assert.True(!gl.gamePause && gl.gHud.hudShown && gl.leftRotationAllowed && gl.rightRotationAllowed);
		// Clearing markers 2, 3 and 4 is expected to switch off the first door collider.
		for (int i = 2; i < 5; i++) tm.SendMessage("clearMarker");
		Assert.False(tm.doorColliders[0].activeSelf);
		tm.SendMessage("nextStage"); Frames(200);
		Assert.Equal(new Vector3(50, 0, 0), gl.playerCtrl.transform.position);
		UiScene.Press(Box("stdBox"), "ok");
		tm.startStage2();
		Assert.True(!gl.gamePause && gl.boxAllowed && !gl.jumpAllowed);
		Object.Destroy(tm.dummies[0]); Object.Destroy(tm.dummies[1]); Frames(3);
		Assert.False(tm.dummyHint.activeSelf);
		tm.SendMessage("finish"); Frames(90);
		Assert.Equal("emptyLevel", Application.loadedLevelName);
		Assert.Equal("gameMap", PlayerPrefs.GetString("loadLevel"));
		// Finishing saves btC, btS and nextLevel as 1 and goes through emptyLevel toward gameMap.
		Assert.Equal(new object[] { 1, 1, 1 }, new[] { gCodec.load("sval")["btC"], gCodec.load("sval")["btS"], gCodec.load("sval")["nextLevel"] });
	}

	[Fact]
	public void UppercutTutorialStepsOnTheBoxAnswersRetriesAndReturnsToTheBackLevel()
	{
		TutorialManagerUppercut m = null;
		// The preset backLevel and nextTutor=1003 let the test see nextTutor reset to 0 and the
		// return to level07.
		PlayerPrefs.SetString("backLevel", "level07");
		PlayerPrefs.SetString("sval", "nextTutor=1003\n");
		globals gl = Hub.Level("Tutorial_Uppercut", 40, (g, h) =>
		{
			g.tutorial = true;
			GameObject t = UiScene.Boxes().gameObject; t.SetActive(false);
			UiScene.BoxPrefab("slideUppercutArea");
			m = Hub.Fill(t.AddComponent<TutorialManagerUppercut>()); m.stepObjects = new[] { Hub.Go("spanko") }; m.currentStepObject = null;
			h.tManagerUppercut = m; t.SetActive(true);
		});
		Frames(60);
		Assert.False(gl.comboActionAllowed || gl.boxAllowed);
		UiScene.Press(Box("stdBox"), "ok"); Frames(20);
		Assert.True(Box("slideUppercutArea") && gl.comboActionAllowed && gl.boxAllowed && !gl.gamePause);
		GameObject first = m.currentStepObject;
		// The first step object is spawned under stepObjectTransform.
		Assert.Equal(m.stepObjectTransform, first.transform.parent);
		// tryAgain pauses and shows a box. Sixty frames later the old step object has been
		// destroyed, a new one exists and the game runs again.
		m.SendMessage("tryAgain"); Frames(10);
		Assert.True(gl.gamePause && Box("stdBox"));
		Frames(60);
		Assert.True(first == null && m.currentStepObject && !gl.gamePause);
		m.SendMessage("nextStep", 1); Frames(40);
		Assert.Equal(0, gCodec.load("sval")["nextTutor"]);
		Frames(30);
		Assert.Equal("level07", Application.loadedLevelName);
	}

	[Fact]
	public void GrabTutorialMovesOnOnlyOnceThePlayerHoldsTheSpankoAndFallsBackToTipps()
	{
		TutorialManagerGrab m = null;
		globals gl = Hub.Level("Tutorial_Grab", 42, (g, h) =>
		{
			g.tutorial = true;
			GameObject t = UiScene.Boxes().gameObject; t.SetActive(false);
			foreach (string b in new[] { "grabDownArea_trans", "aimTouchArea_tilt", "shootTouchArea" }) UiScene.BoxPrefab(b);
			m = Hub.Fill(t.AddComponent<TutorialManagerGrab>()); GameObject s = Hub.Go("step"); Hub.Go("grabSpanko", s.transform); m.stepObjects = new[] { s }; m.currentStepObject = null;
			h.tManagerGrab = m; t.SetActive(true);
		});
		Frames(60);
		UiScene.Press(Box("stdBox"), "ok"); Frames(60);
		Assert.True(Box("grabDownArea_trans") && gl.grabAllowed && !Box("shootTouchArea"));
		// Moving grabSpanko under the player stands for the player holding it, and only then does
		// the shoot area replace the grab area.
		m.currentStepObject.transform.Find("grabSpanko").parent = gl.playerCtrl.transform; Frames(100);
		Assert.True(Box("shootTouchArea") && !Box("grabDownArea_trans") && !gl.grabAllowed && !gl.gamePause);
		m.SendMessage("nextStep", 1); Frames(80);
		Assert.Equal("tipps", Application.loadedLevelName);
	}

	[Fact]
	public void TextTriggersShowTheirTextsInTurnAndFreeTextComAfterwards()
	{
		globals gl = Hub.Level("Tutorial", 1, (g, h) =>
		{
			// Each line holds '|'-separated entries. The second line has two texts, which are
			// expected to show one after the other.
			GameObject.Find("LEVEL_GLOBALS").GetComponent<levelGlobals>().levelText = new TextAsset("Slow down!|2\nWell done!|1|Great|1\n");
			g.transform.Find("textCom").GetComponent<textCom>().commonText = new TextAsset("Five apples buy a life|2\r\n");
		});
		textCom tc = gl.tCom;
		Hub.Go("tutorialTrigger").AddComponent<tutorialTrigger>();
		Frames(2);
		CharacterController cc = gl.playerCtrl.chController;
		// A short burst at speed 8 sets off the tutorialTrigger, which shows the first level text.
		cc.velocity = new Vector3(8, 0, 0); Frames(2); cc.velocity = Vector3.zero;
		Assert.True(tc.bgText.text == "Slow down!" && tc.bgText.enabled && tc.bgRender.enabled);
		Frames(70);
		Assert.False(tc.bgText.enabled || tc.bgRender.enabled);
		Frames(150);
		Assert.Equal("Well done!", tc.bgText.text);
		Frames(40);
		Assert.True(tc.bgText.text == "Great" && tc.bgText.enabled);
		Frames(30);
		GameObject trig = Hub.Go("textTrigger"); trig.AddComponent<BoxCollider>();
		// "c,0" is expected to pick the first common text line. destroyTrigger and nextTrigger
		// should switch this trigger off and the next one on.
		textTriggerInfo ti = trig.AddComponent<textTriggerInfo>(); ti.textId = "c,0"; ti.destroyTrigger = true; ti.nextTrigger = Hub.Go("next"); ti.nextTrigger.SetActive(false);
		tc.startText("", trig.GetComponent<Collider>()); Frames(1);
		Assert.True(tc.bgText.text == "Five apples buy a life" && tc.bgText.enabled && !trig.activeSelf && ti.nextTrigger.activeSelf);
		Frames(70);
		// textAfterAnim "0" is expected to show level text 0 while the HUD is hidden, and to bring
		// the HUD back after the text ends.
		animInfo ai = Hub.Go("animTrigger").AddComponent<animInfo>(); ai.textAfterAnim = "0";
		tc.startAnim("", ai.gameObject); Frames(40);
		Assert.True(tc.bgText.text == "Slow down!" && tc.bgText.enabled && !gl.gHud.hudShown);
		Frames(60);
		Assert.True(!tc.bgText.enabled && gl.gHud.hudShown);
	}

	[Fact]
	public void KidnappingSavesAFirstFinishAndLeavesForTheMapOrForTheMenuWhenDoneBefore()
	{
		// Saved values carry over from the first pass to the second. Nothing else differs between
		// the passes, yet the expected destination changes from gameMap to mainMenu.
		foreach (string back in new[] { "gameMap", "mainMenu" })
		{
			KidNappingLevel kn = null;
			globals gl = Hub.Level("Tutorial", 1, (g, h) => { GameObject k = Hub.Go("kidnapping"); k.SetActive(false); k.AddComponent<AudioSource>(); kn = Hub.Fill(k.AddComponent<KidNappingLevel>()); k.SetActive(true); });
			Frames(2);
			gl.playerCtrl.transform.position = new Vector3(3, 1, 4); gl.mCamera.setTarget(gl.playerCtrl.transform);
			kn.SendMessage("doAlarm"); Frames(10);
			Assert.True(gl.inputPause && !gl.gHud.hudShown);
			// The shadow is expected 2 units below the player, who stands at (3, 1, 4).
			Assert.Equal(new Vector3(3, -1, 4), GameObject.Find("blobShadowType(Clone)").transform.position);
			Assert.True(Camera.main.fieldOfView > 60f);
			Frames(30 * 9);
			Assert.Equal("emptyLevel", Application.loadedLevelName);
			Assert.Equal(back, PlayerPrefs.GetString("loadLevel"));
			Assert.Equal(1, gCodec.load("sval")["btC"]);
			Assert.Equal(1, gCodec.load("sval")["csv"]);
		}
	}

	[Fact]
	public void IntroSlowsTimeForItsHeadlineStopsTheMusicAndSpawnsItsObjects()
	{
		introManager im = null;
		globals gl = Hub.Level("level05", 5, (g, h) =>
		{
			// The intro's clip lasts 9 s, and the music clip lasts 99 s so it is still playing
			// when stopMainMusic should stop it.
			GameObject i = Hub.Go("intro"); i.SetActive(false); i.AddComponent<AudioSource>().clip = new AudioClip { length = 9 };
			im = Hub.Fill(i.AddComponent<introManager>());
			im.hTrans = i.AddComponent<hudTransform>(); im.hDelay = 1; im.tScale = 0.25f; im.slowMotionDuration = 2; im.soundDelay = 0.5f; im.stopMainMusic = true; im.instObjectDelay = 1.5f;
			// With createOnStart off, the balloon appears only when the intro spawns it after its
			// delay, not while time is slowed.
			GameObject spawn = Hub.Go("spawner", i.transform); spawn.SetActive(false); instGameObject ig = spawn.AddComponent<instGameObject>(); ig.gameObjectClass = Hub.Go("balloon"); ig.createOnStart = false; spawn.SetActive(true);
			AudioSource music = g.transform.Find("musicController").gameObject.AddComponent<AudioSource>(); music.clip = new AudioClip { length = 99 }; music.Play();
			i.SetActive(true);
		});
		Frames(20);
		Assert.True(im.audio.isPlaying && !gl.mManager.audio.isPlaying && !im.introHeadline.enabled);
		Frames(20);
		Assert.True(im.introHeadline.enabled && Time.timeScale == 0.25f);
		Assert.Null(GameObject.Find("balloon(Clone)"));
		Frames(60);
		Assert.True(!im.introHeadline.enabled && Time.timeScale == 1f && GameObject.Find("balloon(Clone)"));
	}

	[Fact]
	public void CameraFollowsItsTargetAndEasesZoomTowardsTheFactor()
	{
		globals gl = Hub.Level("level05", 5);
		Frames(2);
		gl.mCamera.setTarget(gl.playerCtrl.transform);
		gl.playerCtrl.transform.position = new Vector3(3, 1, 4);
		// Zoom speed 30 toward a field of view of 90. After 20 frames the view is about 80, and
		// after 40 it has reached 90.
		gl.mCamera.setZoomSpeed(30); gl.mCamera.setZoomFactor(90);
		Frames(20);
		Assert.True(Mathf.Abs(Camera.main.fieldOfView - 80f) < 1.01f);
		Frames(20);
		Vector3 p = gl.mCamera.transform.position;
		// The camera keeps the target's x and sits 2.2 units behind it in z and about 2 units
		// above its height of 1.
		Assert.Equal(new Vector2(3f, 4f - 2.2f), new Vector2(p.x, p.z));
		Assert.True(Mathf.Abs(p.y - 3f) < 0.05f);
		Assert.Equal(90f, Camera.main.fieldOfView);
	}
}
