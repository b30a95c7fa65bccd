/*
 * Only holds two object references; Start is empty, so nothing happens at runtime.
 */
using UnityEngine;

[System.Serializable]
public class activateOptimizedObject : MonoBehaviour
{	
	globals global  ;
	
	public GameObject baseObject;
	public GameObject frOptObject;
	
	public void  Start (){
	}
}
