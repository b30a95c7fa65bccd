/*
 * Waits waitForSeconds after Awake, then merges the meshes of every child that has an enabled
 * renderer and a mesh, grouping them by shared material. Each such child adds one instance per
 * material slot, transformed into this object's local space, and its renderer is then disabled so
 * only the merged result draws. If there is just one material overall, the merged mesh goes on
 * this object's own MeshFilter and MeshRenderer; otherwise a child named "Combined mesh" is built
 * for each material. MeshCombineUtility.Combine does the actual geometry merge.
 */
using UnityEngine;
using System.Collections;

/// This script combines the children of the attached game object

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	/// <summary>
	/// Delay in whole seconds before the combine starts.
	/// </summary>
	public int waitForSeconds;
	
    /// Whether the resulting mesh should create triangle strips or triangles (default)
    public bool generateTriangleStrips = true;
	
    void Awake ()
    {
		StartCoroutine(combine());
    }

	IEnumerator combine() {
		yield return new WaitForSeconds(waitForSeconds);
		
		// Get all mesh filters and combine them
	    Component[] filters = GetComponentsInChildren (typeof(MeshFilter));
	    // Multiplied with each child's localToWorld so vertices land in this object's local space;
	    // e.g. a child at world (5,0,0) under an unrotated, unscaled parent at world (2,0,0) ends
	    // up at local (3,0,0).
	    Matrix4x4 myTransform = transform.worldToLocalMatrix;
	    Hashtable materialToMesh = new Hashtable ();

	    for (int i = 0; i < filters.Length; i++) {
	        MeshFilter filter = (MeshFilter)filters[i];
	        Renderer curRenderer = filters[i].renderer;
	        MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
	        instance.mesh = filter.sharedMesh;
	
	        // Children with a disabled renderer or no mesh are skipped, so they are neither merged
	        // nor hidden.
	        if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
	            instance.transform = myTransform * filter.transform.localToWorldMatrix;
	
	            Material[] materials = curRenderer.sharedMaterials;
	    
	            for (int m = 0; m < materials.Length; m++) {
	                // Material slots beyond the mesh's sub-mesh count reuse the last sub-mesh;
	                // e.g. 3 materials on a 2-sub-mesh mesh give indices 0, 1, 1.
	                instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
	            
	                // Groups instances by material reference, creating the list the first time a
	                // material is seen.
	                ArrayList objects = (ArrayList)materialToMesh[materials[m]];
	                if (objects != null) {
	                    objects.Add (instance);
	                }
	                else {
	                    objects = new ArrayList ();
	                    objects.Add (instance);
	                    materialToMesh.Add (materials[m], objects);
	                } 
	            }
	    
	            curRenderer.enabled = false;
	        }
	    }

			foreach (DictionaryEntry de in materialToMesh) {
				ArrayList elements = (ArrayList)de.Value;
				MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray (typeof(MeshCombineUtility.MeshInstance));
				
				// Counts distinct materials across all children, not entries in this group.
				if (materialToMesh.Count == 1)
				{
					if (GetComponent(typeof(MeshFilter)) == null)
						gameObject.AddComponent(typeof(MeshFilter));
					if (!GetComponent("MeshRenderer"))
						gameObject.AddComponent("MeshRenderer");
					MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
					filter.mesh = MeshCombineUtility.Combine (instances, generateTriangleStrips);
					renderer.material = (Material)de.Key;
					renderer.enabled = true;
				}
				else
				{
					// Identity local transform keeps the combined vertices, already in this
					// object's space, in place.
					GameObject go = new GameObject("Combined mesh");
					go.transform.parent = transform;
					go.transform.localScale = Vector3.one;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localPosition = Vector3.zero;
					go.AddComponent(typeof(MeshFilter));
					go.AddComponent("MeshRenderer");
					go.renderer.material = (Material)de.Key;
					MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
					filter.mesh = MeshCombineUtility.Combine (instances, generateTriangleStrips);
				}
			}
	}
}
