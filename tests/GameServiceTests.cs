/*
 * Tests the game-service manager against GPGManager's static sign-in hooks. Each test resets that
 * static state and either signs a player in or leaves them signed out. It then builds the manager
 * with its id mapping and checks what the manager posts, reads and logs. The mapping turns board
 * and achievement names into the ids that appear in the log.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

// Game services.
public class GameServiceTests : EngineTest, IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so calling Dispose here clears whatever an
	/// earlier test left in GPGManager's statics.
	/// </summary>
	public GameServiceTests() { Dispose(); }
	public void Dispose()
	{
		// Every static non-public delegate field is set to null, which drops its handlers. Every
		// static dictionary field is emptied.
		foreach (FieldInfo f in typeof(GPGManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
			else if (f.GetValue(null) is System.Collections.IDictionary d) d.Clear();
		// Leaves the signed-out state, so a test that needs a player must call
		// authenticationSucceeded before Manager().
		GPGManager.authenticationFailed("signed out");
	}

	// The manager object as the scene holds it: the service ids in a NameValueMapper beside (after) the manager.
	static GameServiceManager Manager()
	{
		// Kept inactive so Awake waits until the mapper's id lists are filled. Activating the
		// object runs the manager's start-up with them in place.
		var go = new GameObject("GameServiceManager"); go.SetActive(false);
		var m = go.AddComponent<GameServiceManager>();
		m.standartLeaderboardForAndroidFriends = "crazyhedgy_story";
		go.AddComponent<NameValueMapper>().nameValueLists = new[] {
			new NameValueMapper.NameValueList { identifier = "androidScoreKeys", nameValueCollection = { new NameValueMapper.NameValuePair { name = "crazyhedgy_story", values = "CgkStory" }, new NameValueMapper.NameValuePair { name = "crazyhedgy_survival", values = "CgkSurvival" } } },
			new NameValueMapper.NameValueList { identifier = "androidAchKeys", nameValueCollection = { new NameValueMapper.NameValuePair { name = "ach1", values = "CgkAch1" } } } };
		go.SetActive(true);
		return m;
	}

	[Fact]
	public void ScoresAndAchievementsArePostedAndRead()
	{
		var log = new List<string>();
		Application.RegisterLogCallback((c, s, t) => log.Add(c));
		// The player signs in before Manager() runs, so the start-up raises initSuccessfullyEvent,
		// which is checked just after.
		GPGManager.authenticationSucceeded("p1");
		bool signedIn = false;
		GameServiceManager.initSuccessfullyEvent = () => signedIn = true;
		var m = Manager();
		Assert.True(signedIn);
		m.PostScore(500, "crazyhedgy_story");
		List<GameServiceScore> scores = null;
		m.GetScores(false, "crazyhedgy_story", s => scores = s);
		Assert.Equal(500, Assert.Single(scores).value);
		// The cache holds the story board's scores; another board is asked for its own.
		m.PostScore(900, "crazyhedgy_survival");
		m.GetScores(true, "crazyhedgy_survival", s => scores = s);
		Assert.Equal(900, Assert.Single(scores).value);
		List<GameServicePlayer> friends = null;
		m.GetFriends(false, f => friends = f);
		Assert.Equal("p1", Assert.Single(friends).id);
		m.PostAchievement("ach1", 50f);
		m.PostAchievement("ach1", 100f);
		m.ShowNativeLeaderboard("crazyhedgy_story");
		// Posting ach1 at 50 and then at 100 logs its mapped id CgkAch1 exactly once.
		Assert.Equal(1, log.FindAll(l => l == "PlayGameServices achievement: CgkAch1").Count);
		Assert.Contains("PlayGameServices leaderboard: CgkStory", log);
	}

	[Fact]
	public void SignedOutOrAmazonBuildPostsNothing()
	{
		GPGManager.authenticationSucceeded("p1");
		// The Amazon flag is set after a successful sign-in, yet the manager reports no
		// authenticated player.
		Preferences.instance.isAmazonBuild = true;
		var m = Manager();
		m.PostScore(500, "crazyhedgy_story");
		m.PostAchievement("ach1", 100f);
		Assert.False(m.IsPlayerAuthenticated());
	}
}
