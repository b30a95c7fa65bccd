/// <summary>
/// Collects the project's shared enums and a small struct pairing an int with a string as nested
/// types of one class; it holds no data or logic of its own.
/// </summary>
public class CustomDataType 
{
    /// <summary>
    /// Members have no explicit values, so each takes its position starting from 0, and inserting a
    /// member shifts the number of every member after it.
    /// </summary>
    public enum ObjectType
    {
        None,
        AwardManager,
        langManager,
        SoundVolumeManager,
        CmBilling,
        cFlurryManager,
        ShopManager,
        controlsManager,
        AchievementManager,
        SocialNetworkingInterface,
        SocialPost,
        ResetGame,
        WebView,
        AskForUpdateManager,
        DebugManager,
        OpenGraphManager,
        AssetBundleManager,
        FacebookFriends,
        AppRequestManager,
        ChFbInterface,
        AdManager,
        UniBillManager,
        EveryPlayManager,
    }

    [System.Serializable]
    public enum AwardType
    {
        IsResource,
        IsValue,
    }
    
	/// <summary>
	/// Here and in the enums below, explicit values fix each member's integer, so reordering the
	/// members does not change any member's number.
	/// </summary>
	public enum SelectMode 
	{
		LINEAR=0,
		RANDOM=1,
	}
			
	public enum tSpace {
		GLOBAL=0,
		LOCAL=1,
	}
			
	public enum tDirection {
		FORWARD=0,
		BACK=1,
		LEFT=2,
		RIGHT=3,
		UP=4,
		DIRECTION=5,
	}
			
	public enum tUpdate {
		UPDATE=0,
		LATEUPDATE=1,
        NONE=2,
	}
	
	public enum tUpdateAll {
		UPDATE=0,
		LATEUPDATE=1,
		FIXEDUPDATE=2,
		NONE=3,
	}
	
	public enum AxisDirection {
		Horizontal=0,
		Vertical=1,
	}
	
	public enum SendMessageType {
		SendMessage=0,
		SendMessageUpwards=1,
		BroadcastMessage=2,
	}
	
	public enum CompareType {
		Equal=0,
		NotEqual=1,
		Greater=2,
		Smaller=3,
		GreaterOrEqual=4,
		SmallerOrEqual=5,
	}
	
	public enum SystemType {
		None=0,
		Int=1,
		Float=2,
		String=3,
		Object=4,
	}
	
	/// <summary>
	/// Pairs an int with a string; because it is a struct, assigning it copies both fields.
	/// </summary>
	public struct IntString
	{
        public int intValue;
		public string strValue;
	}
}
