// Stand-in for the Unity engine: colliders and rigidbodies keep their values (no simulation, so IgnoreCollision has nothing to change); CharacterController.Move moves the transform; Physics.Raycast hits nothing unless the host's EngineHost.RaycastHandler says so, Collider.Raycast tests the collider's bounding box; OverlapSphere tests the colliders' bounding volumes as Unity's documentation says.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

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
		/// <summary>
		/// The cube of side 2 × radius is scaled per axis and rotated, so a non-uniform scale gives
		/// a stretched box, while Unity scales the sphere's radius by the largest absolute
		/// component of the scale.
		/// </summary>
		public override Bounds bounds { get { return WorldBox(transform, center, Vector3.one * radius * 2f); } }
	}

	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public override Bounds bounds { get { return sharedMesh == null ? base.bounds : WorldBox(transform, sharedMesh.bounds.center, sharedMesh.bounds.size); } }
	}

	public sealed class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 center;
		public bool isGrounded;
		public Vector3 velocity;
		public CollisionFlags collisionFlags;
		public override Bounds bounds { get { return WorldBox(transform, center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			// No collision is tested, so the flags are always None and isGrounded never changes,
			// whereas Unity sets both from the contacts the move runs into.
			return collisionFlags = CollisionFlags.None;
		}
	}

	public sealed class Rigidbody : Component
	{
		bool sleeping;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f;
		public bool isKinematic;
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
		/// <summary>
		/// Velocity changes at once here, while Unity gathers the force and applies it at the next
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) { velocity += Change(force, mode); sleeping = false; } }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) { angularVelocity += Change(torque, mode); sleeping = false; } }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 c = worldCenterOfMass, from = explosionPosition - Vector3.up * upwardsModifier, d = c - from;
			float dist = (c - explosionPosition).magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			AddForce(d.normalized * f, mode);
		}
		/// <summary>
		/// Nothing ever sets sleeping, so this always returns false, while Unity puts slow bodies
		/// to sleep and then reports true.
		/// </summary>
		public bool IsSleeping() { return sleeping; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		/// <summary>
		/// This is always 0 here because nothing sets it, while Unity gives -1 when the collider
		/// hit is not a MeshCollider.
		/// </summary>
		public int triangleIndex { get; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; set; }
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; }
		public Vector3 normal { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public sealed class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		public static int solverIterationCount = 6;
		internal static void Reset() { solverIterationCount = 6; }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true) { }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit? h = EngineHost.RaycastHandler == null ? null : EngineHost.RaycastHandler(ray, distance, layerMask);
			hitInfo = h ?? new RaycastHit();
			return h.HasValue;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.bounds.SqrDistance(position) <= radius * radius) r.Add(c);
			return r.ToArray();
		}
	}
}
