// Stand-in for the Unity engine: Rect, Bounds, Ray and Plane with Unity's documented maths.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
		public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
		public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } set { x = value.x - width / 2f; y = value.y - height / 2f; } }
		public float xMin { get { return x; } set { float m = xMax; x = value; width = m - x; } }
		public float yMin { get { return y; } set { float m = yMax; y = value; height = m - y; } }
		public float xMax { get { return x + width; } set { width = value - x; } }
		public float yMax { get { return y + height; } set { height = value - y; } }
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
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }
		public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
		public void Encapsulate(Bounds bounds) { Encapsulate(bounds.min); Encapsulate(bounds.max); }
		public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
		public bool Intersects(Bounds o) { Vector3 a = min, b = max, c = o.min, d = o.max; return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z; }
		public Vector3 ClosestPoint(Vector3 p) { return Vector3.Max(min, Vector3.Min(max, p)); }
		public float SqrDistance(Vector3 p) { return (ClosestPoint(p) - p).sqrMagnitude; }
		public bool IntersectRay(Ray ray) { float d; return IntersectRay(ray, out d); }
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
		public static bool operator ==(Bounds a, Bounds b) { return a.center == b.center && a.extents == b.extents; }
		public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
		public override bool Equals(object other) { return other is Bounds b && m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents); }
		public override int GetHashCode() { return m_Center.GetHashCode() ^ m_Extents.GetHashCode() << 2; }
		public override string ToString() { return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents); }
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
		public override string ToString() { return string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction); }
	}

	public struct Plane
	{
		Vector3 m_Normal; float m_Distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }
		public Plane(Vector3 inNormal, float d) { m_Normal = inNormal.normalized; m_Distance = d; }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public float GetDistanceToPoint(Vector3 inPt) { return Vector3.Dot(m_Normal, inPt) + m_Distance; }
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal), ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vdot, 0f)) { enter = 0f; return false; }
			enter = ndot / vdot; return enter > 0f;
		}
	}
}
