// Stand-in for the Unity engine: colliders and rigidbodies keep their values (no simulation); CharacterController.Move moves the transform; a raycast hits nothing unless the host's EngineHost.RaycastHandler says so; OverlapSphere tests the colliders' bounding volumes as Unity's documentation says.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal static Bounds WorldBox(Transform t, Vector3 c, Vector3 size)
		{
			Vector3 e = size * 0.5f; Bounds b = new Bounds(t.TransformPoint(c - e), Vector3.zero);
			for (int i = 1; i < 8; i++) b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			float d; hitInfo = new RaycastHit();
			if (!enabled || !bounds.IntersectRay(ray, out d) || d > distance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this };
			return true;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return WorldBox(transform, center, size); } }
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { return WorldBox(transform, center, Vector3.one * radius * 2f); } }
	}

	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		public override Bounds bounds { get { Vector3 s = Vector3.one * radius * 2f; s[direction] = Mathf.Max(height, radius * 2f); return WorldBox(transform, center, s); } }
	}

	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		public override Bounds bounds { get { return sharedMesh == null ? base.bounds : WorldBox(transform, sharedMesh.bounds.center, sharedMesh.bounds.size); } }
	}

	public sealed class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center;
		public bool isGrounded, detectCollisions = true;
		public Vector3 velocity;
		public CollisionFlags collisionFlags;
		public override Bounds bounds { get { return WorldBox(transform, center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return collisionFlags = CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed) { Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime); return isGrounded; }
	}

	public sealed class Rigidbody : Component
	{
		bool sleeping;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		public bool freezeRotation { get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; } set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) { velocity += Change(force, mode); sleeping = false; } }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) { angularVelocity += Change(torque, mode); sleeping = false; } }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 c = worldCenterOfMass, from = explosionPosition - Vector3.up * upwardsModifier, d = c - from;
			float dist = (c - explosionPosition).magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			AddForce(d.normalized * f, mode);
		}
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 barycentricCoordinate { get; set; }
		public Vector2 textureCoord { get; set; }
		public float distance { get; set; }
		public int triangleIndex { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; set; }
		public Collider collider { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; set; }
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 moveDirection { get; set; }
		public float moveLength { get; set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public sealed class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static int solverIterationCount = 6;
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		internal static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); solverIterationCount = 6; ignored.Clear(); ignoredLayers.Clear(); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			var a = new KeyValuePair<Collider, Collider>(collider1, collider2); var b = new KeyValuePair<Collider, Collider>(collider2, collider1);
			if (ignore) { ignored.Add(a); ignored.Add(b); } else { ignored.Remove(a); ignored.Remove(b); }
		}
		public static bool GetIgnoreCollision(Collider collider1, Collider collider2) { return ignored.Contains(new KeyValuePair<Collider, Collider>(collider1, collider2)); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { int a = layer1 * 32 + layer2, b = layer2 * 32 + layer1; if (ignore) { ignoredLayers.Add(a); ignoredLayers.Add(b); } else { ignoredLayers.Remove(a); ignoredLayers.Remove(b); } }
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers.Contains(layer1 * 32 + layer2); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit? h = EngineHost.RaycastHandler == null ? null : EngineHost.RaycastHandler(ray, distance, layerMask);
			hitInfo = h ?? new RaycastHit();
			return h.HasValue;
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(ray, out h, distance, layerMask) ? new[] { h } : new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Linecast(start, end, out h, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray, out hitInfo, distance, layerMask); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.bounds.SqrDistance(position) <= radius * radius) r.Add(c);
			return r.ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) { return OverlapSphere(position, radius, layerMask).Length > 0; }
	}
}
