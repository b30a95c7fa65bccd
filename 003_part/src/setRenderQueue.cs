using UnityEngine;

[System.Serializable]
public class setRenderQueue : MonoBehaviour {

	//for fixing render bugs
	//add a value to the original zIndex of the object's material
	public Renderer targetRenderer;
	public int addZIndex = 0;
	private int baseZIndex;

	//use Awake since scene may load another material
	//so this will catch it   
    public void Awake() {
		// Taken in Awake, before any Start runs, as the base for the offset.
		baseZIndex = (targetRenderer.sharedMaterial.renderQueue);
 	}
 
 	public void Start() {
		// sharedMaterial is shared by all renderers using it. The check keeps several instances
		// from adding the offset more than once.
		if(targetRenderer.sharedMaterial.renderQueue != (baseZIndex + addZIndex))
			targetRenderer.sharedMaterial.renderQueue += addZIndex;
	}
}
