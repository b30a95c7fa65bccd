// Stand-in for the Unity engine: Rect, Bounds and Ray with Unity's documented maths.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The edge properties xMin, yMin, xMax and yMax can only be read here, whereas Unity's setters
	/// move one edge and keep the opposite edge in place.
	/// </summary>
	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }
		public bool Contains(Vector3 point) { return Contains((Vector2)point); }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object other) { return other is Rect r && this == r; }
		public override int GetHashCode() { return x.GetHashCode() ^ width.GetHashCode() << 2 ^ y.GetHashCode() >> 2 ^ height.GetHashCode() >> 1; }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public struct Bounds
	{
		Vector3 m_Center, m_Extents;
		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }
		public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
		public Vector3 ClosestPoint(Vector3 p) { return Vector3.Max(min, Vector3.Min(max, p)); }
		public float SqrDistance(Vector3 p) { return (ClosestPoint(p) - p).sqrMagnitude; }
		public bool IntersectRay(Ray ray, out float distance)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; Vector3 a = min, b = max;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(ray.direction[i]) < 1E-08f) { if (ray.origin[i] < a[i] || ray.origin[i] > b[i]) return false; continue; }
				float t1 = (a[i] - ray.origin[i]) / ray.direction[i], t2 = (b[i] - ray.origin[i]) / ray.direction[i];
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2)); tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
			}
			if (tmax < tmin || tmax < 0f) return false;
			distance = tmin < 0f ? 0f : tmin; return true;
		}
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
		public override string ToString() { return string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction); }
	}
}
