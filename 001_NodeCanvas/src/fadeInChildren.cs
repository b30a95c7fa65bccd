/*
 * On Start, sends fadeInScroll with (1, 0.05) to this object and all of its children.
 */
using UnityEngine;

public class fadeInChildren : MonoBehaviour {
	
	private Vector2 sendParamsFadeIn;
	
	void Start () {
		sendParamsFadeIn = new Vector2(1f, 0.05f);
		transform.gameObject.BroadcastMessage("fadeInScroll", sendParamsFadeIn, SendMessageOptions.DontRequireReceiver);
	}
}
