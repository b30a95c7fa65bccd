// Replacement for Unity's Standard Assets MeshCombineUtility: joins the instances' meshes into one, each moved by its
// instance's matrix. Triangle strips are a drawing matter, so the result is always a triangle list.
using System.Collections.Generic;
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
		List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<Color> colors = new List<Color>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance instance in combines)
		{
			Vector3[] v = instance.mesh.vertices, n = instance.mesh.normals;
			Vector2[] u = instance.mesh.uv;
			Color[] c = instance.mesh.colors;
			foreach (int t in instance.mesh.GetTriangles(instance.subMeshIndex)) triangles.Add(t + vertices.Count);
			for (int i = 0; i < v.Length; i++)
			{
				vertices.Add(instance.transform.MultiplyPoint(v[i]));
				normals.Add(i < n.Length ? instance.transform.MultiplyVector(n[i]).normalized : Vector3.zero);
				uv.Add(i < u.Length ? u[i] : Vector2.zero);
				colors.Add(i < c.Length ? c[i] : Color.white);
			}
		}
		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		mesh.normals = normals.ToArray();
		mesh.uv = uv.ToArray();
		mesh.colors = colors.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
