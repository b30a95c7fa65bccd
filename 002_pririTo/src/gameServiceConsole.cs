/*
 * Debug console page for driving GameServiceManager by hand. Awake registers the page and attaches
 * logging handlers to three delegate fields, which are then passed as callbacks so that results
 * appear as log lines. Each button forwards straight to the manager, using the leaderboard field
 * set on the component.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class GameServiceConsole : BaseConsole {
	public string leaderboard;
	/// <summary>
	/// These delegates are public, so handlers added elsewhere also run when the matching request
	/// completes.
	/// </summary>
	public Action<List<GameServicePlayer>> getFriendsEvent;
	public Action<List<GameServiceScore>> getScoresEvent;
	public Action achSuccessEvent;
	
	void Awake() {
		RegisterConsole("GameService", this);
		
		getFriendsEvent += getFriends;
		getScoresEvent += getScores;
		achSuccessEvent += achSuccess;
	}
	
	public override void RenderConsole() {
		GUILayout.Label("GameService: ");
		GUILayout.Space(20);
		
		// The provider is only started while the player is not authenticated.
		if(GUILayout.Button("INIT PROVIDER", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			if(!GameServiceManager.instance.IsPlayerAuthenticated()){
				GameServiceManager.instance.initProvider();
			}
		}

		
		GUILayout.Space(20);
		if(GUILayout.Button("IsPlayerAuthenticated: "+GameServiceManager.instance.IsPlayerAuthenticated(), GameConsole.guiStyle, GameConsole.buttonStyle)) {
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Show native Leaderboard: '"+leaderboard+"'", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			GameServiceManager.instance.ShowNativeLeaderboard(leaderboard);
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Show native Achievement", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			GameServiceManager.instance.ShowNativeAchivement();
		}
		
		
		GUILayout.Space(20);
		if(GUILayout.Button("get Friends", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			// Passes true, so after one successful load later presses get the cached list without
			// a new request.
			GameServiceManager.instance.GetFriends(true,getFriendsEvent);
		}
		GUILayout.Space(20);
		if(GUILayout.Button("get Scores", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			// Also cached, but only while this leaderboard matches the one the manager last
			// loaded.
			GameServiceManager.instance.GetScores(true,leaderboard,getScoresEvent);
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Test post ach", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			// Posts a fixed name at 100 percent; the name must be a key in the Android service's
			// achievement table.
			GameServiceManager.instance.PostAchievement("spankoTrimmKiller",100.0f,achSuccessEvent);
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Test post Score", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			GameServiceManager.instance.PostScore(1000000,leaderboard);
		}
	}
	
	void getFriends(List<GameServicePlayer> players){
		DebugManager.Log(this,"getFriends(List<GameServicePlayer> players) count: "+players.Count);
	}
	void getScores(List<GameServiceScore> scores){
		DebugManager.Log(this,"getScores(List<GameServiceScore> scores) count: "+scores.Count);
	}
	void achSuccess(){
		DebugManager.Log(this,"achSuccess() !!!!");
	}
}
