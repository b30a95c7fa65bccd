/*
 * Hides or shows level renderers by their distance from this object, spreading the checks over
 * frames. resetRenderObjects collects renderers on four layers and gives each a "_blend" copy that
 * uses a replacement shader. Copies that share a material name are made to share one material.
 * Each frame, clipRenderableObjects checks a budget of renderers from a rolling cursor, against
 * plane distances read from the shared globals object. addClippingDistance sets new plane targets,
 * which Update approaches gradually before it clips. Start must run first, because it builds the
 * lookup table, the key list and the arrays.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class dynamicDistanceClipping :  MonoBehaviour
{
	globals global  ;
	public Shader replaceShader;
	
	/// <summary>
	/// Rolling cursor into renderObjects. It persists between frames, so each pass continues where
	/// the last one stopped.
	/// </summary>
	int renderIndex;
	/// <summary>
	/// renderObjectsAlpha[i] is the blend copy for renderObjects[i]; both arrays have the same
	/// length and indexing.
	/// </summary>
	Renderer [] renderObjects;
	Renderer [] renderObjectsAlpha;
	/// <summary>
	/// How many renderers one clipping pass checks; it is capped at global.dOpf after the first
	/// full pass.
	/// </summary>
	int renderObjectsPerFrame;
		
	bool acDist;
	float farClippingPlaneNew;
	float nearClippingPlaneNew;
	
	/// <summary>
	/// Maps a material name to the list of blend copies that use it; htKeyList keeps the names in
	/// first-seen order for the sharing pass.
	/// </summary>
	Hashtable combineObjectsHt;
	Array htKeyList;
	
	public void  Start (){
		DiagnosticManager.StartBegin(this);
		GameObject globalsObject = GameObject.FindWithTag("globals");
		if ( globalsObject ){ global = globalsObject.GetComponent("globals") as globals; }

		combineObjectsHt = new Hashtable();
		htKeyList = new Array();
		resetRenderObjects();
		DiagnosticManager.StartEnd(this);
	}
	
	/// <summary>
	/// Targets are offsets from the current planes, not absolute values: with far 100, near 20 and
	/// addDist 10, the targets become 110 and 30. A negative addDist shrinks both.
	/// </summary>
	public void  addClippingDistance ( float  addDist   ){
		acDist = true;
		farClippingPlaneNew = global.farClippingPlane + addDist;
		nearClippingPlaneNew = global.nearClippingPlane + addDist;
	}
	
	public void  resetRenderObjects (){
		Renderer [] allObjects = (Renderer[])UnityEngine.Object.FindObjectsOfType(typeof(Renderer));
		int renderableObjectsCount = 0;
		// This first pass only counts matches, so the arrays can be sized. Its filter must stay
		// identical to the one in the second pass; otherwise indexing overruns or leaves null
		// slots.
		for ( int i = 0; i < allObjects.Length ;i ++ ){
			if( !allObjects[i].isPartOfStaticBatch 
				&& allObjects[i].gameObject.tag != "simple" 
				&& allObjects[i].gameObject.tag != "exDyn" ){
				if( allObjects[i].gameObject.layer == 21 
					|| allObjects[i].gameObject.layer == 17
					|| allObjects[i].gameObject.layer == 16
					|| allObjects[i].gameObject.layer == 18 ){
					renderableObjectsCount++;
				}
			}
		} 					
		renderObjects = new Renderer[renderableObjectsCount];			
		renderObjectsAlpha = new Renderer [renderableObjectsCount];			
		htKeyList.Clear();
		combineObjectsHt.Clear();
					
		// This local counter fills the arrays. It shadows the field, so the clipping cursor keeps
		// its position across resets.
		int renderIndex = 0;
		for ( int i = 0; i < allObjects.Length ;i ++ ){
			if( !allObjects[i].isPartOfStaticBatch 
				&& allObjects[i].gameObject.tag != "simple" 
				&& allObjects[i].gameObject.tag != "exDyn" ){
				if(allObjects[i].gameObject.layer == 21 
					|| allObjects[i].gameObject.layer == 17
					|| allObjects[i].gameObject.layer == 16
					|| allObjects[i].gameObject.layer == 18 ){
				
					renderObjects[renderIndex] = allObjects[i].renderer;
					
					// Each renderer gets a "_blend" sibling shown between the near and far planes;
					// an existing one is reused, otherwise a copy is made under the same parent. A
					// renderer without a parent looks for its copy among the root objects.
					Transform parentTransform = renderObjects[renderIndex].gameObject.transform.parent;
					Transform alphaObject = null;
					if ( parentTransform ){
						alphaObject = parentTransform.Find(renderObjects[renderIndex].gameObject.name+"_blend");
					} else {
						GameObject rootBlend = GameObject.Find("/"+renderObjects[renderIndex].gameObject.name+"_blend");
						if ( rootBlend ){ alphaObject = rootBlend.transform; }
					}
					if ( alphaObject ){
						renderObjectsAlpha[renderIndex] = alphaObject.renderer;
					} else {
						GameObject dup = (GameObject)GameObject.Instantiate(renderObjects[renderIndex].gameObject,renderObjects[renderIndex].transform.position,renderObjects[renderIndex].transform.rotation);
						dup.name = renderObjects[renderIndex].gameObject.name+"_blend";
						// Layer 0 keeps the copy out of the layer filter, so a later reset does
						// not treat it as a source renderer.
						dup.layer = 0;
						dup.transform.parent = renderObjects[renderIndex].transform.parent;
						dup.transform.localScale = renderObjects[renderIndex].transform.localScale;	
						shaderReplacer shaderReplacerInstance = dup.GetComponent(typeof(shaderReplacer)) as shaderReplacer; 
						
						Shader rs = null;
						// A shaderReplacer on the copy supplies its own shader; otherwise this
						// component's replaceShader is used.
						if ( shaderReplacerInstance != null ){ rs = shaderReplacerInstance.replaceShader; } else { rs = replaceShader; }
						for( var mindex  =  0;  mindex  <  dup.renderer.materials.Length;  mindex++)
						{		
							dup.renderer.materials[mindex].shader = rs;												
							// The shader receives this layer's scaled planes, with the far one
							// pulled in by 3: with far 60 and offset 1.5, _FarPlane is 87.
							dup.renderer.materials[mindex].SetFloat("_NearPlane",global.nearClippingPlane*global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer]);
							dup.renderer.materials[mindex].SetFloat("_FarPlane",(global.farClippingPlane*global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer])-3);
							// Copies are grouped by material name, so a copy with several
							// materials lands in several groups.
							if( combineObjectsHt.ContainsKey(dup.renderer.materials[mindex].name)){	
								Array dupArray = combineObjectsHt[dup.renderer.materials[mindex].name] as Array;
								dupArray.Push(dup.gameObject as GameObject);
							}
							else{																
								Array dupArr = new Array();
								dupArr.Push(dup.gameObject as GameObject);
								combineObjectsHt.Add(dup.renderer.materials[mindex].name,dupArr);
								htKeyList.Push(dup.renderer.materials[mindex].name);
							}														
						}
						renderObjectsAlpha[renderIndex] = dup.renderer;											
					}
					renderIndex++;					
				}
				
			}
		} 	 					
		// Index 0 of each group is the reference copy, and every later copy is pointed at its
		// material.
		foreach ( object key  in  htKeyList ){
			Array combineObjectArray = combineObjectsHt[key as string] as Array;
			for ( int i = 0; i<combineObjectArray.length ;i ++ ){
				if( i != 0 ){
					GameObject combineObject = combineObjectArray[i] as GameObject;
					GameObject combineObject0 = combineObjectArray[0] as GameObject;
					// Each copy takes the first copy's material of the group's name, so copies with
					// the same material name share one material; their other materials stay.
					staticDistanceClipping.shareGroupMaterial(combineObject.renderer, combineObject0.renderer, key as string);
				}
			}
		}
		// The first pass covers every renderer at once. Later passes are limited to global.dOpf,
		// which is lowered to the renderer count when larger.
		renderObjectsPerFrame = renderObjects.Length;
			
		clipRenderableObjects();
		
		if(global.dOpf > renderObjects.Length ){
			global.dOpf = renderObjects.Length;
		}
		renderObjectsPerFrame = global.dOpf;
	}
	
	void clipRenderableObjects(){
		// With global.visBetaData set, no renderer is changed and the cursor does not move.
		if( global.visBetaData ){ return; }
		for( var counter  =  0;  counter  <  renderObjectsPerFrame;  counter++)
		{		
			if ( renderIndex < renderObjects.Length && renderObjects[renderIndex] != null ){
				float dist = Vector3.Distance(renderObjects[renderIndex].transform.position,transform.position);
				// Bands, with near 20, far 60, offset 1 and adjust 5: distance 10 shows the
				// original, 40 shows the blend copy, and 70 hides both. Distances of 62, or
				// exactly 20, match no branch and keep their previous state.
				if ( dist > global.farClippingPlane*global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer] + global.clippingPlaneAdjust[renderObjects[renderIndex].gameObject.layer]){					
					renderObjects[renderIndex].enabled = false;
					if ( renderObjectsAlpha[renderIndex] ){
						renderObjectsAlpha[renderIndex].enabled = false;						
					}
				} else if ( dist < global.nearClippingPlane*global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer] ){
					renderObjects[renderIndex].enabled = true;					
					if ( renderObjectsAlpha[renderIndex] ){
						renderObjectsAlpha[renderIndex].enabled = false;						
					}
				}else if ( dist > global.nearClippingPlane*global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer] && dist < global.farClippingPlane*global.clippingPlaneOffset[renderObjects[renderIndex].gameObject.layer] ){
					renderObjects[renderIndex].enabled = false;					
					if ( renderObjectsAlpha[renderIndex] ){
						renderObjectsAlpha[renderIndex].enabled = true;
					}
					
				}			
			}
			// The cursor advances even past null or out-of-range slots and wraps only after the
			// pass. With 25 renderers and a budget of 10, the third pass checks 20 to 24, then
			// restarts at 0.
			renderIndex++;
		}
		if( renderIndex >= renderObjects.Length ){
			renderIndex = 0;
		}
	}	
	
	public void  Update (){
		bool acBool = true;
		// Both planes move together at 5 units per second, keeping their gap, and snap to the
		// targets once far reaches its target; 100 to 110 takes about 2 seconds. A zero addDist
		// leaves acDist set with no movement.
		if ( acDist == acBool ){
			if ( farClippingPlaneNew > global.farClippingPlane ){
				global.farClippingPlane = global.farClippingPlane + Time.deltaTime*5;
				global.nearClippingPlane = global.nearClippingPlane + Time.deltaTime*5;
				if ( global.farClippingPlane >= farClippingPlaneNew ){
					global.farClippingPlane = farClippingPlaneNew;
					global.nearClippingPlane = nearClippingPlaneNew;
					acDist = false;					
				}
			}
			if ( farClippingPlaneNew < global.farClippingPlane ){
				global.farClippingPlane = global.farClippingPlane - Time.deltaTime*5;
				global.nearClippingPlane = global.nearClippingPlane - Time.deltaTime*5;
				if ( global.farClippingPlane <= farClippingPlaneNew ){
					global.farClippingPlane = farClippingPlaneNew;
					global.nearClippingPlane = nearClippingPlaneNew;
					acDist = false;					
				}
			}
		}		
		clipRenderableObjects();
	}
}
