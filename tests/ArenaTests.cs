/*
 * Tests of the survival arena at level 40. Arena registers two NGUI dialog prefabs, builds the
 * level through Lvl with a survivalFight holding 17 enemy templates and 8 spawn points, then
 * unpauses with player control off. Foes counts spawned enemies, and the tests run frames to check
 * the round reached, the round saved in "sval" and the level loaded at the end.
 */
using UnityEngine;
using Xunit;

// Survival arena.
public class ArenaTests : EngineTest
{
	/// <summary>
	/// Only clones count: the templates are named "foe0" to "foe16", and Unity's Instantiate
	/// appends "(Clone)" to the names of copies.
	/// </summary>
	static GameObject[] Foes() { return System.Array.FindAll((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), g => g.name.StartsWith("foe") && g.name.EndsWith("(Clone)")); }

	// The dialog boxes the arena shows: NGUI prefabs with a headline label.
	static void Boxes()
	{
		new GameObject("dBox").AddComponent<dBoxCreate>();
		foreach (string n in new[] { "arenaBox", "arenaBox2" })
		{
			GameObject b = new GameObject(n);
			b.AddComponent<UIRoot>();
			Transform t = b.transform;
			// t moves down each time, so Camera, Anchor and Panel form a chain and the labels and
			// bg sit under Panel.
			foreach (string c in new[] { "Camera", "Anchor", "Panel" }) { Transform k = new GameObject(c).transform; k.parent = t; t = k; }
			foreach (string c in new[] { "Label_headline", "Label_txt" }) new GameObject(c).AddComponent<UILabel>().transform.parent = t;
			new GameObject("bg").transform.parent = t;
			EngineHost.RegisterResource("GUI/" + n, b);
		}
	}

	static survivalFight Arena()
	{
		Boxes();
		survivalFight sf = null;
		globals g = Lvl.Make(40, gl =>
		{
			gl.arenaFight = true;
			GameObject a = new GameObject("SURVIVAL FIGHT");
			// The object stays inactive while its fields are filled, so survivalFight's Awake sees
			// them once it is activated.
			a.SetActive(false);
			sf = Lvl.Fill(a.AddComponent<survivalFight>());
			sf.hTrans = a.AddComponent<hudTransform>();
			sf.bombObject.SetActive(false);
			sf.objectsToReset = new GameObject[0];
			sf.enemies = new GameObject[17];
			for (int i = 0; i < 17; i++) sf.enemies[i] = new GameObject("foe" + i);
			sf.spawnPoints = new Transform[8];
			for (int i = 0; i < 8; i++) sf.spawnPoints[i] = new GameObject("spawn" + i).transform;
			a.SetActive(true);
		});
		Frames(1);
		g.playerCtrl.enabled = false;
		g.pauseOff();
		return sf;
	}

	[Fact]
	public void ARoundClearedStartsTheNextAndSavesIt()
	{
		survivalFight sf = Arena();
		Frames(30 * 6);
		Assert.Equal(0, sf.getRound());
		// Five foes are out during round 0; destroying them all lets round 1 start.
		Assert.Equal(5, Foes().Length);
		foreach (GameObject f in Foes()) Object.Destroy(f);
		Frames(30 * 10);
		Assert.Equal(1, sf.getRound());
		// The round reached is saved as "level40R" in the "sval" table.
		Assert.Equal("1", gCodec.load("sval")["level40R"].ToString());
		Frames(30 * 5);
		Assert.Equal(5, Foes().Length);
	}

	[Fact]
	public void AfterTheLastRoundTheArenaIsSavedAndLeftForItsMenu()
	{
		// A saved round of 100 makes the arena resume there; the test expects a specialGem and,
		// after the further frames, the "arenaMenu" level with 100 still saved.
		gCodec.createNewTable();
		gCodec.addValue("level40R", 100);
		gCodec.save("sval");
		survivalFight sf = Arena();
		Frames(30 * 6);
		Assert.Equal(100, sf.getRound());
		Assert.NotNull(GameObject.Find("specialGem(Clone)"));
		Frames(30 * 58);
		Assert.NotEqual("arenaMenu", Application.loadedLevelName);
		Frames(30 * 6);
		Assert.Equal("arenaMenu", Application.loadedLevelName);
		Assert.Equal("100", gCodec.load("sval")["level40R"].ToString());
	}
}
