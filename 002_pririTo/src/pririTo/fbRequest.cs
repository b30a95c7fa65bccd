/*
 * Represents one Facebook app request and loads its sender, message and data through the Graph
 * API. The id-only constructor fetches at once when the session is valid, or waits for the login
 * event. The full constructor restores saved values and marks them loaded. After a fetch, the
 * request is saved through AppRequestManager and announced.
 */
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace pririTo
{
public class fbRequest
{
	public string requestId;
	public string fromUid;
	public string fromName;
	public string msg;
	public string data;
	
	public bool done;
	
	bool waitForEvent;
	
	bool dataLoadet;
	
	
	/// <summary>
	/// Subscribes to the login event in every case, so a later login can still trigger the
	/// download.
	/// </summary>
	public fbRequest(string _requestId)
	{
		SocialNetworkingInterface.LoginSuccessfullyEvent += this.sessionOpened;
		this.requestId = _requestId;
		fromUid = string.Empty;
		fromName = string.Empty;
		msg = string.Empty;
		data = string.Empty;
		done = false;
				
		if (SocialNetworkingInterface.instance.isSessionValid())
		{
			this.downloadRequestData();
		}
		else
		{
			waitForEvent = true;
		}
	}
	
	public fbRequest(string _requestId, string _fromUid, string _fromName, string _msg, string _data, bool _done)
	{
		this.requestId = _requestId;
		fromUid = _fromUid;
		fromName = _fromName;
		msg = _msg;
		data = _data;
		done = _done;
		
		// Marks the data as loaded, so downloadHandler ignores any later response for this object.
		this.dataLoadet = true;
	}
	
	~fbRequest()
	{
		SocialNetworkingInterface.LoginSuccessfullyEvent -= this.sessionOpened;
	}
	
	/// <summary>
	/// waitForEvent is never cleared, so each login fires a new download, but downloadHandler drops
	/// responses once data is loaded.
	/// </summary>
	void sessionOpened()
	{
		if (waitForEvent)
		{
			downloadRequestData();
		}
	}
	
	public void downloadRequestData()
	{
		FB.API(this.requestId, Facebook.HttpMethod.GET,  this.downloadHandler, new Dictionary<string, string>());
	}
	
	void downloadHandler(FBResult result)
	{
		if (this.dataLoadet)
		{
			return;
		}
		
		Dictionary<string, object> resultDic = Json.Deserialize(result.Text) as Dictionary<string, object>;
		
		// An unparsable response leaves dataLoadet false, so a later login can retry.
		if (resultDic == null)
		{
			return;
		}
		
		this.dataLoadet = true;
		
		if (resultDic.ContainsKey("from"))
		{
			Dictionary<string, object> fromDic = resultDic["from"] as Dictionary<string, object>;
			
			if (fromDic.ContainsKey("id"))
			{
				this.fromUid = fromDic["id"].ToString();
			}
			
			if (fromDic.ContainsKey("name"))
			{
				this.fromName = fromDic["name"].ToString();
			}
		}
		
		if(resultDic.ContainsKey("message"))
		{
			this.msg = resultDic["message"].ToString();
		}
		
		if (resultDic.ContainsKey("data"))
		{
			this.data = resultDic["data"].ToString();
		}
		
		// A request without data needs no further handling and is marked done straight away.
		if (this.data.isNullOrEmpty())
		{
			this.done = true;
		}
		
		DebugManager.Log(this, "DOWNLOAD COMPLETED id: " + this.requestId + " from: " + this.fromUid + " msg: " + this.msg + " data: " + this.data);
		AppRequestManager.instance.savePlayerPrefsData();
		AppRequestManager.instance.sendNewEvent();
	}
	
	public void DeleteRequest( string meUid)
	{
		if (this.requestId.isNullOrEmpty()) return;
		
		// The Graph path joins the request id and the user id with an underscore.
		FB.API(this.requestId + "_" + meUid, Facebook.HttpMethod.DELETE, this.DeleteRequestHandler, new Dictionary<string, string>());
	}
	
	public void DeleteRequestHandler(FBResult result)
	{		
		if (result.Error == null)
		{
			// The request is removed from AppRequestManager's list only when the delete succeeded.
			AppRequestManager.instance.DelteRequestFromList(this.requestId);
		}
	}
}
}
