/*
 * Records which levels already had a successful Facebook feed post, and picks the post identifier
 * for a level. A caller sets the pending level with SetPostLevel before posting. The success event
 * stores true under that level in an AES HardDisk store and clears it; a failure only clears it. A
 * game-reset event deletes all stored data.
 */
using UnityEngine;
using pririTo;

public class ChFeedManager : Singleton<ChFeedManager> {
	
	public string[] randomPosts;
	public entry[] levelPosts;
	
	/// <summary>
	/// Keys are level numbers written as strings; a value of true means that level was posted.
	/// </summary>
	private HardDisk hardDisk = new HardDisk("ChFeedManager", Enums.Encryption.AES);
	private System.Collections.Generic.Dictionary<int, string> specialPosts = new System.Collections.Generic.Dictionary<int, string>();
	
	/// <summary>
	/// -1 means no post is pending, so a success event with no pending level stores nothing.
	/// </summary>
	private int postLevel = -1;
	
	[System.Serializable]
	public class entry{
		public int level;
		public string identifier;
	}
	
	private void OnEnable() {
		Messenger.AddListener(EventName.ResetGame.OnGameReset, OnGameReset);
		Messenger.AddListener<string>(EventName.Facebook.FeedPostSucceeded, FeedPostSucceeded);
		Messenger.AddListener<string>(EventName.Facebook.FeedPostFailed, FeedPostFailed);
	}
	
	private void OnDisable() {
		Messenger.RemoveListener(EventName.ResetGame.OnGameReset, OnGameReset);
		Messenger.RemoveListener<string>(EventName.Facebook.FeedPostSucceeded, FeedPostSucceeded);
		Messenger.RemoveListener<string>(EventName.Facebook.FeedPostFailed, FeedPostFailed);
	}
	
	private void OnGameReset() {
		hardDisk.DeleteAllData();
	}
	
	private void Start() {
		Init();
	}
	
    public override void Init() {
        if (initialized) {
            return;
        }
        initialized = true;
		
		DontDestroyOnLoad(this);
		
		hardDisk.Load();
		
		foreach(entry temp in levelPosts) {
			// Dictionary.Add throws if two levelPosts entries share a level.
			specialPosts.Add(temp.level, temp.identifier);
		}
	}
	
	public void SetPostLevel(int level) {
		postLevel = level;
	}
	
	public bool CanPostInLevel(int level) {
		// A level with no stored flag reads as false, so posting is allowed.
		if(hardDisk.GetData<bool>(level.ToString())) {
			return false;
		}
		return true;
	}
	
	public string GetFeedIdentifierForLevel(int level) {
		if(specialPosts.ContainsKey(level)) {
			return specialPosts[level];
		}
		// Levels without a special post get a random entry; the int Range upper bound is
		// exclusive, so any index from 0 to Length-1 can come up.
		return randomPosts[UnityEngine.Random.Range(0, randomPosts.Length)];
	}
	
	private void FeedPostSucceeded(string id) {
		if(postLevel != -1) {
			// pass in level as identification
			hardDisk.SetData<bool>(postLevel.ToString(), true);
			hardDisk.Save();
			
			postLevel = -1;
		}
	}
	
	private void FeedPostFailed(string id) {
		postLevel = -1;
	}
}
