using UnityEngine;

[System.Serializable]
public class coronaFadeController : MonoBehaviour {
 
 //render corona flamme sprites depending on camera distance near/far and only if not rendered already
 public Transform targetTransform;
 
 private GameObject[] renderObjects;
 private int objectIndex;
 private float nearPlane;
 private float farPlane;
 
    public void Start () {

       // Children are collected once at Start. Children added later are never faded.
       renderObjects = new GameObject[transform.childCount];
       objectIndex = 0;
       foreach(Transform child in transform ) {
         renderObjects[objectIndex] = child.gameObject as GameObject;
         objectIndex += 1;
       }
       objectIndex = 0;
       
       // Sprites closer than 4 or farther than 16 from the target are hidden.
       nearPlane = 4.0f;
       farPlane = 16.0f;
       if(targetTransform == null) targetTransform = GameObject.FindWithTag("MainCamera").transform;
    }


    public void Update () {
        // Checks one sprite per frame to spread the cost. With 20 children, each sprite is updated
        // every 20 frames.
        if(renderObjects[objectIndex]) {
	        float cameraDistance = (renderObjects[objectIndex].transform.position - targetTransform.position).magnitude;
	        if(cameraDistance > nearPlane && cameraDistance < farPlane) {
	         //render this and other corona flames if necessary
	         if(renderObjects[objectIndex].renderer.enabled == false) renderObjects[objectIndex].renderer.enabled = true;
	        } else {
	         //do not render this and other corona flames if necessary
	         if(renderObjects[objectIndex].renderer.enabled == true) renderObjects[objectIndex].renderer.enabled = false;
	        }
        }
        //cycle index
        objectIndex+=1;
        // With no children the length is 0. Update still indexes element 0 and throws an
        // exception.
        if(objectIndex >= renderObjects.Length) objectIndex = 0;
    }
}
