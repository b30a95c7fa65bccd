/*
 * Loads the scene named "GetResource" through the Application.LoadLevel API.
 */
using UnityEngine;

public class loadres : MonoBehaviour {
	
	public void loadress()
	{	
		Application.LoadLevel("GetResource");
	}
}
