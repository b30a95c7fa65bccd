// Stand-in for Unity's Standard Assets MeshCombineUtility: Combine gives a new, empty mesh (nothing is drawn here).
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		return mesh;
	}
}
