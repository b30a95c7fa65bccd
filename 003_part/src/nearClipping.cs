/*
 * Shows and hides the objects of layer-23 renderers according to their distance from this
 * transform. Start gathers them, and Update checks a few each frame in rotation.
 */
using UnityEngine;

public class nearClipping : MonoBehaviour {

private globals global;
private int renderIndex = 0;
private Renderer[] renderObjects;
private int renderObjectsPerFrame;
private int layerMask = 1<<23;

	// Use this for initialization
	public virtual void Start () {
	DiagnosticManager.StartBegin(this);
	GameObject gObj = GameObject.FindWithTag("globals");
	if(gObj)
		global = (globals)gObj.GetComponent("globals");
		
	Renderer[] allRenderers = null;
	// FindObjectsOfType returns only active objects, so only renderers active at startup are
	// tracked. Objects hidden later stay in the array and can be shown again.
	allRenderers = (Renderer[])Object.FindObjectsOfType(typeof(Renderer));
	
	
	int tempCount = 0;
		
	// Two passes, the first counting and the second filling, size the array exactly.
	for(int i = 0; i < allRenderers.Length; i++)
	{
		if(allRenderers[i].gameObject.layer == 23)
			tempCount++;
	}
	
	renderObjects = new Renderer[tempCount];
	tempCount = 0;
		
	for(int i = 0; i < allRenderers.Length; i++)
	{
		if(allRenderers[i].gameObject.layer == 23)
		{
			renderObjects[tempCount] = allRenderers[i].renderer;
			tempCount++;
		}
	}
		
	// Caps the checks at five per frame. With no tracked renderers this becomes 0 and Update does
	// nothing.
	renderObjectsPerFrame = 5;
	
	if(renderObjectsPerFrame > renderObjects.Length)
		renderObjectsPerFrame = renderObjects.Length;
	
	DiagnosticManager.StartEnd(this);
	}
	
	public virtual void Update () {
	
	bool boolPass = true;
	
	for(int i = 0; i < renderObjectsPerFrame; i++)
	{
		if(renderObjects[renderIndex] && renderIndex < renderObjects.Length)
		{	
			float pDist = Vector3.Distance(transform.position, renderObjects[renderIndex].transform.position);
		
			// Objects nearer than 3.2 units are hidden and farther ones shown. The far-plane test
			// below can hide an object again in the same pass.
			if(pDist >= 3.2f)
			{
				if(!renderObjects[renderIndex].gameObject.active)
					renderObjects[renderIndex].gameObject.active = true;	
			} else {
				if(renderObjects[renderIndex].gameObject.active == boolPass)
					renderObjects[renderIndex].gameObject.active = false;
			}
			
			if(pDist > global.farClippingPlane)
			{
				if(renderObjects[renderIndex].gameObject.active == boolPass)
					renderObjects[renderIndex].gameObject.active = false;
			}
		}
		
		renderIndex++;
		
		// Wrapping inside the loop lets one frame continue past the end. With 12 renderers, frames
		// check 0–4, 5–9, then 10, 11, 0, 1, 2.
		if(renderIndex >= renderObjects.Length)
			renderIndex = 0;
	}
		
	}
	
	public virtual void Main () {
		
	}
}
