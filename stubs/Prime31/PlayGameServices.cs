// Stand-in for Prime31's Play Game Services plug-in (Android): no Google account is reached. The player is
// never signed in until GPGManager.authenticationSucceeded is called (the plug-in's native callback), so
// authenticate answers with authenticationFailedEvent and score loads fail. Once signed in, submitted scores
// are kept per leaderboard (the best one) and loadScoresForLeaderboard answers with them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope { Today, ThisWeek, AllTime }

	public class GPGScore
	{
		public string playerId;
		public string displayName;
		public string avatarUrl;
		public string formattedScore;
		public long value;
	}

	public static class PlayGameServices
	{
		public static void authenticate()
		{
			if (GPGManager.playerId != null)
				GPGManager.authenticationSucceeded(GPGManager.playerId);
			else
				GPGManager.authenticationFailed("not signed in");
		}

		public static bool isSignedIn() { return GPGManager.playerId != null; }

		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			if (!isSignedIn()) {
				GPGManager.loadScoresFailed(leaderboardId, "not signed in");
				return;
			}
			List<GPGScore> scores = new List<GPGScore>();
			GPGScore best;
			if (GPGManager.bestScores.TryGetValue(leaderboardId, out best))
				scores.Add(best);
			GPGManager.loadScoresSucceeded(scores);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			GPGScore best;
			if (isSignedIn() && (!GPGManager.bestScores.TryGetValue(leaderboardId, out best) || best.value < score))
				GPGManager.bestScores[leaderboardId] = new GPGScore { playerId = GPGManager.playerId, displayName = GPGManager.playerId, avatarUrl = string.Empty, formattedScore = score.ToString(), value = score };
		}

		public static void showLeaderboard(string leaderboardId) { Debug.Log("PlayGameServices leaderboard: " + leaderboardId); }
		public static void revealAchievement(string achievementId) { }
		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { Debug.Log("PlayGameServices achievement: " + achievementId); }
		public static void showAchievements() { }
	}

	public static class GPGManager
	{
		internal static string playerId;
		internal static readonly Dictionary<string, GPGScore> bestScores = new Dictionary<string, GPGScore>();

		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;

		// The plug-in's native callbacks: a sign-in that succeeded signs this player in.
		public static void authenticationSucceeded(string param)
		{
			playerId = param;
			if (authenticationSucceededEvent != null)
				authenticationSucceededEvent(param);
		}

		public static void authenticationFailed(string error)
		{
			playerId = null;
			if (authenticationFailedEvent != null)
				authenticationFailedEvent(error);
		}

		internal static void loadScoresSucceeded(List<GPGScore> scores)
		{
			if (loadScoresSucceededEvent != null)
				loadScoresSucceededEvent(scores);
		}

		internal static void loadScoresFailed(string leaderboardId, string error)
		{
			if (loadScoresFailedEvent != null)
				loadScoresFailedEvent(leaderboardId, error);
		}
	}
}
