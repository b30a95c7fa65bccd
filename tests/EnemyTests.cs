/*
 * Builds level scenes for gameplay tests and runs enemies in them. Lvl.Make assembles what the
 * level scripts look up: level info, a player with its controller disabled, LEVEL_GLOBALS, the
 * main camera, the globals object with its named children and particle pools, and the player's
 * audio, impact and animation objects. Fill gives empty public fields fresh objects, and
 * reflection sets the player's non-public references. EnemyTests.Enemy builds an enemy with a
 * body, a rotation child, sound and animation managers and an attack of type T. Each test then
 * sends triggers, calls attacks or moves the player, and steps frames.
 */
using UnityEngine;
using Xunit;

// A level as the scenes lay it out: player, LEVEL_GLOBALS, camera and the globals with their children.
public static class Lvl
{
	// A mine as the level holds it, its decal hidden until it goes off.
	public static cMine Mine()
	{
		// Tagged cMine and wired while inactive, so the mine's start-up finds its mesh, decal and
		// exKiller. The decal starts hidden.
		GameObject m = new GameObject("mine") { tag = "cMine" };
		m.SetActive(false);
		m.AddComponent<SphereCollider>();
		m.AddComponent<AudioSource>();
		cMine c = m.AddComponent<cMine>();
		c.mineMesh = new GameObject("mesh"); c.decalMesh = new GameObject("decal"); c.exKiller = new GameObject("exKiller");
		c.decalMesh.SetActive(false);
		m.SetActive(true);
		return c;
	}

