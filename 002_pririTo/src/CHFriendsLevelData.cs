using UnityEngine;


// wird benoetigt
using System.Data;

using pririTo;

public class CHFriendsLevelData : Singleton<CHFriendsLevelData>
{
	
	private DataView fbFriendsLevelData = new DataView();
	
	private bool ready = false;
	
	public static System.Action FriendsDataSortedEvent;
	
	void OnEnable()
	{
		SocialNetworkingInterface.LogoutEvent += facebookLogout;
		FacebookFriends.DataAddetToMeEvent += sort;
	}
	void OnDisable()
	{
		SocialNetworkingInterface.LogoutEvent -= facebookLogout;
		FacebookFriends.DataAddetToMeEvent -= sort;
	}
	
	
	
	
	private void facebookLogout()
	{
		// Replaced with an empty view rather than null, so later filters run on no rows; ready is
		// left as it was.
		fbFriendsLevelData = new DataView();
	}
	
	void Start()
	{
		Init();
	}
	
	public override void Init()
	{
		if(initialized) return;

		DebugManager.Log(this, "Init!!");
		DontDestroyOnLoad(this);
		
		initialized = true;
	}
	
	// escapes a value for use inside a quoted filter expression
	private static string EscapeFilterValue(object value)
	{
		if(value == null) return string.Empty;
		return value.ToString().Replace("'", "''");
	}
	
	
	/// <summary>
	/// Builds one row per friend and level, keeping the highest count seen among that friend's
	/// OpenGraph objects for the level.
	/// </summary>
	public void sort()
	{

		System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();        
			watch.Start();
		
		DebugManager.Log(this, "sort friends");
		
		DataSet dataSetFbFriends = new DataSet();
		dataSetFbFriends.Tables.Add(new DataTable());
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("ogObjectId"));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("uid"));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("name"));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("firstName"));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("lastName"));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("level", typeof(int)));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("count", typeof(int)));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("isMe", typeof(int)));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("premiumuser", typeof(bool)));
		
		DataView dataViewFBFriends = new DataView(dataSetFbFriends.Tables[0]);
		
		
		// loop through the friends from level 1 to 35 (cast the levelCounter to String)
		for(int levelCounter = 1;levelCounter <= 35;levelCounter++)
		{
			// loop threw all friends
			foreach(fbFriend friend in FacebookFriends.instance.fbFriends.Values)
			{
				if(!friend.isAppUser || friend.objectData == null) {continue;}
			
				// loop threw all OpenGraph Data the friend contains

				foreach(DataRowView ogObject in friend.objectData)
				{

					#region [LOOP THROUGH ALL FRIENDS TO FIND THEIR PROGRESSDATA]
			
					// read all friends from level 1 to 35 (convert the static string into 1 to 35)
					if(ogObject["level"].ToString() == levelCounter.ToString())
					{

						// get Object data threw all friends (loop threw Object Data)
				
						// do efficent search if player has level in his friend list
						dataViewFBFriends.RowFilter = "[uid] = '" + EscapeFilterValue(friend.uid) + "' AND [level] = " + levelCounter;
							
						// add friend to data set if he is not in it yet
						if(dataViewFBFriends.Count == 0)
						{
						
							DataRow itemAdd = dataViewFBFriends.Table.NewRow();
							// set the ogObject id because it is needed for the difference in the score manager
						
							if(friend.isMe == true)
							{
								// Only the player's own row keeps an object id; friends' rows
								// leave it empty.
								itemAdd["ogObjectId"] = ogObject["ogObjectId"].ToString();
							}
							
							// standard item data for all friends
							itemAdd["uid"] = friend.uid;
							itemAdd["name"] = friend.name;
							itemAdd["firstName"] = friend.firstName;
							itemAdd["lastName"] = friend.lastName;
							itemAdd["level"] = levelCounter;
							// int.Parse throws on a missing or non-numeric count, which aborts the
							// whole sort and leaves the old data and ready flag unchanged.
							itemAdd["count"] = int.Parse(ogObject["count"].ToString());
						
							if(friend.isMe == true)
							{
								// Stored as text into an int column; the DataTable converts "1"
								// and "0" to ints.
								itemAdd["isMe"] = "1";
							}
							else
							{
								itemAdd["isMe"] = "0";
							}
							
							itemAdd["premiumuser"] = false;
							// check if premium user
							if(ogObject["premiumuser"] != null && ogObject["premiumuser"].ToString() == "True")
							{
								itemAdd["premiumuser"] = true;
							}
							
							// add to table if friend was not found in this level and has less score
							dataViewFBFriends.Table.Rows.Add(itemAdd);
						}
						// if a friend has already friend data for the same level
						// compare the score to find the best score
						else
						{
		
							// The filtered view holds at most one row per uid and level, so index
							// 0 is that row, e.g. counts 120 then 150 leave 150.
							if((int)dataViewFBFriends[0]["count"] < int.Parse(ogObject["count"].ToString()))
							{
								dataViewFBFriends[0]["count"] = int.Parse(ogObject["count"].ToString());
							}
						}
					}

					#endregion
						
				}
			}
		}

		// The live view is swapped in whole, so readers see either the old table or the finished
		// new one.
		fbFriendsLevelData = dataViewFBFriends;

		// reset the Custom filter and sorting
		fbFriendsLevelData.RowFilter = string.Empty;
		fbFriendsLevelData.Sort = string.Empty;

		ready = true;

		
		DebugManager.Log(this, "sort friends count: " + fbFriendsLevelData.Count);
		Debug.Log(" CHFriendsLevelData - sort - GetTimestamp(): " + watch.ElapsedMilliseconds);

		
		// reset the Custom filter and sorting
		fbFriendsLevelData.RowFilter = string.Empty;
		fbFriendsLevelData.Sort = string.Empty;
		
		if(FriendsDataSortedEvent != null) FriendsDataSortedEvent();
	}
	
	
	
	
	
	// Shows if all Facebook Friends data is ready
	public bool isFriendsLevelDataReady()
	{
		return ready;
	}
	
	// Returns the Dataset of all friends progress
	public DataView getFbFriendsData()
	{
		return fbFriendsLevelData;
	}
	
	// Returns the Dataset of all friends progress
	public DataView getFbFriendsDataHighestProgress()
	{
		
		
		System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();        
		watch.Start();
		
		
		
		
		
		// Shares the stored view, so the filter and sort set below change fbFriendsLevelData until
		// they are reset at the end.
		DataView fbFriendsLevelDataTemp = fbFriendsLevelData;
		
		
		if(fbFriendsLevelDataTemp == null) return null;
		
		DataSet dataSetFbFriends = new DataSet();
		dataSetFbFriends.Tables.Add(new DataTable());
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("uid"));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("name"));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("level", typeof(int)));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("count", typeof(int)));
		dataSetFbFriends.Tables[0].Columns.Add(new DataColumn("premiumuser", typeof(bool)));


		DataView dataViewFBFriends = new DataView(dataSetFbFriends.Tables[0]);
		
		
		if(fbFriendsLevelDataTemp == null)
		{
			return dataViewFBFriends;
		}
		
		
		// loop threw all friends
		foreach(fbFriend friend in FacebookFriends.instance.fbFriends.Values)
		{
			if(!friend.isAppUser)
			{
				continue;
			}
			
			fbFriendsLevelDataTemp.RowFilter = "[uid] = '" + EscapeFilterValue(friend.uid) + "'";
			// Sorting by level descending puts the friend's highest level row at index 0, e.g.
			// rows for levels 3 and 12 give 12.
			fbFriendsLevelDataTemp.Sort = "level DESC";
			
			if(fbFriendsLevelDataTemp.Count != 0)
			{
				DataRow itemAdd = dataViewFBFriends.Table.NewRow();
				itemAdd["uid"] = fbFriendsLevelDataTemp[0]["uid"].ToString();
				itemAdd["name"] = fbFriendsLevelDataTemp[0]["name"].ToString();

				itemAdd["level"] = (int)fbFriendsLevelDataTemp[0]["level"];
				itemAdd["count"] = (int)fbFriendsLevelDataTemp[0]["count"];
				
				itemAdd["premiumuser"] = (bool)fbFriendsLevelDataTemp[0]["premiumuser"];
				
				
				dataViewFBFriends.Table.Rows.Add(itemAdd);
			}
				
		}
		
		// reset the Custom filter and sorting
		fbFriendsLevelDataTemp.RowFilter = string.Empty;
		fbFriendsLevelDataTemp.Sort = string.Empty;
		
		return dataViewFBFriends;
	}
	
	/// <summary>
	/// True if any of the uid's level rows is premium; an unknown uid gives false. The filter on
	/// the shared view is cleared before returning.
	/// </summary>
	public bool IsPremiumUser(string uid)
	{
		bool result = false;
		fbFriendsLevelData.RowFilter = "[uid] = '" + EscapeFilterValue(uid) + "'";
		fbFriendsLevelData.Sort = "level DESC";
		
		foreach(DataRowView dataTemp in fbFriendsLevelData)
		{
			if((bool)dataTemp["premiumuser"])
			{
				result = true;
			}
		}
	
		// reset the Custom filter and sorting
		fbFriendsLevelData.RowFilter = string.Empty;
		fbFriendsLevelData.Sort = string.Empty;
		
		return result;
		
	}
}
