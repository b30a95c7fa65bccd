/*
 * Defines destroyTrapGroup with an empty body, so calling it changes nothing.
 */
using UnityEngine;

public class trapRoot : MonoBehaviour {
	
	public void destroyTrapGroup() 
	{
	}
}
