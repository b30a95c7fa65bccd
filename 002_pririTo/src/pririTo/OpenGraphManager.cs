/*
 * Registers game-defined Open Graph objects on Facebook, posts stories about them, and wraps a set
 * of Graph API reads. Entries configured in insertObjects are indexed by name in Awake.
 * registerUserOwnedObject checks the caller's data against an entry's key list, can copy that data
 * to the me-user through FacebookFriends, and hands a hand-built JSON object to
 * doRegisterUserOwnedObject. doRegisterUserOwnedObject POSTs it with the entry's own handler as
 * callback, and that handler may call postStory back on this singleton. When publish_actions is
 * missing and a re-request is asked for, the arguments are parked in fields until
 * SocialNetworkingInterface reports the new permission list.
 */
namespace pririTo {

using Facebook;
using System;
using System.Collections.Generic;
using UnityEngine;

public class OpenGraphManager : Singleton<OpenGraphManager> {

	/// <summary>
	/// Passed from registerUserOwnedObject to doRegisterUserOwnedObject; the deferred replay always
	/// passes FRIENDS.
	/// </summary>
	public enum privacy { SELF, FRIENDS };

	/*
     * can set App Name in inspector!
     **/
	public string fbGameName;

	/*
	 * will be initialized with insertObjects, contains all original data
	 **/
	private Dictionary <string, UserOwnedObjectRegistrationAndPosting> userOwnedObjects = new Dictionary<string, UserOwnedObjectRegistrationAndPosting>(); 

	/*
	 * has to be inserted via Inspector!
	 **/
	public UserOwnedObjectRegistrationAndPosting [] insertObjects;

	/*
	 * for getReRequestedObject
	 **/
	private string name;
	/// <summary>
	/// These fields, together with name just above, hold the arguments of a registration deferred
	/// until publish_actions is granted; GetPermissionsCallback replays them, and a non-null name
	/// marks a pending replay.
	/// </summary>
	private string title;
	private Dictionary <string, object> dataObject;
	private bool postStoryTmp;
	private bool addDataToMe;

	
	/// <summary>
	/// Runs Init in Awake so the name lookup is filled before other components' Start methods call
	/// into this manager.
	/// </summary>
	void Awake () {
		Init ();
	}

	private void Init() {
		if (initialized)
			return;

		DebugManager.Log (this, "Init()");

		initialized = true;
		// Keeps this manager, and any parked registration, alive across scene loads.
		DontDestroyOnLoad (this);

		// Entries are keyed by their name field; Dictionary.Add throws ArgumentException if two
		// inspector entries share a name, which aborts Init after initialized is already true.
		foreach (UserOwnedObjectRegistrationAndPosting opgObject in insertObjects) 
			userOwnedObjects.Add (opgObject.name, opgObject);

		DebugManager.Log (this, "Init() ENDE");
	}

	/// <summary>
	/// Sets the image link.
	/// </summary>
	/// <param name="identifier">Identifier.</param>
	/// <param name="imageLink">Image link.</param>
	public void SetImageLink(string identifier, string imageLink) {
		// An unknown identifier is ignored silently; a known one gets its imgUrl replaced, which
		// the next registration of that object sends as the image.
		if (userOwnedObjects.ContainsKey (identifier))
			userOwnedObjects [identifier].imgUrl = imageLink;
	}

	/// <summary>
	/// Called with the result of the publish_actions dialog; on success the permission list is
	/// reloaded and its callback decides whether to replay the parked registration, and on error
	/// nothing more happens.
	/// </summary>
	private void ReReQuestDelegate (FBResult result) {
		if (result.Error == null)
			SocialNetworkingInterface.instance.GetPermissionsList (GetPermissionsCallback);
	}

