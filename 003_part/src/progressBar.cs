/*
 * Scrolls a bar mesh's texture sideways and keeps the object floating above its parent.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class progressBar : MonoBehaviour
{
	private Vector2[] baseUV;
	private MeshFilter meshFilter;
	private Mesh objMesh;
	private float yOffset;

	public virtual void Start()
	{
		meshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
		if (meshFilter)
		{
			objMesh = meshFilter.mesh;
			baseUV = objMesh.uv;
			// The bar floats one unit above its parent until setYOffset changes the height.
			yOffset = 1f;
		}
	}
	public virtual void updateBar(float offset)
	{
		if (objMesh)
		{
			// The offset is clamped to 0 through 0.48 and added to the UVs saved at Start, so
			// calls don't accumulate; 0.7 gives 0.48.
			offset = Mathf.Clamp(offset, 0, 0.48f);
			Vector2[] uvs = null;
			uvs = objMesh.uv;
			for (int i = 0; i < Extensions.get_length(uvs); i++)
			{
				uvs[i].x = baseUV[i].x + offset;
			}
			objMesh.uv = uvs;
		}
	}
	public virtual void setYOffset(float yOff)
	{
		yOffset = yOff;
	}
	public virtual void LateUpdate()
	{
		if (transform.parent != null)
		{
			// This runs in LateUpdate, after the Update calls, so it uses the parent's position
			// for that frame.
			transform.position = transform.parent.position + Vector3.up * yOffset;
		}
	}
	public virtual void Main()
	{
	}
}
