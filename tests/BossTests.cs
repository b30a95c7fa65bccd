/*
 * Drives the first boss fight in a built level. Fight sets up the boss, the manager, its explosion
 * points, foe prefabs, spawn and gift points and a one-step cut scene, then waits three frames and
 * lifts the pause. One test lands punches as trigger events and counts the foe clones each wave
 * spawns. The other removes the boss and follows the ending through saving and the switch to the
 * empty level.
 */
using UnityEngine;
using Xunit;

// Boss fight.
public class BossTests : EngineTest
{
	static GameObject[] Objects(string name, int n)
	{
		GameObject[] a = new GameObject[n];
		// Object i stands at x = i and z = 8, so each point and prefab has its own position.
		for (int i = 0; i < n; i++) { a[i] = new GameObject(name + i); a[i].transform.position = new Vector3(i, 0f, 8f); }
		return a;
	}
	static Transform[] Points(string name, int n) { return System.Array.ConvertAll(Objects(name, n), g => g.transform); }

	static boss1Manager Fight(out enemyBase boss)
	{
		globals gl = Lvl.Make(36);
		boss = EnemyTests.Enemy<boxerAttack>("boss", new Vector3(0f, 0f, 3f));
		boss.baseHitsUntilDeath = 10; boss.baseHitCount = 100;
		GameObject m = new GameObject("BOSS");
		// The manager's object stays inactive until every reference below is set, so its start-up
		// code finds them all.
		m.SetActive(false);
		boss1Manager bm = Lvl.Fill(m.AddComponent<boss1Manager>());
		explosionManager em = m.AddComponent<explosionManager>();
		em.explosionPoints = Points("exPoint", 2); em.explosionType = new GameObject("boom"); em.explosionDelayMax = 0.5f; em.explosionScale = 2f;
		GameObject.FindWithTag("MainCamera").AddComponent<enemyClipping>();
		bm.bossEnemy = boss; bm.enemies = Objects("foe", 10); bm.spawnPoints = Points("spawn", 8); bm.giftPoints = Points("giftPoint", 2);
		bm.cutSceneObject.AddComponent<animInfo>().cutScene = new[] { new cutSceneClass { lookTarget = new GameObject("look").transform, deactivateGameObjects = new GameObject[0], animDuration = 60f } };
		m.SetActive(true);
		Frames(3);
		gl.pauseOff();
		return bm;
	}

	[Fact]
	public void TheWavesFollowTheBossHealth()
	{
		enemyBase boss;
		boss1Manager bm = Fight(out boss);
		GameObject fist = new GameObject("punchAttack") { tag = "attack" };
		fist.AddComponent<SphereCollider>();
		// Three punches do not start a wave yet: no foe clone exists after them.
		for (int i = 0; i < 3; i++) { EngineHost.SendTrigger(boss.gameObject, fist); Frames(3); }
		Assert.Empty(System.Array.FindAll((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), g => g.name.EndsWith("(Clone)") && g.name.StartsWith("foe")));
		EngineHost.SendTrigger(boss.gameObject, fist);
		Frames(60);
		// After the fourth punch and 60 frames, the boss's hit status is 0.7 and it stands on the
		// manager's boss position; 40 frames later there are seven foe clones.
		Assert.Equal(0.7f, boss.getHitStatus(), 3);
		Assert.Equal(bm.bossTrans.position, boss.transform.position);
		Frames(40);
		GameObject[] wave = System.Array.FindAll((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), g => g.name.EndsWith("(Clone)") && g.name.StartsWith("foe"));
		Assert.Equal(7, wave.Length);
		// Once that wave is cleared, three more punches bring the next wave, which the last
		// assertion counts as six clones.
		foreach (GameObject e in wave) Object.Destroy(e);
		Frames(40);
		for (int i = 0; i < 3; i++) { EngineHost.SendTrigger(boss.gameObject, fist); Frames(3); }
		Frames(100);
		Assert.Equal(6, System.Array.FindAll((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), g => g.name.EndsWith("(Clone)") && g.name.StartsWith("foe")).Length);
	}

	[Fact]
	public void TheBossDefeatedTheGameIsSavedAndEndsInTheEmptyLevel()
	{
		PlayerPrefs.SetInt("cl", 1);
		enemyBase boss;
		boss1Manager bm = Fight(out boss);
		Object.Destroy(boss.gameObject);
		// After 23 times 30 frames the ending is shown and both save keys are written, but the
		// empty level loads only within the next 90 frames.
		Frames(30 * 23);
		Assert.False(bm.crystal.activeSelf);
		Assert.True(bm.realWorld.activeSelf);
		Assert.False(bm.fakeWorld.activeSelf);
		Assert.NotEqual("emptyLevel", Application.loadedLevelName);
		Assert.Equal("To be continued!", bm.tbcText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("gC"));
		Assert.Equal("mainMenu", PlayerPrefs.GetString("loadLevel"));
		Frames(30 * 3);
		Assert.Equal("emptyLevel", Application.loadedLevelName);
	}
}
