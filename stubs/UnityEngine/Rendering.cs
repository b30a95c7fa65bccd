// Stand-in for the Unity engine: renderers, materials, shaders, textures, meshes and render settings hold the values set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Renderers and mesh filters tag a copied asset with their own id. The first read of material,
	/// materials or mesh clones the shared asset, and later reads return that same copy; everything
	/// else only stores the values set on it.
	/// </summary>
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		public bool enabled { get; set; } = true;
		public bool isPartOfStaticBatch { get; internal set; }
		public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; } }
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = value == null ? new Material[0] : (Material[])value.Clone(); } }
		public Material material
		{
			get { Material m = sharedMaterial; if (m != null && m.owner != id) sharedMaterial = m = new Material(m) { name = m.name + " (Instance)", owner = id }; return m; }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++) if (shared[i] != null && shared[i].owner != id) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)", owner = id };
				return (Material[])shared.Clone();
			}
			set { sharedMaterials = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public sealed class StaticBatchingUtility
	{
		/// <summary>
		/// Only sets isPartOfStaticBatch on MeshRenderers under the root that also have a
		/// MeshFilter, and merges no meshes, unlike Unity, which combines them into batch meshes.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { foreach (MeshRenderer r in staticBatchRoot.GetComponentsInChildren<MeshRenderer>()) if (r.GetComponent<MeshFilter>() != null) r.isPartOfStaticBatch = true; }
	}

	public class Material : Object
	{
		internal Dictionary<string, object> props = new Dictionary<string, object>();
		internal int owner;
		public Shader shader;
		public int renderQueue = -1;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; renderQueue = source.renderQueue; props = new Dictionary<string, object>(source.props); }
		T Get<T>(string n, T def) { object v; return props.TryGetValue(n, out v) && v is T ? (T)v : def; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public void SetVector(string propertyName, Vector4 vector) { props[propertyName] = vector; }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "_ST.offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST.offset", Vector2.zero); }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
		internal static void ResetGlobals() { globals.Clear(); }
		/// <summary>
		/// Any name gives a new Shader here, so Find never returns null, unlike Unity, which gives
		/// null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void SetGlobalColor(string propertyName, Color color) { globals[propertyName] = color; }
		public static void SetGlobalFloat(string propertyName, float value) { globals[propertyName] = value; }
		public static void SetGlobalVector(string propertyName, Vector4 vec) { globals[propertyName] = vec; }
		public static void SetGlobalTexture(string propertyName, Texture tex) { globals[propertyName] = tex; }
		static T Get<T>(string n) { object v; return globals.TryGetValue(n, out v) && v is T ? (T)v : default(T); }
		public static Color GetGlobalColor(string propertyName) { return Get<Color>(propertyName); }
		public static Vector4 GetGlobalVector(string propertyName) { return Get<Vector4>(propertyName); }
	}


	public class Texture : Object
	{
		protected int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
		public float mipMapBias;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
				/// <summary>
				/// Accepts only data that starts like the PNG signature and reads just the width
				/// and height from its header. No pixels are decoded, and JPEG data, which Unity
				/// loads, gives false.
				/// </summary>
				public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
			w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19]; h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public sealed class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] u = new Vector2[0];
		Color[] c = new Color[0];
		List<int[]> sub = new List<int[]> { new int[0] };
		public Bounds bounds;
		internal int owner;
		internal Mesh Copy() { return new Mesh { v = v, n = n, u = u, c = c, sub = new List<int[]>(sub), bounds = bounds }; }
		public Vector3[] vertices { get { return (Vector3[])v.Clone(); } set { v = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])n.Clone(); } set { n = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])u.Clone(); } set { u = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])c.Clone(); } set { c = (Color[])value.Clone(); } }
		public int subMeshCount { get { return sub.Count; } }
		public int[] GetTriangles(int submesh) { return (int[])sub[submesh].Clone(); }
		public int[] triangles
		{
			get { List<int> all = new List<int>(); foreach (int[] t in sub) all.AddRange(t); return all.ToArray(); }
			set { sub = new List<int[]> { (int[])value.Clone() }; RecalculateBounds(); }
		}
		public void Clear() { v = new Vector3[0]; n = new Vector3[0]; u = new Vector2[0]; c = new Color[0]; sub = new List<int[]> { new int[0] }; bounds = new Bounds(); }
		public void RecalculateBounds()
		{
			if (v.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(v[0], Vector3.zero);
			foreach (Vector3 p in v) b.Encapsulate(p);
			bounds = b;
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh
		{
			get { if (sharedMesh == null) sharedMesh = new Mesh { owner = id }; else if (sharedMesh.owner != id) { Mesh m = sharedMesh.Copy(); m.name = sharedMesh.name + " Instance"; m.owner = id; sharedMesh = m; } return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public sealed class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static float fogDensity;
		internal static void Reset() { fog = false; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); fogDensity = 0.01f; }
		static RenderSettings() { Reset(); }
	}

	public sealed class Font : Object { }

	public sealed class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
