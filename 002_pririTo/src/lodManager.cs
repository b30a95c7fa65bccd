/*
 * Adapts its object on Awake to the quality settings in lodInfo. Each non-empty array has one
 * entry per detail level, and the entry for the current level picks a material, a mesh, whether to
 * destroy the object, an atlas size or a menu texture. The glow script is removed when glow is
 * off.
 */
using UnityEngine;
using pririTo;

public class lodManager : MonoBehaviour {

	public Material[] lodMaterials;
	public int[] destroyByDevice;
	public int[] destroyByLanguage;
	public int[] loadAtlasByDevice;
	
	public Mesh[] lodMeshes;
	
	public string[] uiTexture;
	
	public MonoBehaviour destroyScript;
	public MonoBehaviour glowScript;
	
	public bool destroySelf = true;
	
	// Use this for initialization
	void Awake () 
	{
		DiagnosticManager.AwakeBegin(this) ;
		if(lodMaterials.Length > 0)
		{
			// The index is clamped, so a device with a higher detail level than there are entries
			// uses the last one.
			renderer.sharedMaterial = lodMaterials[lodInfo.getRenderDetail(lodMaterials.Length)];
		}
		if(lodMeshes.Length > 0){
			MeshFilter mFilter = (MeshFilter)gameObject.GetComponent( typeof( MeshFilter )) ;
			mFilter.sharedMesh = lodMeshes[lodInfo.getRenderDetail(lodMeshes.Length)];	
		}
		if(destroyByDevice.Length > 0){
			if(destroyByDevice[lodInfo.getRenderDetail(destroyByDevice.Length)] == 1){
				if(destroyScript){
					Destroy(destroyScript);
				}
				if(destroySelf)
				{
					// Destroy takes effect at the end of the frame, so the rest of Awake still
					// runs.
					Destroy(gameObject);
				}
			}
		}
		if(destroyByLanguage.Length > 0){
			// Indexed by language id, with one entry per language.
			if(destroyByLanguage[langManager.getLangID()] == 1){
				if(gameObject){
					Destroy(gameObject);
				}
			}
		}
		if(loadAtlasByDevice.Length > 0){
			int rDetail = loadAtlasByDevice[lodInfo.getRenderDetail(loadAtlasByDevice.Length)];
			if(rDetail > 0)
			{
				UISlicedSprite[] sprites = gameObject.GetComponentsInChildren<UISlicedSprite>();

				foreach(UISlicedSprite slicedSprite in sprites)
				{
					string aName = slicedSprite.atlas.name;
					// For atlas "menu" and value 2, the path is "GUI/atlas/menu/menu_2k".
					string path = "GUI/atlas/" + aName + "/" + aName + "_" + rDetail + "k";
					
					GameObject atlasObject = Resources.Load(path, typeof(GameObject)) as GameObject;
					
					if(atlasObject!=null)
						slicedSprite.atlas = atlasObject.GetComponent<UIAtlas>() ;
				}
			}
		}
		if(uiTexture.Length > 0)
		{
			UITexture gui2DTex = (UITexture)GetComponent( typeof( UITexture )) ;
			
			string texName = uiTexture[lodInfo.getRenderDetail(uiTexture.Length)];
			Texture2D tex = Resources.Load("mainMenu/" + texName ) as Texture2D ;
			
			if(tex != null)
			{
				gui2DTex.material.mainTexture = tex;
				// Frees assets that are no longer referenced, such as the texture just replaced.
				Resources.UnloadUnusedAssets();
			}
		}
		if(!lodInfo.isGlow())
		{
			Destroy(glowScript);
		}
		DiagnosticManager.AwakeEnd(this) ;	
	}
	
}
