/*
 * Raises the render queue of a renderer's shared material, which affects every renderer using it.
 * A static map keeps each material's first-seen queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class setRenderQueue : MonoBehaviour {
	
	public Renderer targetRenderer;
	
	public int addZIndex;
	
	int baseZIndex;

	static Dictionary<Material, int> originalQueues = new Dictionary<Material, int>();

	void Awake () {
		DiagnosticManager.AwakeBegin(this); 

		if (targetRenderer == null && renderer) {
			targetRenderer = renderer;		
		}

		Material mat = targetRenderer.sharedMaterial;
		if (!originalQueues.TryGetValue(mat, out baseZIndex)) {
			baseZIndex = mat.renderQueue;
			originalQueues[mat] = baseZIndex;
		}

		DiagnosticManager.AwakeEnd(this);
	}

	void Start(){
		DiagnosticManager.StartBegin(this);

		// With base 3000 and addZIndex 2, the first instance sets 3002 and a second one finds 3002
		// and adds nothing.
		if(targetRenderer.sharedMaterial.renderQueue != baseZIndex+addZIndex) {
			targetRenderer.sharedMaterial.renderQueue += addZIndex;
		}

		DiagnosticManager.StartEnd(this);
	}
}
