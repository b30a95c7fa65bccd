/*
 * Tests of the achievement flow, run on the engine host: each test builds managers with Make,
 * advances frames with Frames, then drives AchievementManager and checks coins, saved prefs, the
 * "sval" table and game-service posts. Scene supplies a coin resource, three coin awards of 50,
 * 100 and 200, a list view hint prefab and a GameServiceManager whose mapper turns four
 * achievement ids into "gp_" keys. The log callback registered in Scene fills posts, so every
 * check on posts depends on Scene having run first.
 */
using System.Collections.Generic;
using pririTo;
using UnityEngine;
using Xunit;

// Achievements.
public class AchievementTests : EngineTest
{
	/// <summary>
	/// Holds only log messages that begin with "PlayGameServices achievement"; tests compare it
	/// with exact lists, so any extra post fails them.
	/// </summary>
	readonly List<string> posts = new List<string>();

	// The managers and prefabs the achievement flow reaches, as the game's scenes hold them.
	void Scene()
	{
		Make<ResourceManager>(r => r.enterResources = new[] { new ResourceManager.Resource { resourceId = "coinCount" } });
		Make<AwardManager>(a => a.awardEntry = new[] {
			new AwardManager.Award { awardName = "smallCoinAward", awardKey = "coinCount", awardValue = 50 },
			new AwardManager.Award { awardName = "medCoinAward", awardKey = "coinCount", awardValue = 100 },
			new AwardManager.Award { awardName = "bigCoinAward", awardKey = "coinCount", awardValue = 200 } });
		// Registered under the resource path "GUI/listViewHint", so code that loads that path
		// receives this object, with a ListView whose guiWidget is already set.
		var hint = new GameObject("listViewHint"); hint.AddComponent<ListView>().guiWidget = new GameObject("w");
		EngineHost.RegisterResource("GUI/listViewHint", hint);
		// The object stays inactive while its mapper is filled, and GameServiceManager is added
		// before reactivation, so in Unity terms that component's Awake runs only once both name
		// lists are in place.
		var gsm = new GameObject("GameServiceManager"); gsm.SetActive(false);
		var map = gsm.AddComponent<NameValueMapper>();
		// Only list 0, "androidAchKeys", receives pairs; "androidScoreKeys" stays empty. For
		// example "hedgyTouch" maps to "gp_hedgyTouch", the exact key the posts assertions expect.
		map.nameValueLists = new[] { new NameValueMapper.NameValueList { identifier = "androidAchKeys" }, new NameValueMapper.NameValueList { identifier = "androidScoreKeys" } };
		foreach (string id in new[] { "hedgyTouch", "spankoTrimmKiller", "spankoFight", "finAllLevels" })
			map.nameValueLists[0].nameValueCollection.Add(new NameValueMapper.NameValuePair { name = id, values = "gp_" + id });
		gsm.AddComponent<GameServiceManager>(); gsm.SetActive(true);
		Application.RegisterLogCallback((m, st, t) => { if (m.StartsWith("PlayGameServices achievement")) posts.Add(m); });
	}

	/// <summary>
	/// Keeps the order of getActiveAchievements, since tests compare whole sequences of
	/// identifiers.
	/// </summary>
	static List<string> Active() { return AchievementManager.instance.getActiveAchievements().ConvertAll(a => a.identifier); }

	[Fact]
	public void TouchingHedgyCompletesPaysSavesAndPosts()
	{
		Scene();
		Make<AchievementManager>(a => { a.ignoreLevels = new string[0]; a.maxActivceAchievements = 10; });
		var menu = new GameObject("gameStart"); menu.SetActive(false);
		gameStart start = menu.AddComponent<gameStart>();
		// Two frames let the newly made components start before hedgyTouched is called.
		Frames(2);

		start.hedgyTouched();
		// 50 is smallCoinAward's awardValue, the only award that lands on exactly that total.
		Assert.Equal(50, ResourceManager.instance.getResourceValue("coinCount"));
		Assert.Contains("hedgyTouch=1", PlayerPrefs.GetString("achval"));
		Assert.Equal(11, gCodec.load("sval")["achMult"]);
		Assert.Equal(new[] { "PlayGameServices achievement: gp_hedgyTouch" }, posts);
		Assert.DoesNotContain("hedgyTouch", Active());
	}

