/*
 * Loads the prefab named by the first gObjectNames entry from Resources, instantiates it, and
 * deactivates it with all its children.
 */
using UnityEngine;

public class preloadManager : MonoBehaviour {
			
	public Texture2D[] textures;
	public Material[] materials;
	public string[] gObjectNames;
	
	private GameObject gObjects;
	private GameObject instObj;
	
	void Awake () {
		gObjects = Resources.Load(gObjectNames[0]) as GameObject;
		instObj = Instantiate(gObjects) as GameObject;
		instObj.SetActiveRecursively(false);	
	}
}
