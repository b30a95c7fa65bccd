/*
 * In Awake, statically batches batchRoot's children with StaticBatchingUtility.Combine when
 * batchRoot is assigned.
 */
using UnityEngine;

public class batchManager : MonoBehaviour {
	
	public GameObject batchRoot;
	
	void Awake () {
		DiagnosticManager.AwakeBegin(this); 
		if(batchRoot){
			StaticBatchingUtility.Combine(batchRoot);
		}	
		DiagnosticManager.AwakeEnd(this);
	}

}