	void GetPermissionsCallback (List<string> perm) {
		Debug.Log ("GetPermissionsCallback");
		// The replay passes reRequest false, so it cannot start another permission request, and it
		// passes FRIENDS and no description, since only the other arguments are parked.
		if (perm.Contains ("publish_actions") && name != null)
			registerUserOwnedObject (false, OpenGraphManager.privacy.FRIENDS, name, title, dataObject, postStoryTmp, addDataToMe);
	}

	/// <summary>
	/// Registers the user owned object.
	/// </summary>
	/// <param name="reRequest">If set to <c>true</c> re request.</param>
	/// <param name="privacySetting">Privacy setting.</param>
	/// <param name="name">Name.</param>
	/// <param name="title">Title.</param>
	/// <param name="dataObject">Data object.</param>
	/// <param name="postStory">If set to <c>true</c> post story.</param>
	/// <param name="addDataToMe">If set to <c>true</c> add data to me.</param>
	/// <param name="description">Description.</param>
	public void registerUserOwnedObject (bool reRequest, OpenGraphManager.privacy privacySetting, string name, string title, Dictionary<string, object> dataObject, bool postStory = true, bool addDataToMe = true, string description = null) {
		DebugManager.Log(this, "registerUserOwnedObject");
		// Nothing is sent unless the session is logged in, user-activated and online.
		if (!SocialNetworkingInterface.instance.isFacebookUseable()) {
			DebugManager.Log (this, "Facebook not useable!");
			return;
		}

		Debug.Log ("reRequest: " + reRequest + " SocialNetworkingInterface.instance.ogPermissions.Contains('publish_actions'): " + SocialNetworkingInterface.instance.ogPermissions.Contains ("publish_actions"));
		// With reRequest true and publish_actions not yet granted, the call is deferred: the
		// arguments go to fields, only the permission dialog opens, and nothing is registered in
		// this call.
		if (reRequest && !SocialNetworkingInterface.instance.ogPermissions.Contains ("publish_actions")) {
			this.name = name;
			this.title = title;
			this.dataObject = dataObject;
			this.postStoryTmp = postStory;
			this.addDataToMe = addDataToMe;
			SocialNetworkingInterface.instance.ReQuestPermission ("publish_actions", ReReQuestDelegate);
		} else {
			if (userOwnedObjects.ContainsKey (name)) {
				// The caller's dictionary must match the entry's values list: equal count, and
				// every listed key present. Example: values [score, level] accepts {score, level}
				// but rejects {score} on count and {score, time} on the missing level.
				if (userOwnedObjects [name].values.Length == dataObject.Count) {
					foreach (string key in userOwnedObjects[name].values) {
						if (!dataObject.ContainsKey (key)) {
							DebugManager.LogError (this, "OBJECT ENTRY KEY FAIL!!");
							return;
						}
					}

					// Non-empty data is handed to FacebookFriends.addDataToMe before the request
					// is sent, regardless of whether the registration later succeeds.
					if (dataObject.Count > 0 && addDataToMe)
						FacebookFriends.instance.addDataToMe (dataObject, false);
					// postStory is stored on the shared entry, so the entry's handler reads the
					// flag of the latest registration when the response arrives.
					userOwnedObjects [name].postStory = postStory;
					// A null title or a null description falls back to the entry's inspector
					// value.
					string ogTitle = userOwnedObjects [name].title;
					if (title != null)
						ogTitle = title;

					if (description == null)
						description = userOwnedObjects [name].description;

					doRegisterUserOwnedObject (
						privacySetting, 
						userOwnedObjects [name].fbObject, 
						ogTitle, 
						userOwnedObjects [name].url, 
						userOwnedObjects [name].imgUrl, 
						dataObject, 
						userOwnedObjects [name].registerUserOwnedObjectHandlerEvent,
						description);
				} else {
					DebugManager.LogError (this, "OBJECT ENTRY LENGHT FAIL!!");
				}
			} else {
				DebugManager.LogError (this, "OBJECT NOT EXISTING!!");
			}
		}
	}

