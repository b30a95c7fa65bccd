/*
 * Lets other code switch on this object's renderer by calling enableRenderer.
 */
using UnityEngine;

[System.Serializable]
public class groupedObject : MonoBehaviour
{
	public void  enableRenderer (){
		renderer.enabled = true;
	}
}
