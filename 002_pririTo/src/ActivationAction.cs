/*
 * Switches a fixed array of scene objects: all on, all off, or exactly one on by its index.
 */
using UnityEngine;

public class ActivationAction : MonoBehaviour {
	public GameObject[] targets;
	
	/// <summary>
	/// Hides every target first, so only targets[index] stays active; an index outside the array
	/// throws after all targets are hidden.
	/// </summary>
	public void activateByIndex(int index)
	{
		foreach(GameObject go in this.targets)
		{
			go.SetActive(false);
		}
		this.targets[index].SetActive(true);	
	}
	
	public  void deactivateAll()
	{
		foreach(GameObject go in this.targets)
		{
			go.SetActive(false);
		}
	}
	
	public  void activateAll()
	{
		foreach(GameObject go in this.targets)
		{
			go.SetActive(true);
		}
	}
	
}
