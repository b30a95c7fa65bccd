/*
 * Adapts the Prime31 Google Play Games plugin to IGameService and reports results back to
 * GameServiceManager. Init subscribes to the plugin's authentication and score-load events, loads
 * the achievement and leaderboard name-to-id tables from a NameValueMapper, and then starts
 * sign-in. Friends and scores both use the same leaderboard score load. The loadScore flag, set by
 * whichever request ran last, decides whether ScoresLoaded builds scores or players from the
 * result. Game-side names are translated through the two tables, so a name missing from a table
 * makes the Dictionary indexer throw KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

public class GameServiceAndroid : IGameService {
	
	Dictionary<string,string> mapperAch;
	Dictionary<string,string> mapperScores;
	
	/// <summary>
	/// True for a pending score request and false for a friends request; one flag serves both, so
	/// only the latest request's kind is remembered.
	/// </summary>
	bool loadScore = true;
	
	/// <summary>
	/// thisGo must carry a NameValueMapper. Handlers are added with += on every call, so a second
	/// Init adds them a second time.
	/// </summary>
	public void Init(GameObject thisGo){

		
		Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        Prime31.GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		
		Prime31.GPGManager.loadScoresSucceededEvent += ScoresLoaded;
		Prime31.GPGManager.loadScoresFailedEvent += loadScoresFailed;


		mapperAch = thisGo.GetComponent<NameValueMapper>().getMapper("androidAchKeys");
		mapperScores = thisGo.GetComponent<NameValueMapper>().getMapper("androidScoreKeys");
		Prime31.PlayGameServices.authenticate();
	}
	private void authenticationSucceededEvent(string msg){
		GameServiceManager.instance.AuthenticationSuccess();
	}
	private void authenticationFailedEvent(string msg){
		GameServiceManager.instance.AuthenticationFailed(msg);
	}
	
	
	public bool IsPlayerAuthenticated(){
		return Prime31.PlayGameServices.isSignedIn();
	}
	public bool IsPlayerUnderage(){
		return false;
	}
	
	
	public void GetFriends(string leaderboard){
		// Friends are read from the entries of a normal score load, so this flag is the only thing
		// that tells ScoresLoaded to build players.
		loadScore = false;
		Prime31.PlayGameServices.loadScoresForLeaderboard(mapperScores[leaderboard],Prime31.GPGLeaderboardTimeScope.AllTime,true,true);
	}
	public void ShowNativeLeaderboard(string leaderboard){
		Prime31.PlayGameServices.showLeaderboard(mapperScores[leaderboard]);
	}
	
	public void PostScore( int score, string leaderboard ){
		DebugManager.Log(this,"PostScore:"+score+" - "+leaderboard + " - "+mapperScores[leaderboard]);
		Prime31.PlayGameServices.submitScore(mapperScores[leaderboard], score,string.Empty);
	}
	public void GetScores( string leaderboard ){
		loadScore = true;
		Prime31.PlayGameServices.loadScoresForLeaderboard(mapperScores[leaderboard],Prime31.GPGLeaderboardTimeScope.AllTime,true,true);
	}
	
	void ScoresLoaded(List<Prime31.GPGScore> scores){

		if(loadScore){
			
			
			List<GameServiceScore> sl = new List<GameServiceScore>();
			
			foreach(Prime31.GPGScore score in scores) {
				 GameServiceScore gsc;
				 gsc = new GameServiceScore();
				gsc.id = score.playerId;
				gsc.alias = score.displayName;
				// The plugin's score value is converted to a long through its string form.
				gsc.value = long.Parse(score.value.ToString());
				gsc.formattedValue = score.formattedScore;
			
				sl.Add(gsc);
			}
			
			GameServiceManager.instance.GameServiceScoresReceived(sl);
		} else {
			List<GameServicePlayer> friendsList = new List<GameServicePlayer>();
			
			foreach(Prime31.GPGScore score in scores) {
				// Uses the URL constructor, so each friend starts its own avatar download.
				GameServicePlayer gc = new GameServicePlayer(score.playerId,score.displayName,score.avatarUrl);
				friendsList.Add(gc);
			}
			
			GameServiceManager.instance.GameFriendsReceived(friendsList);	
		}
	}
	
	void loadScoresFailed(string msg1,string msg2){
		// Only the friends path forwards a failure; a failed score load is not reported to the
		// manager.
		if(loadScore){
			
		} else {
			GameServiceManager.instance.ReceivingFriendsFailed(msg1+" "+msg2);
		}
	}
	
	public void PostAchievement(string name, float percent){
		// Nothing is sent below 100 percent; at or above it the achievement is revealed first and
		// then unlocked.
		if(percent>=100.0f){
			DebugManager.Log(this,"post ach: "+name + " id: "+mapperAch[name]);
			Prime31.PlayGameServices.revealAchievement(mapperAch[name]);
			Prime31.PlayGameServices.unlockAchievement(mapperAch[name],true);
		}
	}
	
	public void ShowNativeAchievement(){
		Prime31.PlayGameServices.showAchievements();
	}
	
	public Texture2D GetGameServiceIcon(){
		return null;
	}
	
}
