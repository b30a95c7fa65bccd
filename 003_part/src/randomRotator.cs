using UnityEngine;

[System.Serializable]
public class randomRotator : MonoBehaviour {

	//find objects via tag and give them a random rotation
	public string tagName;


    public void Awake() {
		GameObject[] foundTargets = null;
		foundTargets = GameObject.FindGameObjectsWithTag(tagName);
		foreach(GameObject foundTarget in foundTargets){
			//make random rotation and with it the object's rotation
			int newZRot = Random.Range(0,360);
			Quaternion newRot = foundTarget.transform.rotation;
			Vector3 Zore = newRot.eulerAngles;
			// Only the yaw (y) is replaced. The x and z tilt are kept.
			Zore.y = newZRot;
			newRot.eulerAngles = Zore;
			foundTarget.transform.rotation = newRot;
		}
	}
}
