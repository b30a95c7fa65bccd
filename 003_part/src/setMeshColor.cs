/*
 * Paints every vertex of a mesh one flat colour at Start, using this object when gObj is unset.
 */
using System;
using UnityEngine;
[Serializable]
public class setMeshColor : MonoBehaviour
{
	public GameObject gObj;
	public Vector4 meshColor;

	public virtual void Start()
	{
		setMeshColor self = this;
		if (gObj == null)
		{
			gObj = gameObject;
		}
		if (gObj)
		{
			self.changeVertexColor(gObj, meshColor);
		}
	}
	private void changeVertexColor(GameObject newObj, Vector4 lmColor)
	{
		Mesh mesh = ((MeshFilter)newObj.GetComponent(typeof(MeshFilter))).mesh;
		var verts = mesh.vertices;
		// There is one colour per vertex, matching the vertex count that Mesh.colors needs;
		// meshColor's x, y, z and w become r, g, b and a.
		var colors = new Color[verts.Length];
		for (int i = 0; i < verts.Length; i++)
		{
			colors[i] = new Color(lmColor.x, lmColor.y, lmColor.z, lmColor.w);
		}
		mesh.colors = colors;
	}
	public virtual void Main()
	{
	}
}
