/*
 * loadBaseData snapshots itemID, curPos, local position and scale, and setBaseData restores them.
 * setBaseData then sends setAlpha: 1 when curPos is 0, and 0 when it is -1 or 1.
 */
using UnityEngine;

public class viewDetail : MonoBehaviour 
{
	public int itemID = 0;
	public int curPos = 0;

	int baseItemID = 0;
	int baseCurPos = 0;
	Vector3 baseLocalPos;
	Vector3 baseLocalScale;

	public void loadBaseData () {
		baseItemID = itemID;
		baseCurPos = curPos;
		baseLocalPos = transform.localPosition;
		baseLocalScale = transform.localScale;
	}

	public void setBaseData () {
		itemID = baseItemID;
		curPos = baseCurPos;
		transform.localPosition = baseLocalPos;
		transform.localScale = baseLocalScale;

		if(curPos == 0) {
			gameObject.SendMessage("setAlpha", 1.0f);
		}
		if(curPos == -1) {
			gameObject.SendMessage("setAlpha", 0.0f);
		} 
		if(curPos == 1) {
			gameObject.SendMessage("setAlpha", 0.0f);
		}
	}

	public void setLastId (int id) {
		itemID = id;
	}
}
