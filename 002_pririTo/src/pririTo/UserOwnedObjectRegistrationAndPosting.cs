/*
 * Describes one Open Graph object type set up in the inspector and handles the responses to
 * registering it and to posting a story about it. OpenGraphManager keys these entries by name,
 * checks caller data against values, sets postStory, and passes
 * registerUserOwnedObjectHandlerEvent as the callback of the object POST. A successful
 * registration stores the new object id in regId and, when postStory is set, asks OpenGraphManager
 * to post fbAction on it with postStoryHandlerEvent as callback. Results go out through Messenger,
 * with the entry name on success and the error text on failure.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Facebook;
using Facebook.MiniJSON;

namespace pririTo {
	[Serializable]
	public class UserOwnedObjectRegistrationAndPosting {
		
		public string name;
		public string title;
		public string fbObject;
		public string fbAction;
		/// <summary>
		/// Data keys a registration must supply exactly, checked by
		/// OpenGraphManager.registerUserOwnedObject.
		/// </summary>
		public string[] values;
		public string url; 
		public string imgUrl;
		public string description;
		public bool explicitShares = false;

		string regId;

		[HideInInspector]
		public bool postStory;
		public bool deleteEverythingElseOnSucces;

		public FacebookDelegate registerUserOwnedObjectHandlerEvent;
		public FacebookDelegate postStoryHandlerEvent;

		/// <summary>
		/// Binds the two public delegates to this instance's handlers so OpenGraphManager can pass
		/// them to FB.API.
		/// </summary>
		private UserOwnedObjectRegistrationAndPosting() {
			registerUserOwnedObjectHandlerEvent = registerUserOwnedObjectHandler;
			postStoryHandlerEvent = postStoryHandler;
		}

		private void registerUserOwnedObjectHandler(FBResult fbResult){
			if (fbResult.Error == null) {
				if ( fbResult.Text.notNullOrEmpty () ) {
					var dict = Json.Deserialize(fbResult.Text) as Dictionary<string, object>;
					
					// A response without id raises neither the success nor the failure broadcast,
					// and no story is posted.
					if (dict.ContainsKey ( "id" )) {
						this.regId =  dict [ "id" ] .ToString () ;
						
						DebugManager.Log (this, name + " -> regId: " + regId + "  try postStory: " + postStory);
						Messenger.Broadcast<string> (EventName.Facebook.UserOwnedObjectRegistrationSucceeded, name);
						
						// postStory holds the value OpenGraphManager set on this entry just before
						// the latest registration request.
						if (postStory) {
							OpenGraphManager.instance.postStory ( fbAction, fbObject, regId, postStoryHandlerEvent, explicitShares);
						}
					}
				} else {
					DebugManager.LogError (this, "Text is empty");
					Messenger.Broadcast<string> (EventName.Facebook.UserOwnedObjectRegistrationFailed, "Text is empty");
				}
			} else {
				DebugManager.LogError (this, name + " -> Error: " + fbResult.Error);
				Messenger.Broadcast<string> (EventName.Facebook.UserOwnedObjectRegistrationFailed, fbResult.Error);
			}
		}
		
		private void postStoryHandler(FBResult fbResult) {
			if (fbResult.Error == null) {
				if (fbResult.Text.notNullOrEmpty ()) {
					var dict = Json.Deserialize(fbResult.Text) as Dictionary<string, object>;
					
					// As with registration, a reply lacking id is reported neither as success nor
					// as failure.
					if (dict.ContainsKey ( "id" )) {
						Messenger.Broadcast<string> (EventName.Facebook.StoryPostSucceeded, name); 
						DebugManager.Log (this, name + " -> postId: " + dict["id"].ToString ());
					}
				} else {
					DebugManager.LogError (this, "Text is empty");
					Messenger.Broadcast<string> (EventName.Facebook.StoryPostFailed, "Text is empty");
				}
				
			} else {
				DebugManager.LogError (this, name  + " -> Error: " + fbResult.Error);
				Messenger.Broadcast<string> (EventName.Facebook.StoryPostFailed, fbResult.Error);
			}
		}
	}
}
