// Stand-in for Unity's physics components and queries: colliders are axis-aligned boxes from their bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public partial class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}
	public partial class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public partial class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public partial class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2; }
	public partial class MeshCollider : Collider { }
	public partial class WheelCollider : Collider { }

	public partial class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime / mass : mode == ForceMode.Impulse ? force / mass
				: mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
		}
	}

	public partial class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f, slopeLimit = 45, stepOffset = 0.3f;
		public Vector3 center;
		public bool isGrounded { get; internal set; }
		public Vector3 velocity { get; internal set; }
		public CollisionFlags collisionFlags { get; internal set; }
	}

	public partial class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public partial class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public float moveLength { get; internal set; }
	}

	public partial struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static partial class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignoredPairs = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { ignoredLayers.Clear(); ignoredPairs.Clear(); }
		internal static void Simulate() { }

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2)); }
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignoredPairs.Add(new KeyValuePair<Collider, Collider>(a, b)); ignoredPairs.Add(new KeyValuePair<Collider, Collider>(b, a)); }
			else { ignoredPairs.Remove(new KeyValuePair<Collider, Collider>(a, b)); ignoredPairs.Remove(new KeyValuePair<Collider, Collider>(b, a)); }
		}
		internal static bool Ignored(Collider a, Collider b)
		{
			return GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || ignoredPairs.Contains(new KeyValuePair<Collider, Collider>(a, b));
		}
	}
}
