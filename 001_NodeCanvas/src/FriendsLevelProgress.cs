/*
 * Spawns one picture object for each friend whose highest progress is this level, placed in a
 * diagonal row beside the level marker. showFriends runs one second after enabling and again each
 * time the sorted friend data event fires, and each run destroys the previous pictures first. A
 * click moves every picture by its own offset, and closeFriends moves them back three seconds
 * later; nowMode records which of the two moves comes next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using pririTo;

public class FriendsLevelProgress : MonoBehaviour {
	/// <summary>
	/// Level number from the object's name plus one, so an object named "4" shows friends at level
	/// 5.
	/// </summary>
	private int levelIndex;
	
	public List<GameObject> picObjects = new List<GameObject>();
	
	private GameObject pics;
	private Camera friendsPicsCam;
	
	private Vector3 nextPos = new Vector3(0.6f,0.43f,0.11f);
	
	private Vector3 step = new Vector3(0.15f,0f,0.05f);

	private mode nowMode;
	
	
	public enum mode
	{
		collapsed	= 0,
		open		= 1
	}
	
	
	private void OnEnable()
    {
        CHFriendsLevelData.FriendsDataSortedEvent += showFriends;
		StartCoroutine( showFriendDelay() );
    }
	
	private void OnDisable()
	{
		CHFriendsLevelData.FriendsDataSortedEvent -= showFriends;
		DestroyObject();
	}

	private void Start () {
	}
	
	private IEnumerator showFriendDelay()
	{	
		yield return new WaitForSeconds(1f);
		showFriends();
	}
	
	private void showFriends()
	{
		Stopwatch giveMePerformanceInfo = Stopwatch.StartNew();
		
		// Reset so each run starts at the same spot: pictures go at +(0.6,0.43,0.11), then
		// +(0.75,0.43,0.16), then +(0.9,0.43,0.21), and so on.
		nextPos = new Vector3(0.6f,0.43f,0.11f);
		step = new Vector3(0.15f,0f,0.05f);
		
		int count = 0;
		
		levelIndex = int.Parse(gameObject.name) + 1;
		
		DataView leveledFriends = CHFriendsLevelData.instance.getFbFriendsDataHighestProgress();
		
		if ( leveledFriends == null ){
			return;
		}
		
		// useSmallObj stays true only when there were no live pictures left to destroy.
		int numFriends = DestroyObject();
		
		bool useSmallObj = true;
		if ( numFriends != 0 )
		{
			useSmallObj = false;
		}
		
		// Only rows with this level remain in the returned view, ordered with the highest count
		// first.
		leveledFriends.RowFilter = "[level] = " + levelIndex;
		leveledFriends.Sort = "count DESC";
		
		foreach( DataRowView drv in leveledFriends ){
			
			fbFriend friend = FacebookFriends.instance.getFbFriendByUid( drv["uid"].ToString() );

			GameObject go = Resources.Load("GUI/fbFriend") as GameObject;
			
			go = Instantiate(go) as GameObject;
			
			go.transform.position = gameObject.transform.position + nextPos;
			
			Quaternion spawnRot = go.transform.rotation;
			
			Vector3 rotEuler = spawnRot.eulerAngles;
			rotEuler.Set(0, 0, 0);
			
			if ((bool) drv["premiumuser"]){
				go.GetComponent<ActivationAction>().activateByIndex(1);
			} else {
				go.GetComponent<ActivationAction>().activateByIndex(0);
			}
			
			if ( friend.downloadedPic != null ){
				foreach ( Transform child in go.transform ){
					if ( child.gameObject.name == "fbFriend" )
					{
						child.gameObject.GetComponent<UITexture>().mainTexture = friend.downloadedPic;
					}
				}
			}
			 
			go.GetComponent<fbFriendPic>().setFlp(this, drv["uid"].ToString(), useSmallObj );

			// Each picture's moveIt offset grows by 215 along x (0, 215, 430...), so a moved row
			// spreads apart.
			go.SendMessage("setPressedVal", new Vector3((215*count),0,0), SendMessageOptions.DontRequireReceiver);
			
			picObjects.Add(go);
			
			nextPos = nextPos + step;
			
			go.transform.parent =  GameObject.FindGameObjectWithTag("fbFriendsPicsParent").transform;
			count++;
		}
		if (picObjects.Count == 1){
			nowMode = mode.open;
		}
		
	}
	
	
	public void friendClicked( string uid )
	{
		UnityEngine.Debug.Log("User Clicked: " + uid);
		
		// Clicks while the row is open are ignored until closeFriends moves it back.
		if ( nowMode == mode.collapsed ) {
			foreach ( GameObject go  in picObjects ){
				go.SendMessage("moveIt", SendMessageOptions.DontRequireReceiver);
			}
			
			nowMode = mode.open;
			StartCoroutine ( "closeFriends" );
		}
		
	}
	
	IEnumerator closeFriends()
	{	
		
		yield return new WaitForSeconds(3f);
		
		if ( nowMode == mode.open ) {
		
			foreach ( GameObject go  in picObjects ){
				go.SendMessage("moveIt", SendMessageOptions.DontRequireReceiver);
			}
			
			nowMode = mode.collapsed;
		}
		
	}
	

	
	/// <summary>
	/// Pictures already destroyed elsewhere compare equal to null and are not counted; the returned
	/// number is how many were actually destroyed.
	/// </summary>
	private int DestroyObject()
	{
		int count = 0;
		
		foreach ( GameObject go in picObjects ){
			
			if ( null != go ) 
			{
				Destroy(go);
				count++;
			}
		}
		picObjects.Clear();
		
		return count;
	}
	
	
}