	/// <summary>
	/// Builds the object JSON by concatenation. Data entries become a data member, e.g. {score=5,
	/// rank="gold"} yields ,"data":{"score":5,"rank":"gold"} in dictionary order, and an empty
	/// dictionary adds nothing.
	/// </summary>
	private void doRegisterUserOwnedObject (OpenGraphManager.privacy privacySetting, string fbObject, string titel, string url, string imgUrl, Dictionary<string, object> dataEntrys, FacebookDelegate handler, string description = "") {
		DebugManager.Log (this, "doRegisterUserOwnedObject");
		bool first = true;
		string dataEntrysString = string.Empty;

		if (dataEntrys.Count != 0)
			dataEntrysString = ",\"data\":{";
		
		// add optional data entry
		foreach (KeyValuePair <string, object> entry in dataEntrys) {

			if (first)
				first = false;
			else
				dataEntrysString += ",";

			dataEntrysString += "\"" + entry.Key + "\":";

			// Only values whose runtime type is exactly string are quoted; everything else is
			// written as its ToString returns it.
			if (entry.Value.GetType () == typeof(string))
				dataEntrysString += "\"" + entry.Value + "\"";
			else
				dataEntrysString += entry.Value.ToString();
		}

		if (dataEntrys.Count != 0)
			dataEntrysString += "}";

		url = "http://www.gamestudio.example/fbredir.aspx";

		var ogParameters = new Dictionary<string, string>();

		// The whole object travels as one parameter named object, shaped like
		// {"title":..,"image":..,"description":..,"url":..} with the data member appended before
		// the closing brace.
		ogParameters.Add("object", "{\"title\":\"" + titel + "\",\"image\":\"" + imgUrl  + "\",\"description\":\"" + description + "\",\"url\":\"" + url + "\"" + dataEntrysString + "}");

		// Posted to me/objects/{fbGameName}:{fbObject}, e.g. game mygame and object badge give
		// me/objects/mygame:badge.
		FB.API("me/objects/" + fbGameName + ":" + fbObject, HttpMethod.POST, handler, ogParameters);
	}

	/// <summary>
	/// Posts the story.
	/// </summary>
	/// <param name="actionName">Action name.</param>
	/// <param name="objectName">Object name.</param>
	/// <param name="objectId">Object identifier.</param>
	/// <param name="handler">Handler.</param>
	public void postStory (string actionName, string objectName, string objectId, FacebookDelegate handler, bool explicitShares) {
		// Posts an action on an object created by registration. Example: game mygame, action earn,
		// object badge and id 123 give me/mygame:earn?badge=123; explicitShares adds
		// fb:explicitly_shared=true, otherwise no parameters are sent.
		var ogParameters = new Dictionary<string, string>();
		if (explicitShares)
			ogParameters.Add ("fb:explicitly_shared", "true");

		FB.API("me/" + fbGameName + ":" + actionName + "?" + objectName + "=" + objectId, HttpMethod.POST, handler, ogParameters);
	}

	/// <summary>
	/// Fqls the request.
	/// </summary>
	/// <param name="fql">Fql.</param>
	/// <param name="callbackHandler">Callback handler.</param>
	/// <param name="validSessionNeeded">If set to <c>true</c> valid session needed.</param>
	public void fqlRequest (string fql, FacebookDelegate callbackHandler, bool validSessionNeeded) {
		// With validSessionNeeded the full usability check applies, otherwise only reachability is
		// checked; either failure returns without ever invoking callbackHandler.
		if (validSessionNeeded) {
			if (!SocialNetworkingInterface.instance.isFacebookUseable ()) {
				return;
			}
		} else {
			if(!cGlobals.isInternetReachable ()) {
				return;
			}
		}

		Dictionary < String, String > formData = new Dictionary < String, String >();
		formData.Add ("q", fql);
		FB.API("fql", HttpMethod.GET, callbackHandler, formData);
	}

