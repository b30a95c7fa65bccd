/*
 * Runs the Facebook session for the game: SDK start-up, login, logout, the permission list and a
 * server-time query. A user activation flag and an askedForPublish flag persist through HardDisk.
 * Init loads them, applies alwaysOn and alwaysOff, then starts the SDK, whose init callback runs
 * Login(true) to resume or drop an existing session. An explicit login goes through
 * LoginAndActivate, Login(false) and LoginDelegateForActivation, which sets the activation flag
 * and loads permissions. Outcomes are announced both through static Action events and Messenger
 * broadcasts, and a missing basic permission forces a logout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Facebook;
using Facebook.MiniJSON;

namespace pririTo {
	public class SocialNetworkingInterface : Singleton<SocialNetworkingInterface>, IResetable {

		/// <summary>
		/// Permissions requested on an explicit login, joined with commas, with publish_actions
		/// possibly appended.
		/// </summary>
		public String [] permissions;
		/// <summary>
		/// alwaysOn forces activation on load and alwaysOff forces deactivation; when both are set,
		/// alwaysOff wins because it is applied last.
		/// </summary>
		public bool alwaysOn = false;
		public bool alwaysOff = false;
		public string fbAction;
		public string fbObject;
		public string[] fbDataKeys;
		/// <summary>
		/// Granted permissions collected by GetPermissionsListHandler; entries are only added there
		/// and the list is emptied only in Logout. OpenGraphManager reads it to decide whether
		/// publish_actions must be requested.
		/// </summary>
		public List<string> ogPermissions = new List<string> ();
		
		public bool getObjectPostTime;
		/// <summary>
		/// Set by getFacebookServerTime and read by serverTimeHandler; a second request made before
		/// the first answer arrives replaces both the handler and the conversion flag, so both
		/// answers go to the latest handler.
		/// </summary>
		public Action<DateTime> timeHandler;

		/// <summary>
		/// In-memory copy of the persisted facebookActivatedByUser key; ActivateFacebook and
		/// DeactivateFacebook always change both together.
		/// </summary>
		private bool facebookActivatedByUser;
		private HardDisk hardDisk = new HardDisk ("SocialNetworkingInterface", Enums.Encryption.InHouse);

		public static Action LoginSuccessfullyEvent;
		public static Action LoginFailedEvent;
		public static Action LogoutEvent;
		public static Action MeUserLoadedEvent;
		public static Action MeUserDataLoadedEvent;

		private bool convertToGTM;
		/// <summary>
		/// Stored by the callback overload of GetPermissionsList and kept afterwards, so later
		/// permission loads, including those started without a callback, invoke it again.
		/// </summary>
		Action<List<string>> permissionCallback;


		void OnEnable(){
			Messenger.AddListener(EventName.ResetGame.OnGameReset, OnGameReset);
		}
		
		void OnDisable(){
			Messenger.RemoveListener(EventName.ResetGame.OnGameReset, OnGameReset);
		}
		
		void Start () {
			Init ();
		}

		/// <summary>
		/// A game reset clears the activation and closes the SDK session without raising
		/// LogoutEvent or any login broadcast.
		/// </summary>
		void OnGameReset() {
			DeactivateFacebook ("OnGameReset");
			FB.Logout ();
		}
		
		public override void Init() {
			if (initialized)
				return;

			initialized = true;
			DontDestroyOnLoad (this);

			// Stored state is loaded before FB.Init so the activation flag is known when
			// InitDelegate runs Login(true).
			hardDisk.Load ();
			loadPlayerPrefsData ();

			FB.Init(InitDelegate, null, null);
		}

		/// <summary>
		/// Login.
		/// </summary>
		/// <param name="fromFlow">If set to <c>true</c> from flow.</param>
		private void Login (bool fromFlow) {
			Debug.Log ("Login(bool " + fromFlow + ")");
			Messenger.Broadcast (EventName.Facebook.LoginStarted);

			string perms = string.Empty;
			bool first = true;

			// Joins permissions with commas, e.g. [public_profile, user_friends] gives
			// public_profile,user_friends.
			foreach (String perm in permissions) {
				if (first)
					first = false;
				else
					perms += ",";

				perms += perm;
			}

			/*
			 * ask if user accepts permission to publish stuff
			 * 
			 * first handshake: no
			 * handshakes after user registration: yes, cos we dont want to message later on (facebook det)
			 */
			if ((hardDisk.GetData<int>("askedForPublish") == 0 || !fromFlow)) {

				// publish_actions is added on every explicit login, and on the flow path only
				// while askedForPublish is 0; the flag is written and saved whichever path
				// follows, and DeactivateFacebook resets it to 0.
				hardDisk.SetData<int>("askedForPublish", 1);
				hardDisk.Save();

				perms += ",publish_actions";
			}

			Debug.Log ("facebookActivatedByUser: " + facebookActivatedByUser + " cGlobals.isInternetReachable(): " + cGlobals.isInternetReachable() + "  FB.IsLoggedIn " + FB.IsLoggedIn + " perm: " + perms);
			// The flow path never opens a dialog. An activated, online user either keeps a live
			// session through StillInDelegate or has a stale one logged out, and a non-activated
			// user with a live session is logged out; an offline activated user is left untouched.
			if (fromFlow) {
				// activated and connected
				if (facebookActivatedByUser) {
					if (cGlobals.isInternetReachable ()) {

						// everything is fine
						if (FB.IsLoggedIn) {
							StillInDelegate ();
						} else {
							// deactivate & logout inaktive session
							Logout ();
						}
					}
				} else {
					// importend for receiving facebook messages; yes i know this is not clean but it works :?
					if (FB.IsLoggedIn)
						Logout ();
				}

			} else {
				// Explicit path: opens the login dialog with the joined permissions, and
				// LoginDelegateForActivation handles the answer.
				FB.Login(perms, LoginDelegateForActivation);
			}
		}

		public void GetPublishActionsPermission () {
			// Requests publish_actions alone; the handler does nothing with the result.
			FB.Login("publish_actions", GetPublishActionsPermissionHandler);
		}

		private void GetPublishActionsPermissionHandler (FBResult result) {

		}

		/// <summary>
		/// Logout this instance.
		/// </summary>
		public void Logout () {
			// Emptying ogPermissions makes later publish_actions checks start from nothing, and
			// LoginFailed is broadcast too, so listeners handle a logout like a failed login.
			ogPermissions.Clear ();
			FB.Logout();
			DeactivateFacebook ("Logout");
			if (LogoutEvent != null)
				LogoutEvent ();

			Messenger.Broadcast (EventName.Facebook.LoginFailed);
		}

		private void InitDelegate () {
			DebugManager.Log(this, "InitDelegate()");
			// ActivateApp is sent on every SDK start-up, before the stored session is examined.
			FB.ActivateApp();
			Login (true);
		}

		private void StillInDelegate () {
			// Treats a resumed session like a fresh login: raises the success event, reloads
			// permissions and broadcasts LoginSucceeded.
			Debug.Log ("login success! still in");

			if (LoginSuccessfullyEvent != null)
				LoginSuccessfullyEvent ();

			GetPermissionsList ();
			Messenger.Broadcast (EventName.Facebook.LoginSucceeded);
		}

		private void LoginDelegate(FBResult result) {
			if (result.Error == null) {
				bool login = false;
				
				var dict = Json.Deserialize(result.Text) as Dictionary<string, object> ;
				
				// is_logged_in arrives as a bool whose ToString is True, so a missing key or false
				// counts as failure.
				if (dict.ContainsKey ("is_logged_in") && dict["is_logged_in"].ToString () == "True")
					login = true;
				
				if (login) {
					Debug.Log ("login success!");
					// Only the event call is guarded by the null check; GetPermissionsList on the
					// same line runs on every successful login.
					if (LoginSuccessfullyEvent != null)
						LoginSuccessfullyEvent ();					GetPermissionsList ();
					Messenger.Broadcast (EventName.Facebook.LoginSucceeded);

				} else {
					// Only the event call is guarded; the LoginFailed broadcast on the same line
					// always runs in this branch, as in the error branch below.
					if (LoginFailedEvent != null)
						LoginFailedEvent ();						Messenger.Broadcast (EventName.Facebook.LoginFailed);
				}
			} else {
				if (LoginFailedEvent != null)
					LoginFailedEvent ();						Messenger.Broadcast (EventName.Facebook.LoginFailed);
			}
		}

		private void LoginDelegateForActivation(FBResult result) {
			if (result.Error == null) {
				bool login = false;

				var dict = Json.Deserialize(result.Text) as Dictionary<string, object> ;
				
				if (dict.ContainsKey ("is_logged_in") && dict["is_logged_in"].ToString () == "True")
					login = true;

				if (login) {
					Debug.Log ("login success!");
					// Unlike LoginDelegate, a successful login here persists the activation flag
					// before the events are raised.
					ActivateFacebook ();
					if (LoginSuccessfullyEvent != null)
						LoginSuccessfullyEvent ();
					GetPermissionsList ();
					Messenger.Broadcast (EventName.Facebook.LoginSucceeded);

				} else {
					if (LoginFailedEvent != null)
						LoginFailedEvent ();					Messenger.Broadcast (EventName.Facebook.LoginFailed);

				}
			} else {
				Debug.Log ("LoginDelegateForActivation Error:" );
				if (LoginFailedEvent != null)
					LoginFailedEvent ();				Messenger.Broadcast (EventName.Facebook.LoginFailed);
			}
		}

		public void GetMe() {
			FB.API("/me?fields=name,first_name,last_name,id,picture", HttpMethod.GET, GetMeHandler, new Dictionary<string,string>() );
		}

		private void GetMeHandler(FBResult result) {
			DebugManager.Log (this, " GetMeHandler(FBResult result) error: " + result.Error);
			if (result.Error != null) {
				DebugManager.LogError (this, "Error: " + result.Error);
				return;
			}

			IDictionary dict = Json.Deserialize(result.Text) as IDictionary;

			string name = string.Empty;
			string firstName = string.Empty;
			string lastName = string.Empty;
			string fbId = string.Empty;

			// name and id are read only as a pair, as are first and last name; if either key of a
			// pair is absent, both stay empty.
			if (dict.Contains("name") && dict.Contains ("id")) {
				name = dict ["name"].ToString();
				fbId = dict ["id"].ToString ();
			}

			if (dict.Contains("first_name") && dict.Contains ("last_name")) {
				firstName = dict ["first_name"].ToString();
				lastName = dict ["last_name"].ToString ();
			}

			string picture = string.Empty;
			// The picture URL is taken from picture.data.url when every level is present and
			// otherwise stays empty.
			if (dict.Contains ("picture")) {
				IDictionary picDict = dict ["picture"] as IDictionary;

				if (picDict.Contains ("data")) {
					IDictionary dataDict = picDict ["data"] as IDictionary;

					if (dataDict.Contains ("url")) {
						picture = dataDict ["url"].ToString ();
					}
				}
			}
			
			// The me-user joins FacebookFriends only with a non-empty name and id, yet
			// MeUserLoadedEvent fires either way once the response had no error.
			if ( name.notNullOrEmpty () && fbId.notNullOrEmpty () )
				FacebookFriends.instance.addMeUserToFriends (fbId, name, firstName, lastName, picture);

			if (MeUserLoadedEvent != null)
				MeUserLoadedEvent ();
		}
		
		public void getFacebookServerTime (bool convertToLocalTimeGMT, Action<DateTime> handler) {
			DebugManager.Log(this, "getFacebookServerTime");
			// When offline the handler is never called; fqlRequest with validSessionNeeded adds
			// the login and activation check, which also skips the handler.
			if (!cGlobals.isInternetReachable()) {
				return;
			}

			convertToGTM = convertToLocalTimeGMT;
			timeHandler = handler;

			// FQL now() yields server time in Unix seconds, which serverTimeHandler reads from
			// data[0].anon.
			OpenGraphManager.instance.fqlRequest("SELECT now() FROM link_stat WHERE url = '1.1'", serverTimeHandler, true);
		}

		public void serverTimeHandler(FBResult result) {
	
			// On error the stored handler is not called.
			if (result.Error != null) {
				DebugManager.LogError (this, "Error: " + result.Error);
				return;
			}

			string serverTime = string.Empty;
			var dict = Json.Deserialize( result.Text ) as Dictionary<string,object>;
			
			if (dict.ContainsKey("data")) {
				var dataDict = dict["data"] as List<object>;
				if (dataDict.Count != 0  && dataDict[0] != null) {

					var resDict = dataDict[0] as Dictionary<string,object>;
					
					if (resDict.ContainsKey("anon")) {
						serverTime = resDict["anon"].ToString ();
					}
				}
			}
			
			DateTime dateTime;
			dateTime = new DateTime ();
			// Without a usable anon value the handler still receives default(DateTime); with one,
			// the seconds are converted by hlpManager.time.TimeFromUnixTimestamp and then shifted
			// with ToLocalTime when conversion was asked for.
			if (serverTime.notNullOrEmpty())
				dateTime = hlpManager.time.TimeFromUnixTimestamp (int.Parse (serverTime));
			if (convertToGTM) 
				dateTime = dateTime.ToLocalTime ();
			
			if (timeHandler != null)
				timeHandler (dateTime);
		}

		/// <summary>
		/// Opens the login dialog for one extra permission; the caller's delegate receives the raw
		/// result.
		/// </summary>
		public void ReQuestPermission (string permission, FacebookDelegate callback) {
			Debug.Log ("ReQuestPermission");
			FB.Login(permission, callback);
		}

		public void GetPermissionsList () {
			FB.API("me/permissions", HttpMethod.GET, GetPermissionsListHandler);
		}

		/// <summary>
		/// Both overloads share GetPermissionsListHandler; this one also stores callback, replacing
		/// any earlier one.
		/// </summary>
		public void GetPermissionsList (Action <List<string>> callback) {
			this.permissionCallback = callback;
			FB.API("me/permissions", HttpMethod.GET, GetPermissionsListHandler);
		}

		private void GetPermissionsListHandler (FBResult result) {
			Debug.Log ("GetPermissionsListHandler");
			if (result.Error == null) {
				IDictionary dict = Json.Deserialize(result.Text) as IDictionary;

				if (dict.Contains ("data")) {
					List<object> perms  = dict ["data"] as List<object>;

					foreach (object permVal in perms) {
						IDictionary entry = permVal as IDictionary;
						// Each non-declined permission not yet listed is added; a declined one is
						// skipped but is not removed if it was listed earlier.
						if (entry != null &&
						    entry.Contains ("status") &&
						    entry.Contains ("permission") &&
						    entry ["status"].ToString () != "declined" &&
						    !ogPermissions.Contains (entry ["permission"].ToString ()))
								ogPermissions.Add (entry ["permission"].ToString ());
					}
				}
			}

			// Runs even when the request failed, so an error with an empty list leads to logout.
			// Both public_profile and user_friends are required; without them the user is
			// deactivated and logged out, and the stored callback is not called.
			if (!ogPermissions.Contains ("public_profile") || !ogPermissions.Contains ("user_friends")) {
				Debug.Log ("Logout Because no basic permissions!");
				DeactivateFacebook ("no permissions");
				Logout ();
				return;
			} else {
				Debug.Log ("BroadCast Event EventName.Facebook.UserAcceptedBasicPermissions");
				Messenger.Broadcast (EventName.Facebook.UserAcceptedBasicPermissions);
			}

			// Reached only with the basic permissions present; the callback receives the live
			// ogPermissions list itself.
			if (permissionCallback != null)
				permissionCallback (ogPermissions);
		}

		/// <summary>
		/// IResetable reset: same effect as OnGameReset, clearing activation and closing the
		/// session without events.
		/// </summary>
		public void ResetObject() {
			DeactivateFacebook ("reset Object");
			FB.Logout ();

		}

		/// <summary>
		/// Loads the player prefs data.
		/// </summary>
		private void loadPlayerPrefsData () {
			DebugManager.Log (this, "loadPlayerPrefsData()");
			// if not always on - load
			if (!alwaysOn) {
				// A stored 0 deactivates, which also resets askedForPublish; any other value
				// activates.
				if (hardDisk.GetData<int> ("facebookActivatedByUser") == 0)
					DeactivateFacebook ("load player prefs!");
				else
					ActivateFacebook ();
			} else {
				// it should be activated GUI switch
				ActivateFacebook ();
			}

			// if always off, it should be deactivated
			// GUI
			if (alwaysOff)
				DeactivateFacebook ("always off");
		}

		// activate deactivate
		public void LoginAndActivate () {
			Debug.Log ("LoginAndActivate");
			// An already activated user, or missing network, fails at once with LoginFailedEvent
			// and the broadcast; only a non-activated, online user gets the login dialog.
			if (facebookActivatedByUser || !cGlobals.isInternetReachable()) {
				if (LoginFailedEvent != null)
					LoginFailedEvent ();
				Messenger.Broadcast (EventName.Facebook.LoginFailed);
			} else {
				Login (false);
			}
		}

		/// <summary>
		/// Activates the facebook.
		/// </summary>
		private void ActivateFacebook () {
			Debug.Log ("ActivateFacebook");
			facebookActivatedByUser = true;

			// The in-memory flag and the persisted key are set together and saved at once.
			hardDisk.SetData<int> ("facebookActivatedByUser", 1);
			hardDisk.Save ();
		}

		/// <summary>
		/// Deactivates the facebook.
		/// </summary>
		public void DeactivateFacebook (string from) {
			Debug.Log ("DeactivateFacebook from: " + from);
			facebookActivatedByUser = false;

			hardDisk.SetData<int> ("facebookActivatedByUser", 0);
			// askedForPublish is cleared too, so the next flow login after reactivation asks for
			// publish_actions again.
			hardDisk.SetData<int> ("askedForPublish", 0);
			hardDisk.Save ();
		}

		/// <summary>
		///	Test if pririTo user session is valid only
		/// </summary>
		/// <returns><c>true</c>, if session valid was ised, <c>false</c> otherwise.</returns>
		public bool isSessionValid () {
			return FB.IsLoggedIn;
		}

		/// <summary>
		///	Test if pririTo facebook is user activated and session is valid
		/// </summary>
		/// <returns><c>true</c>, if session valid and facebook activated b user, <c>false</c> otherwise.</returns>
		public bool isSessionValidAndFacebookActivatedByUser () {
			if (FB.IsLoggedIn && facebookActivatedByUser)
				return true;

			return false;
		}

		/// <summary>
		///	Test if pririTo facebook is user activated and session is valid, internet is available
		/// </summary>
		/// <returns><c>true</c> if is facebook useable; otherwise, <c>false</c>.</returns>
		public bool isFacebookUseable () {
			// Requires session, activation and reachability together; OpenGraphManager checks this
			// before registration and before several reads.
			if (FB.IsLoggedIn && facebookActivatedByUser && cGlobals.isInternetReachable ())
				return true;

			return false;
		}

		/// <summary>
		///	Check if Facebook pririTo is activated by User
		/// </summary>
		/// <returns><c>true</c>, if facebook activated by user was ised, <c>false</c> otherwise.</returns>
		public bool isFacebookActivatedByUser () {
			return facebookActivatedByUser;
		}
	}
}
