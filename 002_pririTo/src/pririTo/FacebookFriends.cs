/*
 * Holds the cached Facebook friends, including the me user, keyed by uid, and keeps them fresh.
 * getFriendsHandler adds friends not yet cached. The first reply after startup, login or logout
 * starts two repeating timers. While the level is in levelNamesForReload and Facebook is usable,
 * those timers refetch the friend list and reload each app user's objects. Other code reads names,
 * pictures, the me uid and scores from the cache, with fallbacks when a uid is unknown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace pririTo
{
	public class FacebookFriends : Singleton<FacebookFriends> {
		/// <summary>
		/// The me user is stored here too, marked isMe; getMeUid and GetMeUser find it by scanning
		/// the values.
		/// </summary>
		public Dictionary<string, fbFriend> fbFriends = new Dictionary<string, fbFriend>();

		public Texture2D defaultUserPic;

		/// <summary>
		/// True until the first friends reply is handled; login and logout set it again, so the
		/// next reply restarts the reload timers.
		/// </summary>
		private bool firstFriendsLoad = true;

		public bool getFriendsViaOpenGraph; // ignoriert
		public bool getUserOwnedObjects;

		public List<string> levelNamesForReload;
		private bool meUserLoaded = false;

		public static System.Action FriendsLoadedEvent;
		public static System.Action<string, object> getFriendsHandlerEvent;
		public static System.Action DataAddetToMeEvent;
		public static System.Action<bool, int> scoreLoadedEvent;
		public static System.Action AFriendsObjectDataLoadedEvent;

		private Timer reloadUsers;
		private Timer reloadUserData;

		private void Reset(){
			fbFriends.Clear();
		}

		private void OnLevelWasLoaded(int i){
		}

		private void OnEnable()
		{
			SocialNetworkingInterface.LoginSuccessfullyEvent += LoginSuccessfully;
			SocialNetworkingInterface.LogoutEvent += facebookLogout;
		}
		


		private void OnDisable()
		{
			SocialNetworkingInterface.LoginSuccessfullyEvent -= LoginSuccessfully;
			SocialNetworkingInterface.LogoutEvent -= facebookLogout;
		}
        

		private void LoginSuccessfully()
		{
			firstFriendsLoad = true;
		}

		/// <summary>
		/// Clears the whole cache, the me user included, so getMeUid returns empty until a new me
		/// user is added.
		/// </summary>
		private void facebookLogout()
		{
			DebugManager.Log(this, "facebookLogout()");
			Reset();
			this.firstFriendsLoad = true;
		}

		private void Awake()
		{
			Init();
		}
		
		private void Init()
		{
			if(initialized) return;
			initialized = true;

			DebugManager.Log(this, "Init()");
			
			DontDestroyOnLoad(this);

			reloadUsers = new Timer("reloadUserTimer", 0, 120, false, Enums.Update.None);
			reloadUserData = new Timer("reloadTimer", 0, 60, false, Enums.Update.None);
		}

		void FixedUpdate(){

			// Each timer only ticks while Active; when it finishes, ReloadUsers or GetUserData
			// resets it.
			if(reloadUsers.Active){
				reloadUsers.AddFixedDeltaTime();
				if(reloadUsers.HasTimerFinished()){
					this.ReloadUsers();
				}
			}

			if(reloadUserData.Active){
				reloadUserData.AddFixedDeltaTime();
				if(reloadUserData.HasTimerFinished()){
					this.GetUserData(false);
				}
			}
		}
		
		private void MeUserLoaded(){
			meUserLoaded = true;
		}

		private void StartLogin(){
			meUserLoaded = false;
		}

		/// <summary>
		/// Replaces any cached entry for the id, then has the new entry fetch its objects and
		/// picture.
		/// </summary>
		public void addMeUserToFriends(string id, string name, string firstName, string lastName, string picLink){
			DebugManager.Log(this, "addMeUserToFriends: " + name);
			fbFriend newUser = new fbFriend(id, name, firstName, lastName, true, picLink, true);

			if(fbFriends.ContainsKey(id)) {
				fbFriends[id] = newUser;
			}else{
				fbFriends.Add(id, newUser);
			}
			fbFriends[id].GetUserObjects();
			fbFriends[id].GetUserPic();
		}

		public void GetFriends(){
			OpenGraphManager.instance.GetFriends();
		}

		/// <summary>
		/// Adds friends whose id is not cached, and known ids keep their old entry. On the first
		/// load only app users fetch their picture; on later loads each new friend fetches its
		/// objects instead. Every friend needs id, name, first_name and last_name keys; the picture
		/// URL is optional and defaults to empty.
		/// </summary>
		public void getFriendsHandler(FBResult result){
			System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
			stopwatch.Start();
			
			bool newFriends = false;
			if(fbFriends.Count <= 1) newFriends = true;
			
			if(result.Error != null){
				DebugManager.LogError(this, "Error: " + result.Error);
			}else{

				var dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
				
				if(dict.ContainsKey("data")){
					List<object> dataArray = dict["data"] as List<object>;
					
					foreach(System.Object dataObj in dataArray){
						
						Dictionary<string, object> data = dataObj as Dictionary<string, object>;
						
						string picLink = string.Empty;
						if(data.ContainsKey("picture")){

							Dictionary<string, object> picture = data["picture"] as Dictionary<string, object>;
							if(picture.ContainsKey("data")){

								Dictionary<string, object> data_inner = picture["data"] as Dictionary<string, object>;
								if(data_inner.ContainsKey("url")){
									picLink = data_inner["url"].ToString();
								}
							}
						}

						fbFriend newUser = new fbFriend(data["id"].ToString(), data["name"].ToString(), data["first_name"].ToString(), data["last_name"].ToString(), true, picLink, false);
						
						if(!fbFriends.ContainsKey(data["id"].ToString())){
							fbFriends.Add(data["id"].ToString(), newUser);
							
							if(!firstFriendsLoad){
								fbFriends[data["id"].ToString()].GetUserObjects();
							}else{
								if(fbFriends[data["id"].ToString()].isAppUser){
									fbFriends[data["id"].ToString()].GetUserPic();
								}
							}
						}
						
					}
				}
				
			}
			
			// Starts the friend reload timer and, through GetUserData(true), the data timer,
			// fetching objects at once whatever the level.
			if(firstFriendsLoad){
				reloadUsers.Active = true;
				firstFriendsLoad = false;
				
				GetUserData(true);
				
			}
			
			stopwatch.Reset(); // stop

			stopwatch.Start();
			
			if(FriendsLoadedEvent != null) FriendsLoadedEvent();
			
		}

		public void ReloadUsers(){

			// The timer is reset before the checks, so a skipped reload still waits a full period
			// before the next try.
			reloadUsers.ResetTimer();

			if (!SocialNetworkingInterface.instance.isFacebookUseable()) {
				return;
			}

			if(!levelNamesForReload.Contains(Application.loadedLevelName)){
				return;
			}

			GetFriends();
		}

		/// <summary>
		/// ignoreLevel skips the level check. The timer is activated and reset in every case before
		/// Facebook is checked.
		/// </summary>
		public void GetUserData(bool ignoreLevel){

			if(!reloadUserData.Active) reloadUserData.Active = true;

			reloadUserData.ResetTimer();

			if (!SocialNetworkingInterface.instance.isFacebookUseable()) {
				return;
			}
			
			if(!ignoreLevel && !levelNamesForReload.Contains(Application.loadedLevelName)){
				return;
			}
						
			foreach(fbFriend friend in fbFriends.Values){
				if(friend.isAppUser){
					friend.GetUserObjects();
				}
			}
		}

		public fbFriend getFbFriendByUid(string uid)
		{
			DebugManager.Log(this, "getFbFriendByUid(string "+uid+")");

			if(fbFriends.ContainsKey(uid)){
				return fbFriends[uid];
			}
			DebugManager.Log(this, "NULL :(");
			return null;
		}

		public string getUserNameByUid(string uid){
			if(fbFriends.ContainsKey(uid)){
				return fbFriends[uid].name;
			}
			// Fallback text for uids not in the cache.
			return "A Facebook friend";
		}

		public fbFriend getUserByName(string name){
			foreach(fbFriend u in fbFriends.Values){
				if(u.name == name){
					return u;
				}
			}
			return null;
		}

		public Texture2D getUserPic(string uid){
			DebugManager.Log(this, "getUserPic(string "+uid+")");
			
			// Falls back to defaultUserPic when the uid is unknown or its picture is not
			// downloaded yet.
			if(fbFriends.ContainsKey(uid) && fbFriends[uid].downloadedPic != null){
				DebugManager.Log(this, "Return Pic: "+ fbFriends[uid].downloadedPic);
				return fbFriends[uid].downloadedPic;
			}
			DebugManager.Log(this, "Return Pic: fallback");
			return defaultUserPic;
		}

		public bool userExist(string uid){
			return fbFriends.ContainsKey(uid);
		}

		/// <summary>
		/// Returns empty when no me user is cached; AppRequestManager uses this to skip deleting on
		/// the server.
		/// </summary>
		public string getMeUid(){
			foreach(fbFriend friend in fbFriends.Values){
				if(friend.isMe) return friend.uid;
			}
			return string.Empty; 
		}

		public fbFriend GetMeUser(){
			foreach(fbFriend friend in fbFriends.Values){
				if(friend.isMe) return friend;
			}
			return null; 
		}

		/// <summary>
		/// Does nothing without a cached me user. With clearAll the old objects are deleted before
		/// the new data is added, and DataAddetToMeEvent is raised.
		/// </summary>
		public void addDataToMe(Dictionary<string, object> data, bool clearAll){
			string meUid = getMeUid();
			
			if(meUid.notNullOrEmpty() && fbFriends.ContainsKey(meUid)){
				if(clearAll) fbFriends[meUid].DeleteAllObjects();

				fbFriends[meUid].addData(data);
				if(DataAddetToMeEvent != null) DataAddetToMeEvent();
			}
			
		}

		public void GetUserScores(){

			DebugManager.Log(this, "getUserScores from "+ this.fbFriends.Count + " friends");


			if (SocialNetworkingInterface.instance.isFacebookUseable()) {
				foreach(fbFriend friend in fbFriends.Values){
					if(friend.isAppUser){
						friend.GetScores();
					}
				}
			}

		}
		
		public void AddScoreToMe(int score){
			foreach(fbFriend f in fbFriends.Values){
				if(f.isMe){
					f.fbScore = score;
				}
			}
		}
	}
}
