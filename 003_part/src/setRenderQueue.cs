using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class setRenderQueue : MonoBehaviour {

	//for fixing render bugs
	//add a value to the original zIndex of the object's material
	public Renderer targetRenderer;
	public int addZIndex = 0;
	private int baseZIndex;
	private static Dictionary<Material, int> baseQueues = new Dictionary<Material, int>();

	//use Awake since scene may load another material
	//so this will catch it   
    public void Awake() {
		// Taken in Awake, before any Start runs, as the base for the offset.
		Material mat = targetRenderer.sharedMaterial;
		if (!baseQueues.TryGetValue(mat, out baseZIndex)) {
			baseZIndex = mat.renderQueue;
			baseQueues[mat] = baseZIndex;
		}
 	}
 
 	public void Start() {
		// sharedMaterial is shared by all renderers using it. The check keeps several instances
		// from adding the offset more than once.
		if(targetRenderer.sharedMaterial.renderQueue != (baseZIndex + addZIndex))
			targetRenderer.sharedMaterial.renderQueue += addZIndex;
	}
}
