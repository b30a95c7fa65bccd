using UnityEngine;

///<summary>
///Is used to instantiate GameObjects.
///</summary>
[System.Serializable]
public class instGameObject : MonoBehaviour {

	//------Inspector------
	/// The objects to instantiate
	public GameObject gameObjectClass = null;
	///Should the object be instantiated on Start.
	public bool createOnStart = true;
	///Should the object be instantiated when the GameObject is Enables   
	public bool createOnEnable = false;
	///Should the Object this script is attached to, be destroyed after the instantiation.
	public bool destroyAfterInst = false;
	
	//------Customvars------
	
	private GameObject newObject;



	/// <summary>
	/// Runs before Start on the first activation and again on every re-enable, so with both flags
	/// set the first activation spawns two copies, and each later re-enable spawns another.
	/// </summary>
	public virtual void OnEnable(){
		//When this is script is enabled, the object is instanced.
		if (createOnEnable == true) {

			newObject = (GameObject)Instantiate (gameObjectClass, transform.position, transform.rotation);
			// Destroy takes effect at the end of the frame, so the spawn above still completes and
			// Start can still run this frame.
			if (destroyAfterInst)
				Destroy (gameObject);
		}
	}

	public virtual void Start(){
		//If the createOnStart value is true, then the object is instanced. 
		if (createOnStart == true) {

			newObject = (GameObject)Instantiate (gameObjectClass, transform.position, transform.rotation);
			if (destroyAfterInst)
				Destroy (gameObject);
		}
	}

	/// <summary>
	/// Always spawns at this object's own position and rotation, even when the copy being replaced
	/// was placed at another transform.
	/// </summary>
	public virtual void resetObject(){
		//If the new object exists, then it will be destroyed. 
		if (newObject)
			Destroy (newObject);
		
		//The default prefab is instantiated. 
		newObject = (GameObject)Instantiate (gameObjectClass, transform.position, transform.rotation);
	}

	/// <summary>
	/// newObject keeps only the latest copy, so earlier copies are no longer tracked by
	/// resetObject.
	/// </summary>
	public virtual void instObject(){
		//Instantiates the selected object.
		newObject = (GameObject)Instantiate (gameObjectClass, transform.position, transform.rotation);

		if (destroyAfterInst)
			Destroy (gameObject);
	}
	
	public virtual void instObject(Transform trans){
		//Instantiates the selected object. 
		newObject = (GameObject)Instantiate (gameObjectClass, trans.position, trans.rotation);

		if (destroyAfterInst)
			Destroy (gameObject);
	}
	
	public virtual void instObject(GameObject obj){
		//Instantiates the selected object.
		newObject = (GameObject)Instantiate (gameObjectClass, obj.transform.position, obj.transform.rotation);
		if (destroyAfterInst)
			Destroy (gameObject);
	}
}
