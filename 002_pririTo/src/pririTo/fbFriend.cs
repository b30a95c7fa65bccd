/*
 * Holds one Facebook user (friend or self) and loads that user's picture and game objects.
 * GetUserPic fetches the picture over Http and keeps the texture. GetUserObjects takes one of two
 * paths. For the current user it asks OpenGraphManager for the objects directly. For a friend it
 * first reads their posts, collects matching object ids and fetches them in one batch request.
 * Both handlers copy JSON fields into a DataTable whose columns come from
 * SocialNetworkingInterface.fbDataKeys, plus regTime when getObjectPostTime is on, and expose it
 * through objectData. Completion is reported through static events on FacebookFriends or
 * SocialNetworkingInterface.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

using System.Data;
using System;


namespace pririTo

{
public class fbFriend
{
	public string uid;
	public string name;
	public string firstName;
	public string lastName;
	public bool isAppUser;
	public string picLink;
	public Texture2D downloadedPic;
	public bool isMe;
	public DataView objectData;
	
	public int fbScore;
	
	
	//download
	Http download;	

	/// <summary>
	/// Commas, equals signs and pipes are stripped from the full name only; the first and last
	/// names are stored as given.
	/// </summary>
	public fbFriend(string _uid, string _name, string _firstName, string _lastName, bool _isAppUser, string _picLink, bool _isMe)
	{
		this.uid = _uid;
		_name = _name.Replace(",", string.Empty);
		_name = _name.Replace("=", string.Empty);
		_name = _name.Replace("|", string.Empty);
		this.name = _name;
		this.firstName = _firstName;
		this.lastName = _lastName;
		this.isAppUser = _isAppUser;
		this.picLink = _picLink;
		this.isMe = _isMe;
	}
	
	/// <summary>
	/// Does nothing when picLink is null or empty; otherwise the result arrives in downloadResponse
	/// or downloadError, and both dispose the request.
	/// </summary>
	public void GetUserPic()
	{
		if (picLink.isNullOrEmpty()) return;
		
		Debug.Log("getUserPic()");
		this.download = new Http();
        this.download.Get(this.picLink);
		this.download.OnResponseReceived += this.downloadResponse;
        this.download.OnErrorReceived += downloadError;
    }
	
	//pic download Events
	public void downloadResponse(string result)
    {
			Debug.Log("load Pic Success: " + this.name);
			// The texture comes from the Http object's inner download, so it must still be
			// undisposed at this point; Dispose is called only afterwards.
			this.downloadedPic = this.download.download.texture;	
		
			if(downloadedPic == null)
			{
				Debug.Log("pic is Null :(");
			}
		
			download.Dispose();
    }
	
	public void downloadError(string error)
    {		
			download.Dispose();
    }

	
	/// <summary>
	/// Only runs for users of the app, and only when FacebookFriends has getUserOwnedObjects
	/// switched on.
	/// </summary>
	public void GetUserObjects()
	{
		if (!this.isAppUser) return;
		
		if (!FacebookFriends.instance.getUserOwnedObjects) return;
			
		Debug.Log("getUserObjects() - " + this.name);

		if(this.isMe)
			{
				OpenGraphManager.instance.getUserData(this.uid, SocialNetworkingInterface.instance.fbObject, this.getUserObjectsHandler);
			}
		else
			{
				OpenGraphManager.instance.GetUserDataOgPost(this.uid, this.getUserObjectsHandlerOgPost);
			}

	}
	
	/// <summary>
	/// Walks data[], then each post's data map, keeping ids whose type equals fbGameName + ":" +
	/// fbObject. For example, with fbGameName "g" and fbObject "o" only type "g:o" counts.
	/// Duplicate ids are kept once.
	/// </summary>
	void getUserObjectsHandlerOgPost(FBResult result)
	{
		List<string> filterOgIds = new List<string>();
		
		if (result.Error == null)        {    
			
			Dictionary<string, object> resultDic = Json.Deserialize(result.Text) as Dictionary<string, object>;
			
			if (resultDic.ContainsKey("data"))
			{
				List<object> data = resultDic["data"] as List<object>;
				
				foreach(object act in data)
				{
					Dictionary<string, object> activityDic = act as Dictionary<string, object>;
					if(activityDic.ContainsKey("data"))
					{
						Dictionary<string, object> objectDic = activityDic["data"] as Dictionary<string, object>;
						foreach(string key in objectDic.Keys)
						{
							Dictionary<string, object> objDic = objectDic[key] as Dictionary<string, object>;
							
							if(objDic.ContainsKey("type") && objDic.ContainsKey("id"))
							{
								if (objDic["type"].ToString() == OpenGraphManager.instance.fbGameName + ":" + SocialNetworkingInterface.instance.fbObject)
								{
									if (!filterOgIds.Contains(objDic["id"].ToString()))
									{
										filterOgIds.Add(objDic["id"].ToString());
									}
								}
							}
						}
					}
				}
			}	
		}
		
		// Runs even when the request failed, in which case the list is empty.
		OpenGraphManager.instance.DoBatchRequest(filterOgIds, "GET", GetBatchObjectsHandler );		
	}
	

	/// <summary>
	/// Each batch entry's body is itself a JSON string and is parsed a second time. Only keys that
	/// match an existing column are copied, and every value is stored as a string. Unlike
	/// getUserObjectsHandler, this table has no ogObjectId column.
	/// </summary>
	void GetBatchObjectsHandler(FBResult result)
	{
		if (result.Error == null)        {    

            DataSet tempData = new DataSet();

            tempData.Tables.Add(new DataTable());

            foreach (string key in SocialNetworkingInterface.instance.fbDataKeys)
            {
                tempData.Tables[0].Columns.Add(new DataColumn(key));
            }

            if (SocialNetworkingInterface.instance.getObjectPostTime)
            {
                tempData.Tables[0].Columns.Add(new DataColumn("regTime"));
            }

            DataRow objectRow;

			List<object> batchResults = Json.Deserialize(result.Text) as List<object>;
			
			// A body without a data map adds no row.
			foreach(object body in batchResults)
			{
				Dictionary<string, object> batch = body as Dictionary<string, object>;
				
				if (batch.ContainsKey("body"))
				{
                    Dictionary<string, object> bodyDic = Json.Deserialize(batch["body"].ToString()) as Dictionary<string, object>;
					
						string regTime = string.Empty;
                        if (bodyDic.ContainsKey("updated_time") && SocialNetworkingInterface.instance.getObjectPostTime)
                        {
							regTime = bodyDic["updated_time"].ToString();
                        }
		

                        if (bodyDic.ContainsKey("data"))
                        {
                            Dictionary<string, object> objectDic = bodyDic["data"] as Dictionary<string, object>;

                            objectRow = tempData.Tables[0].NewRow();

                            foreach (string key in objectDic.Keys)
                            {
                                if (objectRow.Table.Columns.Contains(key))
                                {
                                    objectRow[key] = objectDic[key].ToString();
                                }
                            }

                            if (SocialNetworkingInterface.instance.getObjectPostTime)
                            {
                                objectRow["regTime"] = regTime;
                            }

                            tempData.Tables[0].Rows.Add(objectRow);
                        }
				}				    
			}
			
			this.objectData = new DataView(tempData.Tables[0]);
		}
		
		// Fires whether or not the batch request succeeded.
		if (FacebookFriends.AFriendsObjectDataLoadedEvent != null) 
		{
			FacebookFriends.AFriendsObjectDataLoadedEvent();
		}
	}


	//inital ObjectGetter
	void getUserObjectsHandler(FBResult result)
	{
		if (result.Error == null)        {             

            this.objectData = new DataView();
            string tempregTime = string.Empty;
            // Declared outside the loop, so an entry without id or updated_time inherits the
            // previous entry's value.
            string tempObjId = string.Empty;
			
			Dictionary<string, object> objResultDic = Json.Deserialize(result.Text) as Dictionary<string, object>;
            
            DataSet tempData = new DataSet();

                tempData.Tables.Add(new DataTable());

                tempData.Tables[0].Columns.Add(new DataColumn("ogObjectId"));

                foreach (string key in SocialNetworkingInterface.instance.fbDataKeys)
                {
                    tempData.Tables[0].Columns.Add(new DataColumn(key));
                }

                if (SocialNetworkingInterface.instance.getObjectPostTime)
                {
                    tempData.Tables[0].Columns.Add(new DataColumn("regTime"));
                }

            if (objResultDic.ContainsKey("data"))
            {
                DataRow objectRow;
                List<object> objects = objResultDic["data"] as List<object>;
                foreach (object obj in objects)
                {
                    Dictionary<string, object> objDic = obj as Dictionary<string, object>;

                    if (objDic.ContainsKey("id"))
                    {
                        tempObjId = objDic["id"].ToString();
                    }

                    if (objDic.ContainsKey("updated_time") && SocialNetworkingInterface.instance.getObjectPostTime)
                    {
                        tempregTime = objDic["updated_time"].ToString();
                    }

                    if (objDic.ContainsKey("data"))
                    {
                        Dictionary<string, object> objectDic = objDic["data"] as Dictionary<string, object>;

                        objectRow = tempData.Tables[0].NewRow();

                        objectRow["ogObjectId"] = tempObjId;

                        foreach (string key in objectDic.Keys)
                        {
                            if (objectRow.Table.Columns.Contains(key))
                            {
                                objectRow[key] = objectDic[key].ToString();
                            }
                        }

                        if (SocialNetworkingInterface.instance.getObjectPostTime)
                        {
                            objectRow["regTime"] = tempregTime;
                        }

                        tempData.Tables[0].Rows.Add(objectRow);
                    }
                }
            }

            this.objectData = new DataView(tempData.Tables[0]);


            if (this.isMe)
            {
                if (SocialNetworkingInterface.MeUserDataLoadedEvent != null)
                {
                    SocialNetworkingInterface.MeUserDataLoadedEvent();
                }
            }
            else
            {
                if (FacebookFriends.AFriendsObjectDataLoadedEvent != null)
                {
                    FacebookFriends.AFriendsObjectDataLoadedEvent();
                }
            }
        }
	}
	
	/// <summary>
	/// Adds a row only when every key in data already has a column; otherwise nothing is added.
	/// objectData must already be loaded. The event for the current user fires in both cases.
	/// </summary>
	public void addData(Dictionary<string, object> data)
	{
		bool missingColumn = false;
		
		foreach (string key in data.Keys)
		{
			if (!this.objectData.Table.Columns.Contains(key))
			{
				missingColumn = true;
			}
		}
		
		if (!missingColumn)
		{
			DataRow objectRow = this.objectData.Table.NewRow();
			
			foreach (string key in data.Keys)
			{
				// Values are stored as strings, matching the rows built by the handlers.
				objectRow[key] = data[key].ToString();
			}
			
			this.objectData.Table.Rows.Add(objectRow);
		}
		
		if (this.isMe && SocialNetworkingInterface.MeUserDataLoadedEvent != null)
		{
			SocialNetworkingInterface.MeUserDataLoadedEvent();
		}
	}
	
	/// <summary>
	/// Only logs; it sends no request.
	/// </summary>
	public void GetScores()
	{
		Debug.Log("GetScores() " + this.name);
	}
	
	/// <summary>
	/// Reads the number that follows "\"score\": " up to the next comma. For example, {"score": 42,
	/// "user": ...} yields "42" and fbScore 42. int.Parse throws if that text is not an integer.
	/// </summary>
	void GetScoresHandler(string resultString, object resultObject)
	{
		string result = resultObject.ToString();
		if (result.Contains("\"score\""))
		{
			string sss = result.Split(new string[]{"\"score\": "},StringSplitOptions.None)[1];
			sss = sss.Split(new char[]{','})[0];
			this.fbScore = int.Parse(sss);
			
			if (FacebookFriends.scoreLoadedEvent != null)
			{
				FacebookFriends.scoreLoadedEvent(isMe, fbScore);	
			}
			Debug.Log("loadetFbScore " + name + " score: " + fbScore);
		}
	}
	
	/// <summary>
	/// Collects the distinct ogObjectId values from the current rows and deletes them in one batch.
	/// The table must have an ogObjectId column, as tables built by getUserObjectsHandler do.
	/// </summary>
	public void DeleteAllObjects()
	{
		if (this.objectData != null)
		{
			
			List<string> objIds = new List<string>();
			
			foreach(DataRowView objRow in this.objectData)
			{
				if (!objIds.Contains(objRow["ogObjectId"].ToString()))
				{
					objIds.Add(objRow["ogObjectId"].ToString());
				}
			}
			
			OpenGraphManager.instance.DoBatchRequest(objIds, "DELETE", DeleteAllCallback);
		}
	}
	
	/// <summary>
	/// The delete result is ignored.
	/// </summary>
	void DeleteAllCallback(FBResult result)
	{
	}
}

}
