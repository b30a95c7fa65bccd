/*
 * Puts a friend's cached Facebook picture, or the default picture, on a UI texture.
 */
using UnityEngine;

namespace pririTo
{
public class GridViewFbUserPic : MonoBehaviour {
	
	public UITexture tex;
	
	public void setUserPic(string uid){
		tex.mainTexture = FacebookFriends.instance.getUserPic(uid);
	}
	
}
}
