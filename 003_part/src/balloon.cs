/*
 * Hides the balloon's mesh object when destroyBalloon is called.
 */
using UnityEngine;

[System.Serializable]
public class balloon : MonoBehaviour
{
	public GameObject balloonMesh;
	
	public virtual void destroyBalloon()
	{
		balloonMesh.active = false;
	}
}