	[Fact]
	public void ProgressCountedBeforeTheManagersStartIsKept()
	{
		Scene();
		// Execute runs before any frame, so the count is made before the managers have started.
		Make<AchievementExecution>(e => { e.operation = AchievementExecution.Operation.AddCount; e.achievementId = "spankoFight"; }).Execute();
		Frames(2);
		Assert.Equal(1, AchievementManager.instance.getAchievement("spankoFight").curValue);
	}

	[Fact]
	public void SavedAndCompletedByIdAchievementsMakeRoomForTheNext()
	{
		// The saved line gives spankoTrimmKiller a value before Scene runs; the expected active
		// list below leaves it out.
		PlayerPrefs.SetString("achval", "spankoTrimmKiller=5\n");
		Scene();
		Make<AchievementManager>(a => a.ignoreLevels = new string[0]);
		Frames(2);
		Assert.Equal(new[] { "trapCollector", "spankoFight", "mushRoomCollector" }, Active());

		// buyItems is not in the active list, and the test expects completing it by id to leave it
		// incomplete.
		AchievementManager.instance.completeAchievement("buyItems");
		Assert.False(AchievementManager.instance.getAchievement("buyItems").completed);
		AchievementManager.instance.completeAchievement("spankoFight");
		// spankoFight drops out, the other two keep their order and crateDestroyer fills the third
		// place at the end.
		Assert.Equal(new[] { "trapCollector", "mushRoomCollector", "crateDestroyer" }, Active());
		// A completion by id is posted to the game service, though nothing counted in this level.
		Assert.Contains("PlayGameServices achievement: gp_spankoFight", posts);
		// A false result together with curValue 1 shows that addCount's result is not whether it
		// counted; in the last test true comes with the first completion.
		Assert.False(AchievementManager.instance.addCount("crateDestroyer"));
		Assert.Equal(1, AchievementManager.instance.getAchievement("crateDestroyer").curValue);
	}

	[Fact]
	public void CountsOnlyInItsLevelOutsideIgnoredLevelsWhileActive()
	{
		Scene();
		// Level 5 named "level5": the test expects trapCollector and mushRoomCollector not to
		// count here, and an unknown id to return false.
		Make<LevelInfo>(l => { l.loadedLevel = 5; l.loadedLevelName = "level5"; });
		AchievementManager ach = Make<AchievementManager>(a => a.ignoreLevels = new[] { "bonus" });
		Frames(2);
		Assert.False(ach.addCount("trapCollector"));
		Assert.False(ach.addCount("mushRoomCollector"));
		Assert.False(ach.addCount("noSuchAchievement"));
		Assert.Equal(0, ach.getAchievement("trapCollector").curValue + ach.getAchievement("mushRoomCollector").curValue);
		// The count made while deactivated is dropped; only the one after reactivation counts,
		// giving 1.
		ach.deactivateAchievementManager();
		ach.addCount("spankoFight");
		ach.activateAchievementManager();
		ach.addCount("spankoFight");
		Assert.Equal(1, ach.getAchievement("spankoFight").curValue);
		((LevelInfo)Object.FindObjectOfType(typeof(LevelInfo))).loadedLevelName = "bonus";
		// The level is now named "bonus", which is in ignoreLevels, so this count is dropped and
		// the value stays 1.
		ach.addCount("spankoFight");
		Assert.Equal(1, ach.getAchievement("spankoFight").curValue);
	}

	// The last boss counts finAllLevels on every win; only the first completion pays.
	[Fact]
	public void ACompletedAchievementPaysOnlyOnce()
	{
		Scene();
		AchievementManager ach = Make<AchievementManager>(a => a.ignoreLevels = new string[0]);
		Frames(2);
		Assert.True(ach.addCount("finAllLevels"));
		Assert.False(ach.addCount("finAllLevels"));
		ach.completeAchievement("finAllLevels");
		// 200 is bigCoinAward's value once; the second addCount and the explicit completion add
		// nothing, so the total is not 400 or 600.
		Assert.Equal(200, ResourceManager.instance.getResourceValue("coinCount"));
	}
}
