/*
 * Stores a friend id and its FriendsLevelProgress; setFlp must precede pressed, which forwards
 * that id.
 */
using UnityEngine;

public class fbFriendPic : MonoBehaviour {
	
	FriendsLevelProgress fLp;

	string uId;
	
	public void setFlp(FriendsLevelProgress inputFlp, string userId, bool animate)
	{
		fLp = inputFlp;
		uId = userId;
	}
	
	
	public void pressed()
	{
		fLp.friendClicked(uId);
	}
	
}
