/*
 * Persistent singleton that fronts the platform game service. Init runs once, keeps the object
 * across scene loads, picks the service, and optionally starts sign-in. Callers request friends,
 * scores and achievements here. The service answers through the public Received, Failed and
 * Success methods, which cache results and call the callback stored by the latest request. Without
 * a service, the boolean queries return false and no callback ever fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririTo;


public class GameServiceManager : Singleton<GameServiceManager> {
	/// <summary>
	/// Leaderboard whose score entries are loaded to build the friends list.
	/// </summary>
	public string standartLeaderboardForAndroidFriends = "";
	
	public bool initProviderOnAwake = true;
	
	public IGameService gameService;
	
	private List<GameServicePlayer> players = new List<GameServicePlayer>();
	
	private bool friendsLoaded = false;
	/// <summary>
	/// Only one pending friends callback is kept; a second request before the answer replaces the
	/// first.
	/// </summary>
	private Action<List<GameServicePlayer>> friendsCallback;
	
	private bool scoresLoaded = false;
	private string scoresLeaderboard;
	private Action<List<GameServiceScore>> scoreCallback;
	
	private List<GameServiceScore> scores = new List<GameServiceScore>();
	
	private Action postAchSuccessEvent;
	
	private string platform = "";
	
	public static Action initSuccessfullyEvent;
	
	void Awake(){
		// Awake delegates to Init, and the initialized flag makes repeated Init calls return
		// early.
		Init();
	}
	
	public override void Init () {
		if(initialized){
			return;
		}
		initialized = true;
		
		DontDestroyOnLoad(this);
         
        // On an Amazon build no service is created, so every call to gameService is skipped.
        if(Preferences.instance.isAmazonBuild){
            
        } else {
            gameService = new GameServiceAndroid();
            platform = "Android";
        }

        
		
		DebugManager.Log(this,"Init() platform: "+platform);
		if(initProviderOnAwake){
			initProvider();
		}
	}
	
	public void initProvider(){
		gameService?.Init(this.gameObject);
	}
	
	
	public void AuthenticationSuccess(){
		DebugManager.Log(this,"GameService Authentication success!  Platform: "+platform);
		if(initSuccessfullyEvent!=null){
			initSuccessfullyEvent();
		}
	}
	
	public void AuthenticationFailed(string msg){
		DebugManager.LogError(this,"GameService Authentication for Platform: "+platform+" failed!  msg: '"+msg+"'");
	}
	
	public bool IsPlayerAuthenticated(){
		// Comparing with true turns a null result from a missing service into false.
		return gameService?.IsPlayerAuthenticated() == true;
	}
	public bool IsPlayerUnderage(){
		return gameService?.IsPlayerUnderage() == true;
	}
	
	public void GetFriends(bool getFromCacheIfPossible, Action<List<GameServicePlayer>> _friendsCallback){
		// The cache is used only after a successful load; before that every call goes to the
		// service, even with getFromCacheIfPossible set.
		if(getFromCacheIfPossible && friendsLoaded ){
			if(_friendsCallback!=null){
				_friendsCallback(players);
			}
			return;
		}
		friendsCallback = _friendsCallback;
		
		gameService?.GetFriends(standartLeaderboardForAndroidFriends);
	}
	
	public void GameFriendsReceived(List<GameServicePlayer> _friends){
		players = _friends;
		
		friendsLoaded = true;
		
		if(friendsCallback!=null){
			friendsCallback(_friends);
		}
	}
	
	public void ReceivingFriendsFailed(string msg){
		DebugManager.LogError(this,"GameService receiving friends for Platform: "+platform+" failed!  msg: '"+msg+"'");
	}
	
	public void ShowNativeLeaderboard(string leaderboard){
		gameService?.ShowNativeLeaderboard(leaderboard);
	}
	
	public void PostScore( int score, string leaderboard ){
		DebugManager.Log(this,"PostScore(int "+score+",string "+leaderboard+")");
		gameService?.PostScore(score,leaderboard);
	}
	
	public void PostScoreSuccessfully(string msg){
		DebugManager.Log(this,"GameService PostScore Successfully! msg: "+msg);
	}
	
	/// <summary>
	/// A cached result is returned only for the leaderboard that filled the cache.
	/// </summary>
	public void GetScores( bool getFromCacheIfPossible, string leaderboard, Action<List<GameServiceScore>> _scoreCallback ){
		if(getFromCacheIfPossible && scoresLoaded && scoresLeaderboard == leaderboard ){
			if(_scoreCallback!=null){
				_scoreCallback(scores);
			}
			return;
		}
		scoreCallback = _scoreCallback;
		// Clearing scoresLoaded keeps cache reads from returning the old list until this load
		// arrives.
		scoresLoaded = false;
		scoresLeaderboard = leaderboard;
		gameService?.GetScores(leaderboard);
	}
	
	public void GameServiceScoresReceived(List<GameServiceScore> _scores){
		// The stored list counts as the cache for the leaderboard recorded by the last GetScores
		// call.
		scores = _scores;
		
		scoresLoaded = true;
		
		if(scoreCallback!=null){
			scoreCallback(_scores);
		}
	}
	
	public void  PostAchievement(string name, float percent, Action _postAchSuccessEvent){
		// The stored callback runs only when PostAchievementSuccess is called.
		postAchSuccessEvent = _postAchSuccessEvent;
		gameService?.PostAchievement(name,percent);
	}
	
	/// <summary>
	/// This overload leaves any previously stored success callback in place.
	/// </summary>
	public void  PostAchievement(string name, float percent){
		DebugManager.Log(this,"PostAchievement(string "+name+",float "+percent+")");
		gameService?.PostAchievement(name,percent);
	}
	
	public void PostAchievementSuccess(string msg){
		DebugManager.Log(this,"GameService post achievement success!  msg: '"+msg+"'");
		
		if(postAchSuccessEvent!=null){
			postAchSuccessEvent();
		}
	}
	
	public void ShowNativeAchivement(){
		gameService?.ShowNativeAchievement();
	}
	
	public Texture2D GetGameServiceIcon(){
		return gameService?.GetGameServiceIcon();
	}
}
