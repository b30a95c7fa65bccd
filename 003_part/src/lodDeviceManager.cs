/*
 * Adjusts one object to the device's render detail as it wakes. It may swap in a material and a
 * mesh, destroy a script or the whole object, give the renderer a distinct material, remove a glow
 * script and unload unused assets. Each per-detail array is indexed through
 * lodInfo.getRenderDetail with that array's length, and an empty array skips its step. Nothing
 * runs without a globals-tagged object that carries a globals component.
 */
using UnityEngine;

[System.Serializable]
public class lodDeviceManager : MonoBehaviour
{	
	globals global;
	
	public MonoBehaviour destroyScript;
	public MonoBehaviour glowScript;
	public bool destroySelf;
	public bool applyMaterialToChildren;
	public Material [] lodMaterials;
	public Mesh [] lodMeshes;
	public int [] destroyByDevice;
	public int [] breakBatching;
	public bool unloadAssets;
	
	/// <summary>
	/// destroySelf defaults to true, so a destroy flag of 1 removes the whole object unless the
	/// inspector turns it off.
	/// </summary>
	public lodDeviceManager(){
		destroySelf = true;
	}
	
	public void  Awake (){
		GameObject globalsObject = GameObject.FindWithTag("globals");
		if ( globalsObject == null ){ return; }
		global = globalsObject.GetComponent("globals") as globals;		
		
		if ( global == null ) { return; }
			
		setLodLevel();
	}	
	
	public void  setLodLevel (){
		bool done = false;		
		if ( lodMaterials.Length > 0 ){
			if ( applyMaterialToChildren ){
				// Only enabled MeshRenderers on this object and its children get the material;
				// disabled ones keep theirs.
				Component [] childRender = gameObject.GetComponentsInChildren(typeof(MeshRenderer));				
				foreach( Component item  in  childRender)
				{					
					if ( (item as MeshRenderer) && ((MeshRenderer)item).enabled ){
						((MeshRenderer)item).material = lodMaterials[lodInfo.getRenderDetail(lodMaterials.Length)];
					}
				}
			} else {
				if ( renderer ){
					renderer.sharedMaterial = lodMaterials[lodInfo.getRenderDetail(lodMaterials.Length)];
				}
			}
			
			// Outside a performance test, the arrays are released after use.
			if( !global.performanceTest ){
				lodMaterials = null;
			}
			done = true;
		}
		
		if ( lodMeshes.Length > 0 ){			
			MeshFilter meshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
			meshFilter.sharedMesh = lodMeshes[lodInfo.getRenderDetail(lodMeshes.Length)];
			done = true;
			if( !global.performanceTest ){
				lodMeshes = null;
			}
		}	
		
		if ( destroyByDevice.Length > 0 ){
			if ( destroyByDevice[lodInfo.getRenderDetail(destroyByDevice.Length)] == 1 ){
				if ( destroyScript ){
					Destroy(destroyScript);
				}
				if ( destroySelf ){
					// Destroy takes effect at the end of the frame, so the later steps still run
					// on this object.
					Destroy(gameObject);
				}
				done = true;
			}	
		}
		
		if ( breakBatching.Length > 0 ){
			if ( breakBatching[lodInfo.getRenderDetail(breakBatching.Length)] == 1 ){
				if ( renderer ){
					// Reading renderer.material gives this renderer its own material instance,
					// whose red channel then drops by 0.001.
					float rVal = renderer.material.color.r-0.001f;
					Color tempCol = renderer.material.color;
					tempCol.r = rVal;
					renderer.material.color = tempCol;
				}
			}
		}	
		
		if( !lodInfo.isGlow() ){
			Destroy(glowScript);
		}
		
		if ( unloadAssets ){
			// Unloading happens only when a material, a mesh or a destroy flag was applied.
			if(done){
				Resources.UnloadUnusedAssets();
			}
		}
	}		
}
