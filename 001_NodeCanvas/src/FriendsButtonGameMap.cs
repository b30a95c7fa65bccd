/*
 * Shows a login button or a friends button, depending on whether the social login is active.
 * OnEnable picks the starting pair and subscribes to the login events, and OnDisable unsubscribes.
 * login hides the login button until one of the events decides which button shows.
 */
using UnityEngine;
using pririTo;

public class FriendsButtonGameMap : MonoBehaviour {
	
	public GameObject LoginButton;
	public GameObject FriendsButton;
	
	public FriendsButtonGameMap() 
	{
	}
	
	private void OnEnable() 
	{
		SocialNetworkingInterface.LoginSuccessfullyEvent += friendsDataReady;
		SocialNetworkingInterface.LoginFailedEvent += facebookLoginFailed;
		
		if ( SocialNetworkingInterface.instance.isFacebookActivatedByUser() )
		{
			LoginButton.SetActive(false);
			FriendsButton.SetActive(true);				
		}
		else
		{
			LoginButton.SetActive(true);
			FriendsButton.SetActive(false);	
		}
		
	}
	
	private void OnDisable() 
	{
		SocialNetworkingInterface.LoginSuccessfullyEvent -= friendsDataReady;
		SocialNetworkingInterface.LoginFailedEvent -= facebookLoginFailed;
	}
	
	private void friendsDataReady()
	{
		DebugManager.Log(this,"friendsDataReady");
		LoginButton.SetActive(false);
		FriendsButton.SetActive(true);	
		
		
	}
	
	private void facebookLoginFailed()
	{
		DebugManager.Log(this,"facebookLoginFailed");
		// On failure only the login button comes back; the friends button keeps whatever state it
		// had.
		LoginButton.SetActive(true);	
		
	}
	
	public void login()
	{
		DebugManager.Log(this,"login");
		LoginButton.SetActive(false);	
		SocialNetworkingInterface.instance.LoginAndActivate();		
	}
	
}
