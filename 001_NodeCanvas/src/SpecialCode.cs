/*
 * Handles menu actions: asking friends for a life, choosing the daily award popup, checking for
 * unseen new friends, and small forwards to other managers. Asking for a life without a valid
 * session starts a login and sets a pending flag, and the login-succeeded message then sends the
 * request once. Each of the two coroutines waits six frames before reading any data, then sends
 * exactly one event to the StartPopUpBoxes view manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class SpecialCode : MonoBehaviour
{	
	/// <summary>
	/// Cleared before the request is sent, so a later login message does not send it again.
	/// </summary>
	private bool pendingAskForLifeRequest;
	
	private void OnEnable()
	{
		Messenger.AddListener(EventName.Facebook.LoginSucceeded, FacebookLoginSucceeded);
	}
	
	
	private void OnDisable()
	{
		Messenger.RemoveListener(EventName.Facebook.LoginSucceeded, FacebookLoginSucceeded);
	}
	
	
	private void FacebookLoginSucceeded()
	{
		// A login with no pending request does nothing here.
		if (pendingAskForLifeRequest)
		{
			pendingAskForLifeRequest = false;
			AskFriendsForLifeRequest();
		}
	}
	
	
	public void AskFriendsForLife()
	{
		if (SocialNetworkingInterface.instance.isSessionValid())
		{
			AskFriendsForLifeRequest();
		}
		else
		{
			pendingAskForLifeRequest = true;
			SocialNetworkingInterface.instance.LoginAndActivate();
		}
	}
	
	
	private void AskFriendsForLifeRequest()
	{
		AppRequestManager.instance.sendAppRequest("CrazyHedgy!", null, null, "Bitte ein Medikit!", "a_kit", null);
	}
	
	
	/// <summary>
	/// Checks run in order: premium with at least one invited friend gets the big gift; otherwise
	/// exactly one friend gets the small gift, more than one the big gift, and premium alone the
	/// premium gift; anything else gets noAward. If the chosen gift was already given today,
	/// noAward is sent instead. Example: premium, 3 friends and the big gift already given today
	/// leads to noAward, not the premium coin award.
	/// </summary>
	public IEnumerator DetermineDailyAward(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		if ( ValueManagerIO.instance.GetValue("premiumFlag") == 1 
			&& ChFriendInvite.instance.getSuccessfullyInvitedFriendsCount() > 0  ) 
		{
			if ( false == DailyGiftManager.instance.IsGiftAlreadyGivenToday("big") )
			{
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("gemCoinAward");
			} else {
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noAward");
			}
			yield break;
		}
		
		if ( ChFriendInvite.instance.getSuccessfullyInvitedFriendsCount() == 1 ){
			if ( false == DailyGiftManager.instance.IsGiftAlreadyGivenToday("small") )
			{
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("gemAward");
			} else {
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noAward");
			}
			yield break;
		}
		if ( ChFriendInvite.instance.getSuccessfullyInvitedFriendsCount() > 1 ) {
			if ( false == DailyGiftManager.instance.IsGiftAlreadyGivenToday("big") )
			{
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("gemCoinAward");
			} else {
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noAward");
			}
			yield break;
		}
		
		if ( ValueManagerIO.instance.GetValue("premiumFlag") == 1 ) {
			if ( false == DailyGiftManager.instance.IsGiftAlreadyGivenToday("premium") )
			{
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("coinAward");
			} else {
				ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noAward");
			}
			yield break;
		}
		
		ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("noAward");
		
	}
	
	
	public void GivePremium()
	{
		PremiumAccount.GivePremium();
	}

	public void DeactivateScrollIfTutorial()
	{
		shopManager itmShopMag = ObjectManager.getGameObject("shopManager").GetComponent<shopManager>();
		// Scrolling stays off while the base tutorial status is below 3.
		if(itmShopMag.GetBaseTutorStatus() < 3) {
			itmShopMag.DeactivateScroll();
		}
	}
	
	public void setIosButtonMapCount()
	{
		ChFbInterface.instance.setIosButtonMapCount();
	}
	
	public void ClearUnseenFriends()
	{
		ChFriendInvite.instance.ClearUnseenNewFriends();
	}
	
	public IEnumerator GetUnseenNewFriends(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		List<string> newFriends = ChFriendInvite.instance.GetUnseenNewFriends();
		
		// A null or empty list shows the common popup.
		if ( null != newFriends && newFriends.Count != 0 )
		{
			ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("unseenFriends");
			yield break;
		}
		ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("common");
		
	}
}
