/*
 * Contract for a platform game service bound to a GameObject by Init: player state, friends,
 * leaderboards, scores, achievements and its icon.
 */
using UnityEngine;

public interface IGameService {
	void Init(GameObject thisGo);
	bool IsPlayerAuthenticated();
	bool IsPlayerUnderage();
	void GetFriends(string leaderboard);
	void ShowNativeLeaderboard(string leaderboard);
	void PostScore(int score, string leaderboard);
	void GetScores(string leaderboard);
	void PostAchievement(string name, float percent);
	void ShowNativeAchievement();
	Texture2D GetGameServiceIcon();
}