	/// <summary>
	/// The level number names the loaded level "level" + level. The scene callback gets the globals
	/// while they are still inactive, so fields it sets are in place when their start-up runs.
	/// </summary>
	public static globals Make(int level = 5, System.Action<globals> scene = null)
	{
		pririTo.Singleton<AchievementManager>.instance.enabled = true;
		// The achievement manager is enabled and given a step before any level object exists.
		EngineHost.Step();
		EngineHost.RegisterResource("GUI/jumpBoxButtons", new GameObject("jumpBoxButtons"));
		GameObject i = new GameObject("LevelInfo"); i.AddComponent<LevelInfo>().loadedLevelName = "level" + level; i.GetComponent<LevelInfo>().loadedLevel = level;
		GameObject p = new GameObject("Player") { tag = "Player", layer = 20 };
		p.SetActive(false);
		playerController pc = p.AddComponent<playerController>();
		// chController is set before Fill, so Fill leaves it alone and fills only the player's
		// other empty fields.
		pc.enabled = false; pc.chController = p.AddComponent<CharacterController>(); Fill(pc);
		p.SetActive(true);
		GameObject l = new GameObject("LEVEL_GLOBALS");
		// levelGlobals is added to an inactive object and disabled before activation, so its
		// Update never runs on its own in these tests.
		l.SetActive(false); l.AddComponent<levelGlobals>().enabled = false; l.SetActive(true);
		GameObject c = new GameObject("Camera"); c.tag = "MainCamera"; c.AddComponent<Camera>();
		new GameObject("hudCamera").transform.parent = c.transform;
		c.SetActive(false); c.AddComponent<cameraScript>().enabled = false; c.SetActive(true);
		GameObject g = new GameObject("globals"); g.tag = "globals"; g.SetActive(false);
		// These children are found by name below, and the globals are expected to have them when
		// they start.
		foreach (string n in new[] { "textCom", "gameHud2", "timeController", "soundController", "musicController" }) new GameObject(n).transform.parent = g.transform;
		g.transform.Find("soundController").gameObject.AddComponent<soundManager>();
		g.transform.Find("musicController").gameObject.AddComponent<musicManager>();
		Fill(g.transform.Find("textCom").gameObject.AddComponent<textCom>());
		Fill(g.transform.Find("gameHud2").gameObject.AddComponent<gameHud2>()).enabled = false;
		globals gl = Fill(g.AddComponent<globals>());
		GameObject pool = new GameObject("pool"); pool.SetActive(false);
		// One pool of two "fx" objects, shared by every particle pool field below.
		GameObjectPool gp = pool.AddComponent<GameObjectPool>(); gp.objectType = new GameObject("fx"); gp.objectCount = 2; pool.SetActive(true);
		gl.particlePool_normal = gl.particlePool_bigHit = gl.particlePool_puff = gl.particlePool_dust = gl.particlePool_explosion = gl.particlePool_impact = gl.particlePool_electroSphere = gl.particlePool_gemPickup = new[] { gp };
		if (scene != null) scene(gl);
		g.SetActive(true);
		// What the player's Start looks up: its sounds, its animations and the globals.
		GameObject pa = new GameObject("playerAudio") { tag = "playerAudio" };
		pa.AddComponent<soundManager>();
		GameObject ic = new GameObject("impact") { tag = "playerImpactCollider" };
		new GameObject("hedgyEnergyBallL").transform.parent = ic.transform;
		new GameObject("hedgyEnergyBallR").transform.parent = ic.transform;
		GameObject an = new GameObject("playerAnimations") { tag = "playerAnimations" };
		an.SetActive(false); an.AddComponent<animationManager>().animObject = an.AddComponent<Animation>(); an.SetActive(true);
		// Sets the player's references by field name, whether public or not, so the player has its
		// globals, managers, renderer and energy-ball objects without a Start lookup.
		// dirInterpolate gets an array of six vectors.
		foreach (var kv in new (string, object)[] { ("global", gl), ("sManager", pa.GetComponent<soundManager>()), ("aManager", an.GetComponent<animationManager>()), ("mainChildRenderer", pc.mainChild.renderer), ("hedgyEnergyBallL", ic.transform.GetChild(0).gameObject), ("hedgyEnergyBallR", ic.transform.GetChild(1).gameObject), ("dirInterpolate", new Vector3[6]) })
			typeof(playerController).GetField(kv.Item1, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(pc, kv.Item2);
		// The main child's renderer gets a Diffuse material, and its body gets an Animation,
		// before the gameplay mode is set.
		pc.mainChild.renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
		pc.mainChild.AddComponent<Animation>();
		pc.setGameplayMode(1);
		return gl;
	}
	// The inspector's prefabs and labels: an empty object, or one carrying the field's component.
	public static T Fill<T>(T c) where T : Component
	{
		// Visits every public field. A field holding a live Unity object or a non-empty array is
		// kept, and the Unity bool check treats destroyed objects as empty.
		foreach (var f in c.GetType().GetFields())
		{
			System.Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.GetValue(c) is Object o && o || f.GetValue(c) is System.Array a && a.Length > 0) continue;
			System.Array v = System.Array.CreateInstance(t, 4);
			// Four values of the element type are made. A GameObject gets a MeshFilter and
			// MeshRenderer; another non-MonoBehaviour component sits on a new object named after
			// the field; numRenderer is added and filled recursively; Texture2D is 1×1. Other
			// types give null.
			for (int i = 0; i < 4; i++) v.SetValue(t == typeof(GameObject) ? new GameObject(f.Name, typeof(MeshFilter), typeof(MeshRenderer)) : typeof(Component).IsAssignableFrom(t) ? (!typeof(MonoBehaviour).IsAssignableFrom(t) ? new GameObject(f.Name).AddComponent(t) : t == typeof(numRenderer) ? Fill(new GameObject(f.Name).AddComponent(t)) : null) : t == typeof(Texture2D) ? new Texture2D(1, 1) : null, i);
			// An array field receives all four values and a single field the first. When the first
			// is null, as for strings or most MonoBehaviours, the field is left as it was.
			if (v.GetValue(0) != null) f.SetValue(c, f.FieldType.IsArray ? v : v.GetValue(0));
		}
		return c;
	}
}

