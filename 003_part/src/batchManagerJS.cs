/*
 * At wake-up, picks one batchRoot entry by the index lodInfo.getRenderDetail returns for the array
 * length, and statically batches that entry's children. Without a globals-tagged object it does
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class batchManagerJS : MonoBehaviour
{		
	globals global  ;
	
	public GameObject [] batchRoot;
	
	public void  Awake (){
		GameObject globalsObject = GameObject.FindWithTag("globals");
		if ( globalsObject == null ){
			return;
		}
		global = globalsObject.GetComponent("globals") as globals;		
		// An empty array or an empty slot at the chosen index skips batching.
		if ( batchRoot.Length > 0 && batchRoot[lodInfo.getRenderDetail(batchRoot.Length)] != null ){
			StaticBatchingUtility.Combine(batchRoot[lodInfo.getRenderDetail(batchRoot.Length)]);
		}				
	}
}
