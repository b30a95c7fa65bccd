// Stand-in for the Unity engine: Camera (perspective projection computed from its transform and Screen size; replacement shaders are ignored, as nothing is drawn), Light, GUILayer, GUITexture and GUIText; they hold the values set on them.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public void SetReplacementShader(Shader shader, string replacementTag) { }
		public void ResetReplacementShader() { }
		public static Camera[] allCameras { get { return System.Array.FindAll((Camera[])FindObjectsOfType(typeof(Camera)), c => c.enabled); } }
		public static Camera main { get { foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c; return null; } }
		public static Camera mainCamera { get { return main; } }
		/// <summary>
		/// Read-only here and always derived from rect and the Screen size, while Unity also lets
		/// scripts set pixelRect.
		/// </summary>
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }
		public Matrix4x4 cameraToWorldMatrix { get { return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one) * Matrix4x4.Scale(new Vector3(1f, 1f, -1f)); } }
		public Matrix4x4 worldToCameraMatrix { get { return cameraToWorldMatrix.inverse; } }
		/// <summary>
		/// Unity also lets scripts assign projectionMatrix and reset it later. This stub has no
		/// setter and always builds the matrix from fieldOfView, aspect and the clip planes.
		/// </summary>
		public Matrix4x4 projectionMatrix { get { return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); } }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = worldToCameraMatrix.MultiplyPoint(position);
			Vector4 c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
			return new Vector3((c.x / c.w + 1f) * 0.5f, (c.y / c.w + 1f) * 0.5f, -v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hy = position.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			return cameraToWorldMatrix.MultiplyPoint(new Vector3((position.x * 2f - 1f) * hy * aspect, (position.y * 2f - 1f) * hy, -position.z));
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 a = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(a, a - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
		public LightShadows shadows;
		public int cullingMask = -1;
	}

	public sealed class GUILayer : Behaviour { }

	public sealed class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public sealed class GUIText : Behaviour
	{
		Material mat;
		public string text = "";
		public Font font;
		public int fontSize;
		public TextAnchor anchor;
		public Vector2 pixelOffset;
		public Material material { get { return mat ?? (mat = new Material((Shader)null) { name = "Font Material" }); } }
	}

}