// Enemies.
public class EnemyTests : EngineTest
{
	public static enemyBase Enemy<T>(string name, Vector3 pos, System.Action<T> setup = null) where T : baseAttack
	{
		// The enemy is wired while inactive, so its start-up sees the body, the rotation child and
		// the attack class set up by the callback.
		GameObject e = new GameObject(name) { tag = "enemy", layer = 15 };
		e.transform.position = pos;
		e.SetActive(false);
		GameObject body = new GameObject("center"), rot = new GameObject("rot");
		body.transform.parent = rot.transform.parent = e.transform;
		body.AddComponent<Animation>();
		e.AddComponent<AudioSource>();
		e.AddComponent<soundManager>();
		e.AddComponent<animationManager>().animObject = body.animation;
		enemyBase eb = e.AddComponent<enemyBase>();
		// Three hits until death and a gem value of 5, which the punching test checks.
		eb.mainChild = body; eb.rotChild = rot; eb.baseHitsUntilDeath = 3; eb.baseHitCount = 3; eb.baseGemValue = 5; eb.enemyMass = 1f; eb.dieFast = true;
		eb.attackManager = e.AddComponent<T>();
		// The callback runs before activation, so attack settings are in place when the attack's
		// start-up runs.
		if (setup != null) setup((T)eb.attackManager);
		e.SetActive(true);
		return eb;
	}

	static GameObject Hit(string name)
	{
		// A trigger collider tagged "attack", used as the player's hit.
		GameObject h = new GameObject(name) { tag = "attack" };
		h.AddComponent<SphereCollider>();
		return h;
	}

	[Fact]
	public void PunchedToDeathAnEnemyPaysItsGemsAndCountsForTheAchievement()
	{
		globals gl = Lvl.Make(19);
		enemyBase eb = Enemy<boxerAttack>("boxer", new Vector3(0f, 0f, 3f));
		// The end value is set to 2, so one kill gives progress 1 without completing the
		// achievement.
		cAchievement ach = cAchievementDefinition.achievements["enemyDestroyer"];
		ach.active = true;
		pririTo.Singleton<AchievementManager>.instance.setEndValue("enemyDestroyer", 2);
		Frames(5);
		GameObject fist = Hit("punchAttack");
		EngineHost.SendTrigger(eb.gameObject, fist);
		Frames(10);
		EngineHost.SendTrigger(eb.gameObject, fist);
		Frames(10);
		// After two hits the enemy still exists and no gems are paid. The third hit destroys it,
		// adding its gem value of 5 and one to the achievement.
		Assert.True(eb);
		Assert.Equal(0, gl.levelG.enemyGemValue);
		EngineHost.SendTrigger(eb.gameObject, fist);
		Frames(15);
		Assert.False(eb);
		Assert.Equal(5, gl.levelG.enemyGemValue);
		Assert.Equal(1, ach.curValue);
	}

	[Fact]
	public void AnIdleEnemySetsOffAMine()
	{
		Lvl.Make();
		// The enemy stands far from the player, so the mine is set off by the enemy's own contact.
		enemyBase eb = Enemy<boxerAttack>("boxer", new Vector3(0f, 0f, 30f));
		cMine c = Lvl.Mine();
		GameObject m = c.gameObject;
		Frames(3);
		EngineHost.SendTrigger(eb.gameObject, m);
		Frames(1);
		Assert.True(c.exKiller.activeSelf);
	}

	public class Receiver : MonoBehaviour { public int hits; public void hitNow() { hits++; } }

