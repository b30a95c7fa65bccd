/*
 * Runs the game's Facebook social features from one persistent singleton. It reacts to login,
 * user-data and request events, builds DataView tables of friends for the map's grids, sends and
 * answers gift app requests, and posts level progress as user-owned Open Graph objects. A login
 * loads the me user and the friends, and loaded friend data rebuilds the cached last-played and
 * non-app-user views. Incoming requests are filtered into the newRequests dictionary, which feeds
 * the badge counts and the message grid until takeGift removes entries. The uidForGift, lastGift
 * and answerRequestId fields carry state from a send to the asynchronous appRequestResult
 * callback, so they must be set before a request goes out.
 */
using UnityEngine;
using pririTo;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Facebook;

/// <summary>
/// Created once through the Singleton base; Init guards against running twice and keeps the object
/// alive across scene loads, which OnLevelWasLoaded depends on.
/// </summary>
public class ChFbInterface : Singleton<ChFbInterface> {
	
	/// <summary>
	/// Cached views rebuilt by friendsDataReady; they stay null until friend data first arrives,
	/// and showListLastPlayed returns early in that case.
	/// </summary>
	DataView lastPlayedData   = null;
	DataView nonAppUsersList  = null;
	/// <summary>
	/// Shared callback passed to every gift request; OnEnable adds appRequestResult to it, so all
	/// gift results arrive there.
	/// </summary>
	public static System.Action<FBResult> appRequestResultEvent;
	public GridView grid;
	/// <summary>
	/// Recipient of the gift being sent, read later by appRequestResult for the receiver name and
	/// the timer key.
	/// </summary>
	public string uidForGift;
	/// <summary>
	/// Gift code of the most recent send, which appRequestResult switches on because the result
	/// itself does not say which gift it was.
	/// </summary>
	public string lastGift;
	public static System.Action<FBResult> fbFriendsBoxInviteHandlerEvent;
	
	
	/// <summary>
	/// Persisted invite count loaded in Init; a value of 3 or more grants premium.
	/// </summary>
	int successfullyInvitedFriendsCount = 0;
	/// <summary>
	/// Latest count reported by ChFriendInvite; it is only written to storage in
	/// openFbFriendsPageInvite, and only when larger than the saved count.
	/// </summary>
	int newInvitedFriendscount = 0;
	
	/// <summary>
	/// Subscribes instance handlers to static events and Messenger messages; a second enable
	/// without a disable in between would add each handler again and run it twice per event.
	/// </summary>
	void OnEnable() {
		Messenger.AddListener<string>(pririTo.EventName.Facebook.UserOwnedObjectRegistrationSucceeded, UserOwnedObjectRegistrationSucceeded);
		Messenger.AddListener<string>(pririTo.EventName.Facebook.StoryPostSucceeded, StoryPostSucceeded);
		
		SocialNetworkingInterface.MeUserLoadedEvent += MeUserLoaded;
		SocialNetworkingInterface.MeUserDataLoadedEvent += MeUserDataLoaded;
		SocialNetworkingInterface.LoginSuccessfullyEvent += facebookSessionOpened;
		appRequestResultEvent                   += appRequestResult;
		AppRequestManager.newRequestsAvailableEvent += newRequestsAvailable;
		FacebookFriends.AFriendsObjectDataLoadedEvent += friendsDataReady;
		
		fbFriendsBoxInviteHandlerEvent += fbFriendsBoxInviteHandler;
		
        ChFriendInvite.successfullyInvitedFriendsEvent +=successfullyInvitedFriends;
		
		DailyGiftManager.giftsCheckedAfterTimeReceivedEvent += giftsCheckedAfterTimeReceived;
	}
	
	void OnDisable() {
		Messenger.RemoveListener<string>(pririTo.EventName.Facebook.UserOwnedObjectRegistrationSucceeded, UserOwnedObjectRegistrationSucceeded);
		Messenger.RemoveListener<string>(pririTo.EventName.Facebook.StoryPostSucceeded, StoryPostSucceeded);
		
		SocialNetworkingInterface.MeUserLoadedEvent -= MeUserLoaded;
		SocialNetworkingInterface.MeUserDataLoadedEvent -= MeUserDataLoaded;
		SocialNetworkingInterface.LoginSuccessfullyEvent -= facebookSessionOpened;
		FacebookFriends.AFriendsObjectDataLoadedEvent -= friendsDataReady;
		appRequestResultEvent                   -= appRequestResult;
		AppRequestManager.newRequestsAvailableEvent -= newRequestsAvailable;   
		
		fbFriendsBoxInviteHandlerEvent -= fbFriendsBoxInviteHandler;
		
		ChFriendInvite.successfullyInvitedFriendsEvent -=successfullyInvitedFriends;
	}

	/// <summary>
	/// Prunes the me user's old objects first, then rebuilds the friend views, which read that same
	/// objectData.
	/// </summary>
	void MeUserDataLoaded() {
		DeleteOldObsoleteObjects();
		friendsDataReady();
	}
	
