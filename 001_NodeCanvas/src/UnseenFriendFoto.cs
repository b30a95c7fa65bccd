/*
 * Picture and name widgets for one slot in NewFriendsView.
 */
using UnityEngine;

public class UnseenFriendFoto : MonoBehaviour {
	public UITexture pic;
	public UILabel name;
}