	[Fact]
	public void AClipEventFiresOnceThoughTheAnimationHasVariations()
	{
		GameObject e = new GameObject("enemy");
		Receiver r = e.AddComponent<Receiver>();
		GameObject body = new GameObject("center");
		body.transform.parent = e.transform;
		body.AddComponent<eventForwarder>();
		Animation anim = body.AddComponent<Animation>();
		foreach (string n in new[] { "punchA", "punchB", "punchC" }) anim.AddClip(new AnimationClip { name = n, length = 0.5f }, n);
		e.SetActive(false);
		animationManager am = e.AddComponent<animationManager>();
		am.animObject = anim;
		// A single enter animation has three variants that share one event at 0.5 s. The event is
		// sent through the body's eventForwarder to the parent's hitNow.
		am.enterAnims = new[] { new animClass { animName = "punch", anims = new[] { "punchA", "punchB", "punchC" }, @event = new animEvent { functionName = "hitNow", time = 0.5f } } };
		e.SetActive(true);
		anim.Play("punchA");
		Frames(20);
		// 20 frames pass the 0.5 s clip end, and the test expects exactly one call.
		Assert.Equal(1, r.hits);
	}

	[Fact]
	public void AShooterFiresTheCannonThatHasAmmunitionThenReloads()
	{
		globals gl = Lvl.Make();
		GameObject bullet = new GameObject("bullet");
		enemyBase eb = Enemy<shooterAttack>("shooterA", new Vector3(0f, 0f, 2f));
		shooterAttack sa = (shooterAttack)eb.attackManager;
		cannon[] cs = new cannon[2];
		sa.attacks = new Attack[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject g = new GameObject("cannon" + i);
			cs[i] = g.AddComponent<cannon>();
			// Cannon 0 starts with no ammunition and cannon 1 with one.
			cs[i].bullet = bullet; cs[i].bulletName = "shot" + i; cs[i].attackAmunition = i;
			sa.attacks[i] = new GameObject("attack" + i).AddComponent<Attack>();
			sa.attacks[i].attackObject = g; sa.attacks[i].attackName = "shoot"; sa.attacks[i].attackDuration = 0.1f;
		}
		Frames(3);
		// Set after the start frames, since the attack distance must cover the 2 unit gap to the
		// player.
		sa.attackDistance = 10f;
		eb.sightView = -1f;
		Assert.True(sa.attack());
		Frames(2);
		Assert.NotNull(GameObject.Find("shot1"));
		Assert.Null(GameObject.Find("shot0"));
		// Only the cannon with ammunition fired, so shot1 exists, shot0 does not, and cannon 1 is
		// emptied.
		Assert.Equal(0, cs[1].attackAmunition);
		Assert.True(sa.attack());
		// With both cannons empty, the next attack still succeeds and leaves each cannon reloaded
		// to 1.
		Assert.Equal(new[] { 1, 1 }, new[] { cs[0].attackAmunition, cs[1].attackAmunition });
	}

	[Fact]
	public void AnEnemySensesThePlayerAndAttacksThroughItsAttackClass()
	{
		globals gl = Lvl.Make();
		enemyBase eb = Enemy<pusherAttack>("pusherA", new Vector3(0f, 0f, 6f), a =>
		{
			a.attackDistance = 2f; a.attackDuration = 0.2f; a.attackPause = 0.5f;
			a.attackObject = new GameObject("pushAttack") { tag = "attack" };
			a.attackObject.transform.parent = a.transform;
		});
		// Turned 180 degrees to face back along z, toward the player.
		eb.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		pusherAttack pa = (pusherAttack)eb.attackManager;
		Frames(2);
		gl.pauseOff();
		// Frozen so the enemy stays in place, and the distance stays fixed while the player is
		// moved.
		eb.freezeEnemy = true;
		Frames(20);
		Assert.False(pa.attackObject.activeSelf);
		// The player is now 6 − 4.5 = 1.5 units away, inside attackDistance 2, so the attack
		// object appears within four frames.
		gl.playerCtrl.transform.position = new Vector3(0f, 0f, 4.5f);
		Frames(4);
		Assert.True(pa.attackObject.activeSelf);
		Frames(10);
		// Ten frames (about 0.33 s) pass the 0.2 s attack duration, so the attack object is hidden
		// again.
		Assert.False(pa.attackObject.activeSelf);
	}
}