	/// <summary>
	/// Keeps only the newest of the me user's Open Graph objects, judged by regTime, and deletes
	/// the rest in one batch request. Example: rows with ids "11" (older), "12" (newer) and "0"
	/// keep "12" and delete "11"; "0" is never deleted. With no objects at all and publish
	/// permission granted, the locally saved reached level is posted instead.
	/// </summary>
	void DeleteOldObsoleteObjects() {
		List<string> idsToDelete = new List<string>();
		fbFriend meUser = FacebookFriends.instance.GetMeUser();
		if(meUser != null && meUser.objectData != null) {
			if(meUser.objectData.Count == 0) {
				if(SocialNetworkingInterface.instance.ogPermissions.Contains("publish_actions")) {
					// we may nevertheless need to post our score as it might have been 
					// sent after the signing out of the user
					Hashtable tableLocal = gCodec.load("sval");
					if(tableLocal != null && tableLocal.ContainsKey("reachedLevel")) {
						// The stored value must be a boxed int or this cast throws; score and
						// total score are posted as 0, and only the level is carried over.
						int localLevel = (int) tableLocal["reachedLevel"];
						PostLevelScore(0, 0, localLevel);
					}
				}
			}
			else {
				string ogObjectIdToKeep = string.Empty;
				// Starting at -1 makes the first parsed row the candidate; the strict comparison
				// keeps the earlier row when two times are equal.
				long lastTime = -1;
				foreach(DataRowView row in meUser.objectData) {
					if(System.DateTime.Parse(row["regTime"].ToString()).ToFileTime() > lastTime) {
						lastTime = System.DateTime.Parse(row["regTime"].ToString()).ToFileTime();
						ogObjectIdToKeep = row["ogObjectId"].ToString();
					}
				}
				
				// Second pass collects every other distinct id, so repeated ids are queued only
				// once.
				foreach(DataRowView row in meUser.objectData) {
					if(! idsToDelete.Contains(row["ogObjectId"].ToString())
						&& row["ogObjectId"].ToString() != ogObjectIdToKeep 
						&& row["ogObjectId"].ToString() != "0" )
					{
						idsToDelete.Add(row["ogObjectId"].ToString());
					}
				}
				Debug.Log("idsToDelete: " + idsToDelete.Count);
				
				OpenGraphManager.instance.DoBatchRequest(idsToDelete, "DELETE", BatchDelteRequest);
			}
		}
	}
	void BatchDelteRequest(FBResult result) {
		Debug.Log("BatchDelteRequest");
		Debug.Log("error: " + result.Error);
		Debug.Log("text: "  + result.Text);
	}

	/// <summary>
	/// Asks for the me user and the friend list; their loaded events then come back into
	/// MeUserLoaded, MeUserDataLoaded and friendsDataReady.
	/// </summary>
	void facebookSessionOpened() {
		DebugManager.Log(this, "facebookSessionOpened()");
		SocialNetworkingInterface.instance.GetMe();
		FacebookFriends.instance.GetFriends();
	}
	void MeUserLoaded() {
		DebugManager.Log(this, "MeUserLoaded");
		AppRequestManager.instance.DeleteAllDoneRequests();		
	}

