/*
 * In Awake, creates objectCount inactive copies of a prefab, parented under a new "objectFolder"
 * object, and hands them out in a ring.
 */
using UnityEngine;

public class GameObjectPool : MonoBehaviour {
	
	public GameObject objectType;
	public string getObjectTypeFromResources;
	
	public int objectCount = 1000;

	GameObject[] objectArray;
	int currentIndex = 0;
	GameObject objectFolder;
	
	void OnValidate() {
		if(objectCount < 1) {
			objectCount = 1;
		}
	}
	
	void Awake() {
		
		if(getObjectTypeFromResources.notNullOrEmpty()) {
			objectType = Resources.Load(getObjectTypeFromResources) as GameObject;
		}
		
		objectArray = new GameObject[objectCount];
		
		objectFolder = new GameObject("objectFolder");
		
		for(int i=0; i< objectArray.Length;i++) {
			objectArray[i] = Instantiate(objectType)  as GameObject;
			objectArray[i].transform.parent = objectFolder.transform;
			objectArray[i].SetActive(false);
		}
	}

	/// <summary>
	/// The index wraps, so with 3 objects calls return 0, 1, 2, 0. Objects are handed out whatever
	/// their active state, and the caller activates them.
	/// </summary>
	public GameObject getNextObject() {	
		if(currentIndex >= objectArray.Length) {
			currentIndex = 0;
		}
			
		GameObject go = objectArray[currentIndex];
		currentIndex ++;
		
		return go;
	}
	
}
