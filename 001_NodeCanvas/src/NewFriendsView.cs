/*
 * Hides every friend slot, then fills up to three of them with the picture and name of unseen new
 * friends that FacebookFriends can resolve, and shifts the grid so its position depends on how
 * many are shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewFriendsView : MonoBehaviour {
	public UIGrid container;
	public UnseenFriendFoto[] friends;

	void Start () {
		foreach(UnseenFriendFoto friend in friends) {
			friend.gameObject.SetActive(false);
		}
		
		List<string> namelist = pririTo.Singleton<ChFriendInvite>.instance.GetUnseenNewFriends();

		int cnt = 3;
		if(namelist.Count < 3) cnt = namelist.Count;

		int i = 0;
		// Names that don't resolve use no slot, so fewer than three may appear.
		foreach(string nameId in namelist.GetRange(0, cnt)) {
			pririTo.fbFriend player = pririTo.Singleton<pririTo.FacebookFriends>.instance.getUserByName(nameId);
			if(player != null) {
				friends[i].gameObject.SetActive(true); 
				if(player.downloadedPic != null) 
					friends[i].pic.mainTexture = player.downloadedPic;
				friends[i].name.text = player.name; 
				i++;
			}		
		}
		
		if(i != 0) {
			container.Reposition();
			
			
			float xPos = 0f;
			// Moves the grid left 100 units per entry after the first; e.g. i = 3 gives x = -200,
			// i = 1 gives 0.
			xPos = (i*100f-100f) * -1f;
			
			Vector3 newPos = container.gameObject.transform.localPosition;
			newPos.x = xPos;
			
			container.gameObject.transform.localPosition = newPos;
		}
	}
}