	IEnumerator  firstPostDelay() {
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Rebuilds both cached views from FacebookFriends at this moment, so later friend changes need
	/// another call before the boxes show them.
	/// </summary>
	void friendsDataReady() {
		DebugManager.Log(this, "riendsDataReady()");
		lastPlayedData   = lastPlayedList();
		nonAppUsersList  = getNonAppUsers();
		CHFriendsLevelData.instance.sort();
	}
	
	void Start() {
		Init();
	}
	
	/// <summary>
	/// Runs once; after the initialized flag is set, later calls from Start or elsewhere return at
	/// once.
	/// </summary>
	public override void Init() {
		if(initialized) {
			return;
		}
		DebugManager.Log(this, "Init!!");
		initialized = true;
		DontDestroyOnLoad(this);
		
		
		successfullyInvitedFriendsCount = ValueManagerIO.instance.GetValue("successfullyinvitedfriends");
		// The same threshold of 3 is checked again in successfullyInvitedFriends for counts that
		// arrive later.
		if(successfullyInvitedFriendsCount >= 3) {
			PremiumAccount.GivePremium();
		}
	}

	
	/// <summary>
	/// Looks up the grid lazily and bails out quietly when either the grid or the friends data is
	/// missing; the list itself is filled after a short delay by showListDelayed.
	/// </summary>
	public void showList(int levelIndex) {
		DebugManager.Log(this, "showList: "+levelIndex);
		if(grid== null) {
			grid  = ObjectManager.getGameObject("friendsProgressGridView").GetComponent<GridView>();
		}
		if(grid == null) { return;}
		
		DataView dV   = CHFriendsLevelData.instance.getFbFriendsData();
		if(dV == null) { return;}
		
		StartCoroutine(showListDelayed(levelIndex));
	}
	
	public void showListInvite() {
		GameObject.FindGameObjectWithTag("gameMapManager").GetComponent<gameMapManager>().openInviteBox(nonAppUsersList);
	}
	
	public void showListLastPlayed() {
		DebugManager.Log(this, "showListLastPlayed()");
		if(lastPlayedData == null) { return; }
		DebugManager.Log(this, "showListLastPlayed()");
		
		StartCoroutine(showLastPlayedListDelayed());
	}
	
	IEnumerator showLastPlayedListDelayed() {
		yield return new WaitForSeconds(0.2f);
		GameObject.FindGameObjectWithTag("gameMapManager").GetComponent<gameMapManager>().openLastPlayedBox(lastPlayedData);
	}
	
	
	IEnumerator showListDelayed(int levelIndex) {
		yield return new WaitForSeconds(0.4f);
		DataView dV   = CHFriendsLevelData.instance.getFbFriendsData();
		// The level column is compared as text, so levelIndex 5 yields the filter "[level] = '5'";
		// rows are then ranked by count, highest first.
		dV.RowFilter = "[level] = '" + levelIndex.ToString() + "'";
		dV.Sort      = "count DESC";
		grid.setDataAndCreate(dV);
	} 
	
	
	public void userClickedForGiftMedikit(string uid) {
		DebugManager.Log(this, "userClickedForGiftMedikit(string "+uid+")");
		if(! FacebookFriends.instance.userExist(uid)) { return; }
		
		uidForGift = uid;
		sendGift("g_kit");
	}
	
	/// <summary>
	/// The uid is only checked and stored; sendGift sends "a_kit" with no recipient.
	/// </summary>
	public void askForGiftMediKit(string uid) {
		DebugManager.Log(this, "askForGiftMediKit()");
		if(! FacebookFriends.instance.userExist(uid)) { return; }
		
		uidForGift = uid;
		sendGift("a_kit");
	}
	
	/// <summary>
	/// Only opens the gift box for the chosen friend; the actual send happens when a gift is picked
	/// there.
	/// </summary>
	public void userClickedForGift(string uid) {
		DebugManager.Log(this, "userClickedForGift(string "+uid+")");
		if(! FacebookFriends.instance.userExist(uid)) { return; }
		
		uidForGift = uid;
		
		gameMapManager gMapM = GameObject.FindGameObjectWithTag("gameMapManager").GetComponent<gameMapManager>();
		gMapM.openGiftBox(FacebookFriends.instance.getUserNameByUid(uidForGift),FacebookFriends.instance.getUserPic(uidForGift));
	}
	
	
	
	public void userClickedForGiftGoldenGlove(string uid) {
		DebugManager.Log(this, "userClickedForGiftGoldenGlove(string "+uid+")");
		if(! FacebookFriends.instance.userExist(uid)) { return; }
		
		uidForGift = uid;
		sendGift("g_glove");
	}
	
	
	
	/// <summary>
	/// An unknown code sends nothing, but lastGift is still overwritten, so a later result would be
	/// matched against that code.
	/// </summary>
	public void sendGift(string fbGift) {
		DebugManager.Log(this, "sendGift: "+fbGift);
		lastGift = fbGift;
		
		switch(fbGift) {
		case "g_kit":
			AppRequestManager.instance.sendAppRequest("CrazyHedgy!", uidForGift, null, "Life!", "g_kit", appRequestResultEvent);
			break;
		case "a_kit":
			AppRequestManager.instance.sendAppRequest("CrazyHedgy!", null, null, "Life!", "a_kit", appRequestResultEvent);
			break;
		case "g_glove":
			AppRequestManager.instance.sendAppRequest("CrazyHedgy!", uidForGift, null, "GoldenGlove!", "g_glove", appRequestResultEvent);
			break;
		}
	}
	
	
	/// <summary>
	/// On success logs the event, posts a story for a given gift and starts a per-friend timer; the
	/// receiver name falls back to "a friend" when the uid is not a known friend. On error it only
	/// clears answerRequestId, so no request is marked done.
	/// </summary>
	private void appRequestResult(FBResult result) {
		if(result.Error == null) {
			DebugManager.Log(this, "SUCCESS!! OWANJE");
            Dictionary<string, object> postProperties = new Dictionary<string, object>();
			
			
			string name ="a friend";
			fbFriend fr = FacebookFriends.instance.getFbFriendByUid(uidForGift);
			if(fr != null) {
				name = fr.name;
			}
			postProperties.Add("receivername", name);
			
			switch(lastGift) {
			case "g_kit":
				EventTracker.LogEvent("Apprequest_give_credit");
				OpenGraphManager.instance.SetImageLink("giveGift", "http://images.game.example/facebook/storyposts/hc.jpg");
				OpenGraphManager.instance.registerUserOwnedObject(true, OpenGraphManager.privacy.FRIENDS, "giveGift", "a Hedgy Credit", postProperties);
				// Timer key is the uid plus a suffix, so a uid of "123" gives "123gkit" and a
				// glove gives "123gglove".
				RequestTimers.instance.setTimer(uidForGift + "gkit");
				// Only set when the send came from answerGiftRequest; every request from that
				// sender with the same data is then marked done.
				if(answerRequestId != "NONE") {
					Debug.Log("@@@ appRequestResult @@@");
					fbRequest fbR =  AppRequestManager.instance.getRequestById(answerRequestId);
					if(fbR != null) {
						Debug.Log("@@@ appRequestResult @@@ fromuid: "+fbR.fromUid+" data: "+fbR.data);
						AppRequestManager.instance.MarkAllFromUserAndDataAsDone(fbR.fromUid,fbR.data);
					}
					answerRequestId = "NONE";
				}
				break;
			case "a_kit":
				EventTracker.LogEvent("Apprequest_ask_credit");
				break;
			case "g_glove":
				EventTracker.LogEvent("Apprequest_give_glove");
				OpenGraphManager.instance.SetImageLink("giveGift", "http://images.game.example/facebook/storyposts/gg.jpg");
				OpenGraphManager.instance.registerUserOwnedObject(true, OpenGraphManager.privacy.FRIENDS, "giveGift", "a Golden Glove", postProperties);
				RequestTimers.instance.setTimer(uidForGift + "gglove");
				break;
			}
		}
		else {
			answerRequestId = "NONE";
		}
	}
	
	/// <summary>
	/// Uses the grid that showList resolved, so it needs showList to have run first.
	/// </summary>
	public void destroyList() {
		DebugManager.Log(this, "destroyList");
		grid.destroy();
	}
	/// <summary>
	/// Pending requests keyed by request id; rebuilt in newRequestsAvailable and reduced in
	/// takeGift, and its count drives both badge counters.
	/// </summary>
	Dictionary<string, fbRequest> newRequests = new Dictionary<string, fbRequest>();

	/// <summary>
	/// Rebuilds newRequests from the loaded requests. Requests whose data is empty or "N" are
	/// marked done rather than listed. requestFound stays true only when no entry from the same
	/// sender with the same data is in yet, so two "g_kit" requests from one friend become a single
	/// entry, the first one seen.
	/// </summary>
	public void newRequestsAvailable() {
		
		
		
		Dictionary<string, fbRequest> loadedRequests = AppRequestManager.instance.getNewRequests();
		
		newRequests = new Dictionary<string, fbRequest>();
		
		foreach(fbRequest fbr in loadedRequests.Values) {
			
			if(fbr.data != string.Empty && fbr.data != "N") {
				
				if(! newRequests.ContainsKey(fbr.requestId)) {
					
					// wenn ein request vom glecihen user und mit den gleichen data schon da ist: abbrechen
					bool requestFound = true;
					foreach(fbRequest fbrAlreadyIn in newRequests.Values) {
						if(fbrAlreadyIn.fromUid == fbr.fromUid && fbrAlreadyIn.data == fbr.data) {
							requestFound = false;
						}
					}
					
					if(requestFound) {
						newRequests.Add(fbr.requestId, fbr);
					}
				}
			}
			else {
				AppRequestManager.instance.markRequestAsDoneById(fbr.requestId);
			}
		}
		
		
		Debug.Log("\tpublic void newRequestsAvailable() count: " + newRequests.Count);
		// Runs after the marking above so that the just-marked requests are purged too.
		AppRequestManager.instance.DeleteAllDoneRequests();
		if(Application.loadedLevelName == "gameMap") {
			setIosButtonMapCount();
		}
		
		
		
		
		
		if(pririTo.Preferences.instance.development.developmentMode) {
			Debug.Log("sorted REquests");
			foreach(fbRequest fbr in newRequests.Values) {
				Debug.Log("id: " +fbr.requestId +" from: "+fbr.fromUid +"_" +fbr.fromName + " data: " + fbr.data + " done: "+fbr.done);
			}
		}
	}
	
	/// <summary>
	/// Quietly does nothing in scenes without the map manager object or component.
	/// </summary>
	public void setIosButtonMapCount() {
		GameObject gMap = GameObject.FindGameObjectWithTag("gameMapManager");
		if(gMap == null) { return; }
		
		gameMapManager gameMapManagerO = gMap.GetComponent<gameMapManager>();
		if(gameMapManagerO == null) { return; }
		
		gameMapManagerO.setFbNewsCount(newRequests.Count);
		DebugManager.Log(this, "setIosButtonMapCount() count: "+newRequests.Count.ToString());
	}
	
	public void setIosButtonMsgCount() {
		
		GameObject gMsgO = ObjectManager.getGameObject("iosButtonMsg");
		if(gMsgO == null) { return; }
		IosCount iosMsg = gMsgO.GetComponent<IosCount>();
		if(iosMsg == null) { return; }
		
        foreach(fbRequest fbr in newRequests.Values) {
			DebugManager.Log(this, "from: "+fbr.fromName+" msg: "+fbr.msg +" data: "+fbr.data);
		}
		
		
		iosMsg.setCount(newRequests.Count);
	}
	
	/// <summary>
	/// Lets the first map load skip the user reload that later map loads perform.
	/// </summary>
	bool firstGameMap = true;
	
	/// <summary>
	/// On each later map load, friends and their data are reloaded; requests are reloaded and the
	/// badge updated on every map load. Any scene change clears the pending answer id.
	/// </summary>
	void OnLevelWasLoaded(int levelIndex) {
		if(Application.loadedLevelName == "gameMap") {
			if(firstGameMap) {
				firstGameMap = false;
			}
			else {
				FacebookFriends.instance.ReloadUsers();
				FacebookFriends.instance.GetUserData(false);
			}
			AppRequestManager.instance.Reload();
			
			setIosButtonMapCount();
		}
		answerRequestId = "NONE";
	}
	
	
	
	/// <summary>
	/// One row per friend who uses the app, is not the me user and has objects. Level is the
	/// highest level among the objects; time and timeStamp come from the latest regTime;
	/// daysSinceLastPlay is that age in whole days. Example: 4.6 days ago gives 5 and stays
	/// visible; 2.4 days gives 2 and the row is hidden by the under-3 rule.
	/// </summary>
	public DataView lastPlayedList() {
		DebugManager.Log(this, "lastPlayedList");
		
		DataSet dSAll       = new DataSet();
		dSAll.Tables.Add(new DataTable());
		dSAll.Tables[0].Columns.Add(new DataColumn("uid"));
		dSAll.Tables[0].Columns.Add(new DataColumn("name"));
		dSAll.Tables[0].Columns.Add(new DataColumn("level"));
		dSAll.Tables[0].Columns.Add(new DataColumn("time"));
		dSAll.Tables[0].Columns.Add(new DataColumn("timeStamp"));
		dSAll.Tables[0].Columns.Add(new DataColumn("daysSinceLastPlay"));
		dSAll.Tables[0].Columns.Add(new DataColumn("canReceiveGift"));
		dSAll.Tables[0].Columns.Add(new DataColumn("gridViewHide", typeof(bool)));
		
		
		DataView dVAll = new DataView(dSAll.Tables[0]);
		
		foreach(fbFriend fb in FacebookFriends.instance.fbFriends.Values) {
			
			if(! fb.isAppUser || fb.isMe || fb.objectData == null || fb.objectData.Count == 0)  {
				continue;
			}
			
			DataRow dR = dVAll.Table.NewRow();
			dR["gridViewHide"] = false;
			dR["uid"]          = fb.uid;
			dR["name"]         = fb.name;
			
			int level = 0;
			
			if(fb.objectData.Table.Columns.Contains("level")) {
				foreach(DataRowView row in fb.objectData) {
					
					// Each level value must parse as an int or this throws.
					if(int.Parse(row["level"].ToString()) > level) {
						level = int.Parse(row["level"].ToString());
					}
				}
			}
			dR["level"]              = level.ToString();
			long timeLong = 0;
			string timeString = string.Empty;
			
			float tS = 0;
			
			if(fb.objectData.Table.Columns.Contains("regTime")) {
				
				foreach(DataRowView row in fb.objectData) {
					if(timeLong < System.DateTime.Parse(row["regTime"].ToString()).ToFileTime()) {
						timeLong = System.DateTime.Parse(row["regTime"].ToString()).ToFileTime();
						timeString = row["regTime"].ToString();
						System.TimeSpan tSPan = System.DateTime.Now - System.DateTime.Parse(row["regTime"].ToString());
						
						double ts = tSPan.TotalDays;
						
						// The age is rounded through a string, made positive in case regTime lies
						// in the future, then rounded to whole days.
						tS = float.Parse(ts.ToString());
						
						tS = Mathf.Abs(tS);
						tS = Mathf.Round(tS);
					}
				}
			}
			dR["time"]               = timeLong.ToString();
			dR["timeStamp"]          = timeString;
			dR["daysSinceLastPlay"]  = tS.ToString();
			
			if(tS < 3) {
				dR["gridViewHide"] = true;
				
			}
			
			
			dVAll.Table.Rows.Add(dR);
			
			
		}
		// time is a text column, so the sort compares strings; file-time numbers for present-day
		// dates share a digit count, so text order matches time order, and rows without regTime
		// carry "0".
		dVAll.Sort = "[time] DESC";
		return dVAll;
	}
	
	
	/// <summary>
	/// Lists every friend not using the app, for the invite box; no filtering beyond that.
	/// </summary>
	DataView  getNonAppUsers() {
		
		DataSet dSAll       = new DataSet();
		dSAll.Tables.Add(new DataTable());
		dSAll.Tables[0].Columns.Add(new DataColumn("uid"));
		dSAll.Tables[0].Columns.Add(new DataColumn("name"));
		
		DataView dVAll = new DataView(dSAll.Tables[0]);
		
		foreach(fbFriend fb in FacebookFriends.instance.fbFriends.Values) {
			if(fb.isAppUser) {
				continue;
			}
			
			DataRow dR = dVAll.Table.NewRow();
            dR["uid"]          = fb.uid;
			dR["name"]         = fb.name;
			dVAll.Table.Rows.Add(dR);
		}
		
		return dVAll;
	}
	
	public void userSelectedInInviteBOx(string uid) {
		DebugManager.Log(this, " userSelectedInInviteBOx(string "+uid +")");
	}
	
	/// <summary>
	/// Sends the invite dialog to non-app users with no gift data; the result goes to
	/// fbFriendsBoxInviteHandler.
	/// </summary>
	public void fbFriendsBoxClickInvite() {
		DebugManager.Log(this, "fbFriendsBoxClickInvite()");
        AppRequestManager.instance.sendAppRequest("Crazy Hedgy", null, "app_non_users", "Play Crazy Hedgy!", string.Empty, fbFriendsBoxInviteHandlerEvent);
	}
	
	
	/// <summary>
	/// Only records the reported count; saving it happens when the invite page is opened, but
	/// premium is granted here as soon as the count reaches 3.
	/// </summary>
	void successfullyInvitedFriends(int count) {
		DebugManager.Log(this, "successfullyInvitedFriends(int "+count+")");
		DebugManager.Log(this, "saved: " + successfullyInvitedFriendsCount + " new: " + count);
		
		newInvitedFriendscount = count;
		
		if(successfullyInvitedFriendsCount < count) {
			DebugManager.Log(this, "da gibts was neues");
			
		}
		if(count >= 3) {
			PremiumAccount.GivePremium();
		}
		
	}
	
	/// <summary>
	/// Reads the "to" list from the dialog's JSON result and removes duplicates before handing the
	/// ids on; for example ["1","2","1"] becomes ["1","2"]. A result without "to" is ignored.
	/// </summary>
	void fbFriendsBoxInviteHandler(FBResult result) {
		Debug.Log("fbFriendsBoxInviteHandler result: " +result.Text);
		DebugManager.Log(this, "fbFriendsBoxInviteHandler() result: " +result.Text);
		Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;	
		if(dict != null && dict.ContainsKey("to")) {
			List<object> uids =dict["to"] as List<object>;
			List<string> uidsString = new List<string>();
			foreach(object o in uids) {
				if(! uidsString.Contains(o.ToString())) {
					uidsString.Add(o.ToString());
				}
			}
			foreach(string uid in uidsString) {
				DebugManager.Log(this,"uid: "+uid);
			}
			ChFriendInvite.instance.friendsInvited(uidsString);
		}
	}
	
	/// <summary>
	/// Commits a larger reported invite count to storage, saving resources first, then shows the
	/// stored count in the map.
	/// </summary>
	public void openFbFriendsPageInvite() {
		DebugManager.Log(this, "openFbFriendsPageInvite()");
		UILabel fbBoxInviteLabel = ObjectManager.getGameObject("fbBoxInviteLabel").GetComponent<UILabel>();
		fbBoxInviteLabel.alpha = 0;
		bool giveReward = false;
		
		
		if(successfullyInvitedFriendsCount < newInvitedFriendscount) {
			ResourceManager.instance.saveResources();	
			successfullyInvitedFriendsCount = newInvitedFriendscount;
			ValueManagerIO.instance.SetValue("successfullyinvitedfriends", successfullyInvitedFriendsCount);
			ValueManagerIO.instance.SaveValues();
			
		}
		
		GameObject.FindGameObjectWithTag("gameMapManager").GetComponent<gameMapManager>().setInviteCount(successfullyInvitedFriendsCount);
		setIosButtonMsgCount();
		
		if(giveReward) {
			fbBoxInviteLabel.text = "Du hast eine Belohnung erhalten!";
			GuiAction.FadeIn(fbBoxInviteLabel.gameObject, 0.5f);
		}
	}
	
	
	
	
	/// <summary>
	/// Builds the message grid: first one row per gift request, then one row per entry of a freshly
	/// built last-played list. Among gift rows, the request being answered and any later row with
	/// the same sender and gift code are hidden; for example a second "g_kit" from the same uid is
	/// added but hidden.
	/// </summary>
	public void openFbFriendsPageMsg() {
		DebugManager.Log(this, "openFbFriendsPageMsg()");
		
		
		
		List<string> msgFiltered = new List<string>();
		
		
		DataSet dSAll       = new DataSet();
		dSAll.Tables.Add(new DataTable());
		dSAll.Tables[0].Columns.Add(new DataColumn("uid"));
		dSAll.Tables[0].Columns.Add(new DataColumn("name"));
		dSAll.Tables[0].Columns.Add(new DataColumn("text"));
		dSAll.Tables[0].Columns.Add(new DataColumn("type"));
		dSAll.Tables[0].Columns.Add(new DataColumn("giftType"));
		dSAll.Tables[0].Columns.Add(new DataColumn("requestId"));
		dSAll.Tables[0].Columns.Add(new DataColumn("daysSinceLastPlay"));
		dSAll.Tables[0].Columns.Add(new DataColumn("gridViewHide", typeof(bool)));
		dSAll.Tables[0].Columns.Add(new DataColumn("premiumuser", typeof(bool)));
		
		
		DataView dVAll = new DataView(dSAll.Tables[0]);
		
		
		foreach(fbRequest fbr in newRequests.Values) {
			if(fbr.data == "g_kit" || fbr.data == "a_kit" || fbr.data == "g_glove") {
				DataRow dR = dVAll.Table.NewRow();
				dR["gridViewHide"] = false;
				dR["name"]         = fbr.fromName;
				dR["uid"]          = fbr.fromUid;
				dR["requestId"]    = fbr.requestId;
				dR["type"]         = "gifts";
				dR["giftType"]     = fbr.data;
				Debug.Log("from: "+fbr.fromName +" formID: "+fbr.fromUid+" CHFriendsLevelData.instance.IsPremiumUser(fbr.fromUid): "+CHFriendsLevelData.instance.IsPremiumUser(fbr.fromUid));
				dR["premiumuser"]  = CHFriendsLevelData.instance.IsPremiumUser(fbr.fromUid);
				
				
				if(fbr.data == "g_kit")  { 
					dR["text"]         = langManager.instance.getText("socialText", "g_kit");
				}
				if(fbr.data == "a_kit")  {
					dR["text"]         = langManager.instance.getText("socialText", "a_kit");
				}
				if(fbr.data == "g_glove")  {
					dR["text"]         = langManager.instance.getText("socialText", "g_glove");
				}
				
				if(fbr.requestId == answerRequestId){
					dR["gridViewHide"] = true;
				}				
				else if(msgFiltered.Contains(fbr.fromUid+"_"+fbr.data)) {
					dR["gridViewHide"] = true;
				}
				else {
					msgFiltered.Add(fbr.fromUid+"_"+fbr.data);
				}
				
				
				
				dVAll.Table.Rows.Add(dR);
			}
		}
		
		// Recomputed here instead of using lastPlayedData, so ages reflect the current time; the
		// hide flag from that list carries over.
		DataView lastPlayed = lastPlayedList();		
		
		foreach(DataRowView row in lastPlayed) {
			
			
			DataRow dR = dVAll.Table.NewRow();
			dR["gridViewHide"] = (bool)row["gridViewHide"];
			dR["name"]         = row["name"].ToString();
			dR["uid"]          = row["uid"].ToString();
			dR["requestId"]    = "none";
			dR["type"]         = "lasts";
			dR["giftType"]     = "none";
			dR["daysSinceLastPlay"]  = row["daysSinceLastPlay"].ToString();
			dR["text"]         = "hat lange nicht mehr gespielt. Schenke ihm was!";
			dR["premiumuser"]  = CHFriendsLevelData.instance.IsPremiumUser(row["uid"].ToString());
			
			dVAll.Table.Rows.Add(dR);
			
			
		}
		
		DataView dV = dVAll;
		
		GameObject.FindGameObjectWithTag("gameMapManager").GetComponent<gameMapManager>().getMsgGrid().setDataAndCreate(dV);
		setIosButtonMsgCount();
	}
	
	/// <summary>
	/// Applies the reward for a gift (one life for "g_kit", golden gloves for "g_glove"; "a_kit"
	/// gives nothing), marks every request from that sender with the same data as done, removes the
	/// matching entries from newRequests and redraws the message grid.
	/// </summary>
	public void takeGift(string requestId) {
		DebugManager.Log(this, "takeGift(string "+requestId+")");
		if(requestId.notNullOrEmpty()) {
			fbRequest fbr = AppRequestManager.instance.getRequestById(requestId);
			
			if(fbr != null) {
				switch(fbr.data) {
				case "g_kit":
					LifeManager.instance.AddLife(1);
					break;
				case "g_glove":
					ValueManagerIO.instance.SetValue("useGoldenGloves", 1);
					ValueManagerIO.instance.SaveValues();
					break;
				}
				AppRequestManager.instance.MarkAllFromUserAndDataAsDone(fbr.fromUid,fbr.data);
				
				
				
				
				// Ids are gathered first and removed afterwards because a dictionary cannot change
				// while it is being enumerated.
				List<string> toDelete = new List<string>();
				foreach(fbRequest newR in newRequests.Values) {
					if(newR.fromUid == fbr.fromUid && newR.data == fbr.data && ! toDelete.Contains(newR.requestId)) {
						toDelete.Add(newR.requestId);
					}
				}
				foreach(string s in toDelete) {
					if(newRequests.ContainsKey(s)) {
						newRequests.Remove(s);
					}
				}
				
				
				openFbFriendsPageMsg();
			}
		}
	}
	/// <summary>
	/// "NONE" means no request is being answered; any other value is the id whose answer is in
	/// flight.
	/// </summary>
	string answerRequestId = "NONE";
	
	/// <summary>
	/// Sets the recipient and the answered id before sendGift so that appRequestResult can mark the
	/// request done; the grid is redrawn at once with that request hidden.
	/// </summary>
	public void answerGiftRequest(string requestId) {
		DebugManager.Log(this, "takeGift(string "+requestId+")");
		if(requestId.notNullOrEmpty()) {
			fbRequest fbr = AppRequestManager.instance.getRequestById(requestId);
			
			if(fbr != null) {
				uidForGift = fbr.fromUid;
				answerRequestId = fbr.requestId;
				sendGift("g_kit");
				openFbFriendsPageMsg();
			}
		}
	}
	
	public void openFbFriendsPageScore() {
		DebugManager.Log(this, "openFbFriendsPageScore()");
		DataView dV = getTotalScoreList();
		
		if(dV != null) {
			dV.Sort = "totalScore DESC";
			GameObject.FindGameObjectWithTag("gameMapManager").GetComponent<gameMapManager>().getScoreGrid().setDataAndCreate(dV);
		}
		
		setIosButtonMsgCount();
	}
	
	
	/// <summary>
	/// Asks all friends for a kit; lastGift is set by hand because sendGift is bypassed.
	/// </summary>
	public void askFriendsFromDbox() {
		lastGift = "a_kit";
		AppRequestManager.instance.sendAppRequest("CrazyHedgy!", null, null, "Bitte Bitte ein Medikit!!", "a_kit", appRequestResultEvent);
	}
	
	/// <summary>
	/// Reused for every post and cleared first, so the post carries only the current values.
	/// </summary>
	Dictionary<string, object> dataForProgressObject = new Dictionary<string, object>();
	
	/// <summary>
	/// Posts nothing unless the session is valid and publish permission was granted; premium status
	/// is sent as the text "true" or "false".
	/// </summary>
	public void PostLevelScore(int score, int totalScore, int level) {
		DebugManager.Log(this, "postLevelScore(int "+score+",int "+totalScore+")");
		if(! SocialNetworkingInterface.instance.isSessionValidAndFacebookActivatedByUser()) { return;}
		if(! SocialNetworkingInterface.instance.ogPermissions.Contains("publish_actions")) { return; }
		
		DebugManager.Log(this, "postLevelScore(int "+score+",int "+totalScore+")");
		
		dataForProgressObject.Clear();
		dataForProgressObject.Add("count", score);
		dataForProgressObject.Add("level", level);
		dataForProgressObject.Add("totalscore", totalScore);
		string prem = "false";
		if(PremiumAccount.IsPremiumUser()) {
			prem = "true";
		}
		dataForProgressObject.Add("premiumuser", prem);
		OpenGraphManager.instance.registerUserOwnedObject(false, OpenGraphManager.privacy.FRIENDS, "collectGem", "Gems", dataForProgressObject, false);
	}
	
	
	/// <summary>
	/// After the progress object is registered, reloads the me user's objects so the score lists
	/// see the new entry.
	/// </summary>
	private void UserOwnedObjectRegistrationSucceeded(string name) {
		if(name == "collectGem") {
			fbFriend meUser = FacebookFriends.instance.GetMeUser();
			if(meUser != null) {
				meUser.GetUserObjects();
			}
		}
	}
	
	private void StoryPostSucceeded(string name) {
		Debug.Log("StoryPostSucceeded: "+name);
		if(name == "collectGem") {
			fbFriend meUser = FacebookFriends.instance.GetMeUser();
			if(meUser != null) {
				meUser.GetUserObjects();
			}	
		}
	}
	
	
	
	
	/// <summary>
	/// One row per app user, the me user included and flagged. A friend with objects is skipped
	/// when there are none or the first row's totalscore is null; an empty value is written back as
	/// "0" in the friend's own view. After sorting, the top totalscore is taken; users without
	/// objects get 0.
	/// </summary>
	DataView getTotalScoreList() {
		DebugManager.Log(this, "getTotalScoreList()");
		DataSet dSAll       = new DataSet();
		dSAll.Tables.Add(new DataTable());
		dSAll.Tables[0].Columns.Add(new DataColumn("uid"));
		dSAll.Tables[0].Columns.Add(new DataColumn("name"));
		
		dSAll.Tables[0].Columns.Add(new DataColumn("totalScore", typeof(int)));
		dSAll.Tables[0].Columns.Add(new DataColumn("gridViewHide", typeof(bool)));
		
		dSAll.Tables[0].Columns.Add(new DataColumn("premiumuser", typeof(bool)));
		dSAll.Tables[0].Columns.Add(new DataColumn("isMe", typeof(bool)));
		
		DataView dVAll = new DataView(dSAll.Tables[0]);
		string ogObjectIdLocal = string.Empty;
		foreach(fbFriend fb in FacebookFriends.instance.fbFriends.Values) {
			
			if(! fb.isAppUser) {
				continue;
			}
			
			DataRow dR = dVAll.Table.NewRow();
			
			dR["isMe"]  = false;
			if(fb.isMe) {
				dR["isMe"]  = true;
			}
			
			dR["gridViewHide"] = false;
			dR["uid"]          = fb.uid;
			dR["name"]         = fb.name;
			
			
			dR["premiumuser"] = CHFriendsLevelData.instance.IsPremiumUser(fb.uid);
			
			
			if(fb.objectData != null) {
				
				DataView dV = fb.objectData;
				if(dV.Count == 0) { continue;}
				if(dV[0]["totalscore"] == null) { continue; }
				if(dV[0]["totalscore"].ToString() == string.Empty) {
					dV[0]["totalscore"] = "0";
				}
				DebugManager.Log(this, "totalscore = " + dV[0]["totalscore"].ToString());
				
				
				if(dV.Count != 0 && dV.Table.Columns.Contains("totalscore")) {
					// Sorting changes the order of the friend's shared objectData view, not a
					// copy.
					dV.Sort = "totalscore DESC";
					dR["totalScore"]         = int.Parse(dV[0]["totalscore"].ToString());
					
					if(fb.isMe && dV.Table.Columns.Contains("ogObjectId")) {
						ogObjectIdLocal = dV[0]["ogObjectId"].ToString();	
					}
					
				}
				else {
					dR["totalScore"]         = 0;
				}
				
			}
			else {
				dR["totalScore"]         = 0;
			}
			
			dVAll.Table.Rows.Add(dR);
		}
		
		DebugManager.Log(this, "getTotalScoreList()   -   end");
		return dVAll;
	}
	
	public int getNewRequestCount() {
		return newRequests.Count;
	}
	
	
	
	
	/// <summary>
	/// The index is zero-based, so index 0 gives the gift key "dailyInvite1".
	/// </summary>
	public void userClickedInviteDailyGift(int index) {
		DebugManager.Log(this, "userClickedInviteDailyGivt(int " + index + ")");
		DailyGiftManager.instance.GiveDailyGift("dailyInvite"+(index+1).ToString());
		GameObject.FindGameObjectWithTag("gameMapManager").GetComponent<gameMapManager>().hideDailyGift(index);
	}
	
	void giftsCheckedAfterTimeReceived() {
		setIosButtonMapCount();
	}
	
	public void fbFriendsViewClosed() {
		setIosButtonMapCount();
	}
	
	public void ShowNativeLeaderboard() {
		GameServiceManager.instance.ShowNativeLeaderboard("crazyhedgy_story");
	}
}
