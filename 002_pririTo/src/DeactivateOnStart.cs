using UnityEngine;

/// <summary>
/// Lets an object stay enabled in the editor while starting hidden at runtime.
/// </summary>
public class DeactivateOnStart : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}
}