	public void GetFriends () {
		// Unlike the readers below, this makes no usability check, and the response goes straight
		// to FacebookFriends.getFriendsHandler.
		FB.API("me/friends?fields=id,name,last_name,first_name,picture", HttpMethod.GET, FacebookFriends.instance.getFriendsHandler, new Dictionary<string,string>() );
	}

	public void getUserData (string userId, string fbObject, FacebookDelegate callbackHandler) {
		if (!SocialNetworkingInterface.instance.isFacebookUseable ()) {
			return;
		}

		FB.API(userId + "/objects/" + fbGameName + ":" + fbObject, HttpMethod.GET, callbackHandler, new Dictionary<string,string>() );
	}

	public void GetUserDataOgPost (string userId, FacebookDelegate callbackHandler) {
		if (!SocialNetworkingInterface.instance.isFacebookUseable ()) {
			return;
		}

		Debug.Log ("getUserData " + userId);
		// Requests up to 1000 og.posts of the user at once; params is null here rather than an
		// empty dictionary.
		FB.API(userId + "/og.posts?limit=1000", HttpMethod.GET, callbackHandler, null );

	}


	public void getUserDataWithAction (string userId, string fbAction, string fbObject, FacebookDelegate callbackHandler) {
		if (!SocialNetworkingInterface.instance.isFacebookUseable ()) {
			return;
		}

		Debug.Log ("getUserData " + userId);

		Debug.Log (userId + "/" + fbGameName + ":" + fbAction + "/" + fbObject);
		// Path shape {userId}/{fbGameName}:{fbAction}/{fbObject}, e.g. me/mygame:earn/badge.
		FB.API(userId + "/" + fbGameName + ":" + fbAction + "/" + fbObject, HttpMethod.GET, callbackHandler, new Dictionary<string,string>() );

	}

	public void getUserFields (string userId, string fields, FacebookDelegate callbackHandler) {
		if (!SocialNetworkingInterface.instance.isFacebookUseable ()) {
			return;
		}

		// fields is inserted as given, e.g. "name,picture" gives {userId}?fields=name,picture.
		FB.API(userId + "?fields=" + fields, HttpMethod.GET, callbackHandler, new Dictionary<string,string>() );
	}

	/// <summary>
	/// Dos the batch request.
	/// </summary>
	/// <param name="calls">Calls.</param>
	/// <param name="method">Method.</param>
	/// <param name="callBackHandler">Call back handler.</param>
	public void DoBatchRequest (List<string> calls, string method, FacebookDelegate callBackHandler) {
		// An empty list sends nothing and never invokes the handler.
		if (calls.Count == 0)
			return;

		// Calls go out in Graph batch requests of at most 50 entries, one POST per chunk, all
		// sharing method and callBackHandler. Example: 120 calls give chunks 0-49, 50-99 and
		// 100-119 (the last with i = 20), so the handler runs three times.
		for (int j = 0; j < calls.Count; j+=50) {
			string batchJson = "[";
			bool first = true;
			int i = 50;

			if ((j + i) > calls.Count)
				i = calls.Count - j;

			foreach (string call in calls.GetRange (j, i)) {
				if (first)
					first = false;
				else
					batchJson += ",";

				// Each call string becomes the relative_url of one batch entry, e.g.
				// {"method":"GET", "relative_url":"me/friends"}.
				batchJson += "{\"method\":\"" + method + "\", \"relative_url\":\"" + call + "\"}";
			}

			batchJson += "]";

			var ogParameters = new Dictionary<string, string>();

			ogParameters.Add("batch", batchJson);
			ogParameters.Add("include_headers", "false");
		
			// A batch is posted to the empty Graph path; include_headers false leaves response
			// headers out of each batch result.
			FB.API(string.Empty, Facebook.HttpMethod.POST, callBackHandler, ogParameters);
		}
	}
}
}
