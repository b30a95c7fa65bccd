/*
 * Keeps a saved list of Facebook app requests for the player and sends new ones. Requests are
 * fetched from the Graph API (me?fields=apprequests) when the me user loads, when Reload is
 * called, on each tick of a repeating timer while the gameMap level is loaded, and on resume into
 * gameMap. Ids not seen before are merged into the requests dictionary, which is then written to
 * P31Prefs and announced through newRequestsAvailableEvent. Marking a request done sets its flag,
 * asks the request to delete itself using the me user id from FacebookFriends, and saves again.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using Facebook;
using Facebook.MiniJSON;

namespace pririTo
{
	public class AppRequestManager : Singleton<AppRequestManager> 
	{
		private System.Action<FBResult> callBackEvent;
		public System.Action<string, object> openGraphRequestCompletionHandlerEvent;
		/// <summary>
		/// Static, so listeners can subscribe before the singleton exists; it is raised by
		/// sendNewEvent and once more at the end of loading saved data.
		/// </summary>
		public static System.Action newRequestsAvailableEvent;
		
		public bool checkRequestsOnMeUserLoaded;

		public string[] validDataKeys;
		
		/// <summary>
		/// Keyed by request id with any Graph suffix after '_' removed. A later fetch never
		/// overwrites an entry, so a done flag set here survives.
		/// </summary>
		public Dictionary<string, fbRequest> requests = new Dictionary<string, fbRequest>();
		private List<string> validDataKeysList = new List<string>();
		
		private Timer requestTimer;

		private void OnEnable()
		{
			SocialNetworkingInterface.MeUserLoadedEvent += meUserLoaded;
		}
		
		private void OnDisable()
		{
			SocialNetworkingInterface.MeUserLoadedEvent -= meUserLoaded;
		}
		
		private void Awake()
		{
			Init();
		}

		public override void Init()
		{
			// Runs once; later calls return at once, so the timer and the loaded data are not
			// rebuilt.
			if(initialized) return;
			DebugManager.Log(this, "Init!!");
			DontDestroyOnLoad(this);
			initialized = true;
			// The timer does nothing until Reload sets it active, because FixedUpdate only
			// advances it while Active.
			requestTimer = new Timer("requestTimer", 0, 25, false, Enums.Update.None);

			foreach(string str in this.validDataKeys){
				validDataKeysList.Add(str);
			}
			validDataKeysList.Add("N");
			
			this.loadPlayerPrefsData();
		}
		
		void OnApplicationPause(bool pause)
		{
			// Only a resume (pause false) while gameMap is loaded triggers a fetch and restarts
			// the timer.
			if(!pause && Application.loadedLevelName == "gameMap"){
				this.Reload();
			}
		}

		/// <summary>
		/// Fetches at once, then starts the periodic timer from zero, so the next fetch comes a
		/// full period later.
		/// </summary>
		public void Reload()
		{
			getApprequestsViaOpenGraph();
			requestTimer.Active = true;
			requestTimer.ResetTimer();
		}

		void FixedUpdate()
		{
			if(requestTimer.Active){
				requestTimer.AddFixedDeltaTime();
				if(requestTimer.HasTimerFinished()){
					// The timer keeps running in other levels but only fetches in gameMap; it is
					// reset either way.
					if(Application.loadedLevelName == "gameMap"){
						getApprequestsViaOpenGraph();
					}
					requestTimer.ResetTimer();
				}
			}
		}

		/// <summary>
		/// Rebuilds requests from the string written by savePlayerPrefsData. Entries are split on
		/// '|' and fields on ';' in the order id, from uid, from name, message, data, done, with
		/// 'N' meaning empty. For example "r1;u2;N;N;lives;0" gives request r1 from u2 with data
		/// lives, not done. Each entry needs six fields or the indexing throws. An entry with an
		/// empty from uid is rebuilt with the id-only constructor, and ids already present are
		/// skipped.
		/// </summary>
		private void loadPlayerPrefsData(){
			if(P31Prefs.hasKey("AppRequestManager-Data")){
				DebugManager.Log(this, "LoadString: " + P31Prefs.getString("AppRequestManager-Data"));

				if(P31Prefs.getString("AppRequestManager-Data").isNullOrEmpty()) return;
				
				string[] array = P31Prefs.getString("AppRequestManager-Data").Split('|');
				foreach(string str in array){
					string[] strData = str.Split(';');
					
					string requestId = strData[0];
					string fromId = string.Empty;
					if(strData[1] != "N") fromId = strData[1];
					string fromName = string.Empty;
					if(strData[2] != "N") fromName = strData[2];
					string msg = string.Empty;
					if(strData[3] != "N") msg = strData[3];
					string data = string.Empty;
					if(strData[4] != "N") data = strData[4];
					bool done = false;
					if(strData[5] == "1") done = true;
					
					if(!requests.ContainsKey(requestId)){
						if(fromId.isNullOrEmpty()){
							requests.Add(requestId, new fbRequest(requestId));
						}else{
							requests.Add(requestId, new fbRequest(requestId, fromId, fromName, msg, data, done));
						}
					}
				}
			}
			DebugManager.Log(this,  "loadP31PrefsData   count: " + requests.Count );
			this.sendNewEvent();
			if(newRequestsAvailableEvent != null) newRequestsAvailableEvent();
		}

		public void DelteRequestFromList(string requestId)
		{
			if(requests.ContainsKey(requestId)){
				requests.Remove(requestId);
				savePlayerPrefsData();
			}
		}
		
		/// <summary>
		/// Writes every request in the format loadPlayerPrefsData reads and flushes it at once. For
		/// a done request, name, message and data are written as 'N', so only id, sender and the
		/// flag are kept; for example a done request r1 from u2 is saved as "r1;u2;N;N;N;1".
		/// indicator only decides whether a '|' goes before an entry.
		/// </summary>
		public void savePlayerPrefsData(){
			DebugManager.Log(this, "saveP31PrefsData");
			int indicator = 0;
			string saveString = string.Empty;
			foreach(fbRequest req in requests.Values){
				if(indicator != 0) saveString += "|";
				
				saveString += req.requestId;
				saveString += ";";
				if(req.fromUid.isNullOrEmpty()){
					saveString += "N";
				}else{
					saveString += req.fromUid;
				}
				saveString += ";";
				if(req.fromName.isNullOrEmpty() || req.done) {
					saveString += "N";
				}else{
					saveString += req.fromName;
				}
				saveString += ";";
				if(req.msg.isNullOrEmpty() || req.done){
					saveString += "N";
				}else{
					saveString += req.msg;
				}
				saveString += ";";
				if(req.data.isNullOrEmpty() || req.done){
					saveString += "N";
				}else{
					saveString += req.data;
				}
				saveString += ";";
				if(req.done){
					saveString += "1";
				}else{
					saveString += "0";
				}
				
				indicator ++;
			}
			P31Prefs.setString("AppRequestManager-Data", saveString);
			P31Prefs.synchronize();
		}


		public void processLaunchUrl(string launchUrl)
		{

		}

		public Dictionary<string, fbRequest> getAllRequests()
		{
			return  this.requests;
		}
		
		/// <summary>
		/// Returns a fresh dictionary of requests not yet done, but the fbRequest objects are
		/// shared with requests, so changing one changes the stored entry.
		/// </summary>
		public Dictionary<string, fbRequest> getNewRequests()
		{
			Dictionary<string, fbRequest> newRequests = new Dictionary<string, fbRequest>();
			foreach(fbRequest req in requests.Values){
				if(req.done == false && !newRequests.ContainsKey(req.requestId)) {
					newRequests.Add(req.requestId, req);
				}
			}
			return newRequests;
			
		}
		
		public fbRequest getRequestById(string requestId)
		{
			if(requests.ContainsKey(requestId))
				return requests[requestId];
			return null;
		}
		
		/// <summary>
		/// DeleteAppRequest runs even for an unknown id; it then only saves, and only when no me
		/// user is loaded.
		/// </summary>
		public void markRequestAsDoneById(string requestId)
		{
			if(requests.ContainsKey(requestId))
				requests[requestId].done = true;
			DeleteAppRequest(requestId);
			this.savePlayerPrefsData();
		}
		
		/// <summary>
		/// Matches on sender alone: every request from fromId is flagged and deleted, then the list
		/// is saved.
		/// </summary>
		public void MarkAllFromUserAsDone(string fromId){
			foreach(fbRequest req in requests.Values){
				if(req.fromUid == fromId){
					req.done = true;
					DeleteAppRequest(req.requestId);
				}
			}
			this.savePlayerPrefsData();
		}

		public void MarkAllFromUserAndDataAsDone(string fromId, string data){
			int entrys = 0;
			foreach(fbRequest req in requests.Values){
				if(req.fromUid == fromId && req.data == data){
					req.done = true;
					DeleteAppRequest(req.requestId);
					entrys ++;
				}
			}
			Debug.Log("MarkAllFromUserAndDataAsDone ... entrys: "+ entrys);
			this.savePlayerPrefsData();
			sendNewEvent();
		}
		
		/// <summary>
		/// Neither saves nor removes entries; it only repeats the delete call for each request
		/// already flagged done.
		/// </summary>
		public void DeleteAllDoneRequests(){
			foreach(fbRequest req in requests.Values){
				if(req.done == true){
					DeleteAppRequest(req.requestId);
				}
			}
		}

		/// <summary>
		/// Sends one request through FB.AppRequest. An empty 'to' gives an empty recipient array;
		/// the single filters string is wrapped in a list, no ids are excluded and at most 100
		/// recipients are allowed. The callback is kept in one field, so a second send before the
		/// first reply replaces it.
		/// </summary>
		public void sendAppRequest(string title, string to, string filters, string msg, string dataString, System.Action<FBResult> callback)
		{
			DebugManager.Log(this, "Sending appRequest to: " + to + " msg: " + msg + " data: " + dataString);
			callBackEvent = callback;

			string[] toStringArray;
			if(to.notNullOrEmpty()){ 
				toStringArray = new string[1];
				toStringArray[0] = to;
			}else{
				toStringArray = new string[0];
			}

			List<object> filtersStringArray = new List<object>();
			filtersStringArray.Add(filters);

			FB.AppRequest(msg, toStringArray, filtersStringArray, new string[]{}, 100, dataString, title, AppRequestDelegate);
		}
		
		/// <summary>
		/// The caller's callback runs only when there is no error. A cancel is detected by the
		/// result text containing 'canceled' or 'cancelled'; any other successful text is broadcast
		/// as completed, and an error as AppRequestError.
		/// </summary>
		void AppRequestDelegate (FBResult result)
		{
			Debug.Log("AppRequestDelegate error: "+ result.Error);
			Debug.Log("AppRequestDelegate text: "+ result.Text);
			if(result.Error == null){
				if(callBackEvent != null) callBackEvent(result);

				if(result.Text.Contains("canceled") || result.Text.Contains("cancelled")){
					Messenger.Broadcast<string>(EventName.Facebook.AppRequestCancelled, result.Text);
					DebugManager.Log(this, "AppRequestCancelled");
				}else{
					DebugManager.Log(this, "AppRequestDelegate: "+result.Text);
					Messenger.Broadcast<string>(EventName.Facebook.AppRequestCompleted, result.Text);
				}
			}else{
				DebugManager.Log(this, "AppRequestDelegate: "+result.Error);
				Messenger.Broadcast<string>(EventName.Facebook.AppRequestError, result.Error);
			}
		}
		
		public void dialogCompletedWithUrl(string result)
		{
			
		}
		
		public void dialogFailed(P31Error resultError)
		{
			
		}

		/// <summary>
		/// Removes only the saved copy; the requests dictionary in memory is left as it is.
		/// </summary>
		public void clearPlayerPrefs(){
			if(P31Prefs.hasKey("AppRequestManager-Data"))
				P31Prefs.removeObjectForKey("AppRequestManager-Data");
		}

		/// <summary>
		/// In development mode it logs every request first, then raises newRequestsAvailableEvent
		/// when it has listeners.
		/// </summary>
		public void sendNewEvent(){
			if(Preferences.instance.development.developmentMode){
				Debug.Log("sendNewEvent requests");
				foreach(fbRequest req in requests.Values){
					Debug.Log("id: "+ req.requestId +" from: "+ req.fromUid + "_" + req.fromName +" data: "+ req.data +" done: "+ req.done);
				}
			}
			
			if(newRequestsAvailableEvent != null) newRequestsAvailableEvent();
		}
		
		private void meUserLoaded()
		{
			DebugManager.Log(this, "meUserLoaded()");
			if(checkRequestsOnMeUserLoaded){
				getApprequestsViaOpenGraph();
			}
		}
		
		/// <summary>
		/// Does nothing unless Facebook is usable; the reply goes to getMeRequestsHandler.
		/// </summary>
		public void getApprequestsViaOpenGraph()
		{
			if(SocialNetworkingInterface.instance.isFacebookUseable()){
				FB.API("me?fields=apprequests", HttpMethod.GET, getMeRequestsHandler, new Dictionary<string, string>());
			}
		}

		/// <summary>
		/// With no me user loaded (getMeUid returns empty) it only saves the local list. The entry
		/// is never removed from requests here; DelteRequestFromList does that.
		/// </summary>
		public void DeleteAppRequest(string reqId)
		{
			if(FacebookFriends.instance.getMeUid() == string.Empty){
				savePlayerPrefsData();
				return;
			}

			if(requests.ContainsKey(reqId)){
				requests[reqId].DeleteRequest(FacebookFriends.instance.getMeUid());
			}
			
		}
		
		void getMeRequestsHandler(FBResult result)
		{
			DebugManager.Log(this,  "getMeRequestsHandler()");
		
			// The result's error is not checked; text that does not parse to a dictionary is
			// ignored.
			var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
			if(dict != null && dict.ContainsKey("apprequests")){
				Dictionary<string, object> appReqData = dict["apprequests"] as Dictionary<string, object>;
				if(appReqData.ContainsKey("data")){
					
					List<object> reqData = appReqData["data"] as List<object>;
					bool allow = true;
					
					foreach(System.Object reqObj in reqData){
						allow = true;
						DebugManager.Log(this,  "--");
						
						Dictionary<string, object> request = reqObj as Dictionary<string, object>;
						
						string requestId = string.Empty;
						if(request.ContainsKey("id")){
							// Only the part before the first '_' is kept, so "111_222" becomes
							// "111".
							requestId = request["id"].ToString().Split('_')[0];
						}
						
						string fromId = string.Empty;
						string fromName = string.Empty;
						if(request.ContainsKey("from")){
							Dictionary<string, object> fromObj = request["from"] as Dictionary<string, object>;
							
							if(fromObj.ContainsKey("id"))
								fromId = fromObj["id"].ToString();
							
							if(fromObj.ContainsKey("name"))
								fromName = fromObj["name"].ToString();
						}
						
						string data = string.Empty;
						if(request.ContainsKey("data"))
							data = request["data"].ToString();
						
						string msg = string.Empty;
						if(request.ContainsKey("message"))
							msg = request["message"].ToString();
						
						if(!requests.ContainsKey(requestId) && allow){
							DebugManager.Log(this,  "id: " + requestId + " from: " + fromId + " " + fromName + " data: " + data);
							// New entries store the literal 'N' as message, which the save format
							// reads back as empty.
							requests.Add(requestId, new fbRequest(requestId, fromId, fromName, "N", data, false));
						}
					}
					// Saves and notifies after the whole list, even when nothing new was added.
					this.savePlayerPrefsData();
					this.sendNewEvent();
				}
			}
		}
	}
}
