/*
 * Posts configured Facebook feed stories. FeedPostManager maps the feedPosts set in the inspector
 * by identifier. FeedPost looks up each link text through langManager, applies the manager's
 * global redirect link and name when set, and calls FB.Feed. It then reports the outcome to the
 * caller and by Messenger broadcast. When publish_actions is missing and a re-request is asked
 * for, the manager requests the permission, reads the permission list back and retries the same
 * post once without asking again.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using Facebook;
using Facebook.MiniJSON;

namespace pririTo
{
	[System.Serializable]
	public class FeedPost{
		public string identifier;
		public string langCat;
		
		public string linkURL;
		public string imageURL;
		public string linkNameLangKey;
		public string linkCaptionLangKey;
		public string linkDescriptionLangKey;
		
		public string actionLinkURL;
		public string actionName;

		/// <summary>
		/// Empty unless SetReceiver was called, and FB.Feed gets it as toId either way.
		/// </summary>
		private string receiverUid = string.Empty;
		
		public FeedPost(){}
		
		public void SetReceiver(string receiverUid){
			this.receiverUid = receiverUid;
		}
		
		public void SetAction(string actionName, string actionLinkURL){
			this.actionName = actionName;
			this.actionLinkURL = actionLinkURL;
		}
		
		private FacebookDelegate callbackDelegate; 

		/// <summary>
		/// Returns at once, without calling the callback, when Facebook is not usable. Each link
		/// text is only looked up when its language key is set; otherwise it stays empty.
		/// </summary>
		public void Post(FacebookDelegate callbackDelegate){

			if(!SocialNetworkingInterface.instance.isFacebookUseable()) return;

			this.callbackDelegate = callbackDelegate;
			
			string linkName = string.Empty;
			if(linkNameLangKey.notNullOrEmpty()) linkName = Singleton<langManager>.instance.getText(this.langCat, linkNameLangKey);

			string linkCaption = string.Empty;
			if(linkCaptionLangKey.notNullOrEmpty()) linkCaption = Singleton<langManager>.instance.getText(this.langCat, linkCaptionLangKey);
			
			string linkDescription = string.Empty;
			if(linkDescriptionLangKey.notNullOrEmpty()) linkDescription = Singleton<langManager>.instance.getText(this.langCat, linkDescriptionLangKey);

			// The global redirect link is written into linkURL itself, so it replaces the
			// configured value on this instance for later posts too.
			if (Singleton<FeedPostManager>.instance.useGlobalRedirectURL){
				linkURL = Preferences.instance.links.appRedirectLink;
			}

			if (Singleton<FeedPostManager>.instance.useGlobalRedirectActionUrl){
				actionLinkURL = Preferences.instance.links.appRedirectLink;
			}


			// A non-empty global name overrides the localised link name.
			if (Singleton<FeedPostManager>.instance.globalName.notNullOrEmpty()){
				linkName = Singleton<FeedPostManager>.instance.globalName;
			}


			FB.Feed(
				toId: receiverUid,
				link: linkURL,
				linkName: linkName,
				linkCaption: linkCaption,
				linkDescription: linkDescription,
				picture: imageURL,
				mediaSource: string.Empty,
				actionName: actionName,
				actionLink: actionLinkURL,
				reference: string.Empty,
				properties: null,
				callback: PostHandler
			);
		}



		/// <summary>
		/// The caller's callback runs first, for errors and successes alike. A reply with a
		/// 'cancelled' key is broadcast as cancelled and one with an 'id' key as succeeded;
		/// anything else, an error included, is broadcast as failed.
		/// </summary>
		void PostHandler(FBResult result)
		{
			Debug.Log("error: "+ result.Error);
			Debug.Log("text: "+ result.Text);
			
			if(callbackDelegate != null) callbackDelegate(result);
			if(result.Error == null){
				Dictionary<string, object> dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
				foreach(string key in dict.Keys){
					Debug.Log("key: "+ key + " val: " + dict[key]);
				}

				if(dict.ContainsKey("cancelled")){
					Messenger.Broadcast<string>(EventName.Facebook.FeedPostCancelled, identifier);
					return;
				}

				if(dict.ContainsKey("id")){
					Messenger.Broadcast<string>(EventName.Facebook.FeedPostSucceeded, identifier);
					return;
				}

				Messenger.Broadcast<string>(EventName.Facebook.FeedPostFailed, identifier);
			}else{
				Messenger.Broadcast<string>(EventName.Facebook.FeedPostFailed, identifier);
			}

		}
		
	}
	
		
	public class FeedPostManager : Singleton<FeedPostManager>{
		
		public bool useGlobalRedirectURL; 
		
		public bool useGlobalRedirectActionUrl;
		
		public string globalName;
		
		public FeedPost[] feedPosts;
		private Dictionary<string, FeedPost> feedPostsDict = new Dictionary<string, FeedPost>();
		
		void Start () {
			Init();
		}

		public override void Init()
		{
			if(initialized) return;
			DebugManager.Log(this, "Init!!");
			initialized = true;
			DontDestroyOnLoad(this);
			
			this.LoadData();
		}

		private void LoadData(){
			foreach(FeedPost feedPost in this.feedPosts){
				// Dictionary.Add throws on a repeated key, so identifiers in feedPosts must be
				// unique.
				feedPostsDict.Add(feedPost.identifier, feedPost);
			}
		}
		
		public FeedPost GetFeedPost(string identifier){
			if(feedPostsDict.ContainsKey(identifier)){
				return feedPostsDict[identifier];
			}else{
				return null;
			}
		}
		
		private string identifier;
		private FacebookDelegate callbackDelegate;

		/// <summary>
		/// Returns true only when the post was started. With reRequest and no publish_actions
		/// permission, the identifier and callback are kept in fields for the retry and false is
		/// returned; a second such call before the reply replaces them.
		/// </summary>
		public bool FeedPost(bool reRequest, string identifier, FacebookDelegate callbackDelegate){
			if(feedPostsDict.ContainsKey(identifier)){

				if(!SocialNetworkingInterface.instance.isFacebookUseable()){
					DebugManager.Log(this, "Facebook not useable!");
					return false;
				}

				if(reRequest && !SocialNetworkingInterface.instance.ogPermissions.Contains("publish_actions")){
					this.identifier = identifier;
					this.callbackDelegate = callbackDelegate;
					Singleton<SocialNetworkingInterface>.instance.ReQuestPermission("publish_actions", ReReQuestDelegate);
					return false;
				}else{
					this.feedPostsDict[identifier].Post(callbackDelegate);
					return true;
				}

			}else{
				return false;
			}
			
		}

		/// <summary>
		/// Fetches the permission list only on success; after an error nothing more happens, so no
		/// broadcast or callback follows.
		/// </summary>
		private void ReReQuestDelegate(FBResult result){
			Debug.Log("error: "+ result.Error);
			Debug.Log("text: "+ result.Text);
			
			if(result.Error == null){
				Singleton<SocialNetworkingInterface>.instance.GetPermissionsList(new System.Action<List<string>>(GetPermissionsCallback));

			}
		}

		private void GetPermissionsCallback(List<string> perm){

			Debug.Log("GetPermissionsCallback");
			if(perm.Contains("publish_actions")){
				// The retry passes reRequest false, so it posts directly instead of asking again.
				if(identifier != null) this.FeedPost(false, this.identifier, this.callbackDelegate);
			}else{
				Messenger.Broadcast<string>(EventName.Facebook.FeedPostFailed, identifier);
			}
		}
	}

}
