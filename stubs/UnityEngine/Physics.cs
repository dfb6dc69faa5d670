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
		/// <summary>The rigidbody on the collider's object or on its nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}
		/// <summary>The world-space box around the collider.</summary>
		public Bounds bounds { get { return Box(LocalCenter, LocalSize); } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		internal virtual Bounds Box(Vector3 center, Vector3 size)
		{
			var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
			return b;
		}
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}
	public partial class SphereCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
	}
	public partial class CapsuleCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f, height = 2;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2); } }
	}
	public partial class MeshCollider : Collider { }
	public partial class WheelCollider : Collider { }

	public partial class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		/// <summary>
		/// Simulate reads neither these constraints nor angularVelocity, so no axis is frozen and
		/// no body turns, unlike Unity.
		/// </summary>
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
		/// <summary>
		/// Move never reads slopeLimit or stepOffset, so the controller neither climbs steps nor is
		/// held back by steep slopes, unlike Unity's controller.
		/// </summary>
		public float height = 2, radius = 0.5f, slopeLimit = 45, stepOffset = 0.3f;
		public Vector3 center;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2); } }
		public bool isGrounded { get; internal set; }
		public Vector3 velocity { get; internal set; }
		public CollisionFlags collisionFlags { get; internal set; }

		/// <summary>Moves by the motion, axis by axis, stopping at solid colliders.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			var flags = CollisionFlags.None;
			var hits = new List<ControllerColliderHit>();
			Vector3 start = transform.position;
			for (int axis = 0; axis < 3; axis++)
			{
				float d = axis == 0 ? motion.x : axis == 1 ? motion.y : motion.z;
				if (d == 0) continue;
				d = Swept(axis, d);
				Vector3 step = axis == 0 ? new Vector3(d, 0, 0) : axis == 1 ? new Vector3(0, d, 0) : new Vector3(0, 0, d);
				transform.position += step;
				foreach (var other in Physics.Solids(this))
				{
					Bounds me = bounds, b = other.bounds;
					if (!Physics.Overlap(me, b)) continue;
					float back = d > 0 ? b.min[axis] - me.max[axis] : b.max[axis] - me.min[axis];
					Vector3 fix = Vector3.zero;
					fix[axis] = back;
					transform.position += fix;
					flags |= axis != 1 ? CollisionFlags.Sides : d < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					hits.Add(new ControllerColliderHit { controller = this, collider = other, moveDirection = step.normalized, moveLength = motion.magnitude,
						normal = -step.normalized, point = transform.position + Vector3.Scale(step.normalized, bounds.extents) });
				}
			}
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (var hit in hits) Engine.Send(gameObject, "OnControllerColliderHit", hit, false);
			return flags;
		}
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

		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { ignoredLayers.Clear(); ignoredPairs.Clear(); touching.Clear(); }

		/// <summary>Overlap with some depth: boxes that only touch do not count.</summary>
		internal static bool Overlap(Bounds a, Bounds b)
		{
			const float e = 1e-4f;
			return a.min.x < b.max.x - e && a.max.x > b.min.x + e && a.min.y < b.max.y - e && a.max.y > b.min.y + e && a.min.z < b.max.z - e && a.max.z > b.min.z + e;
		}
		static Collider[] Live() { return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToArray(); }
		/// <summary>The solid colliders that the given one is not set to pass through.</summary>
		internal static IEnumerable<Collider> Solids(Collider self)
		{
			return Live().Where(c => !c.isTrigger && c.gameObject != self.gameObject && !Ignored(self, c));
		}

		/// <summary>One physics step: rigidbodies move by their velocity, then trigger overlaps are reported.</summary>
		internal static void Simulate()
		{
			float dt = Time.fixedDeltaTime;
			var live = Live();
			var boxes = live.ToDictionary(c => c, c => c.bounds);
			foreach (var body in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => !r.isKinematic))
			{
				if (body.useGravity) body.velocity += gravity * dt;
				var own = body.GetComponent<Collider>();
				for (int axis = 0; axis < 3; axis++)
				{
					Vector3 step = Vector3.zero;
					step[axis] = body.velocity[axis] * dt;
					if (step[axis] == 0) continue;
					body.transform.position += step;
					if (own == null || own.isTrigger || !own.enabled) continue;
					Bounds moved = own.bounds;
					var hit = live.FirstOrDefault(c => c && !c.isTrigger && !Ignored(own, c) && Overlap(moved, boxes[c]) && !Overlap(boxes[own], boxes[c]) && c.attachedRigidbody != body);
					boxes[own] = moved;
					if (hit == null) continue;
					body.transform.position -= step;
					boxes[own] = own.bounds;
					var relative = body.velocity;
					// A blocked body only loses that axis of its velocity and the other collider
					// is never pushed, unlike Unity, which shares the impact between the bodies by
					// mass.
					Vector3 v = body.velocity; v[axis] = 0; body.velocity = v;
					// This is sent on every step in which the move is blocked, so a body resting
					// on the ground under gravity gets it each fixed step; Unity sends it once per
					// contact, then OnCollisionStay and OnCollisionExit.
					Engine.Send(body.gameObject, "OnCollisionEnter", new Collision { collider = hit, relativeVelocity = relative }, false);
					Engine.Send(hit.gameObject, "OnCollisionEnter", new Collision { collider = own, relativeVelocity = relative }, false);
				}
			}
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					// Overlaps are reported even when neither object has a Rigidbody, unlike
					// Unity, which sends trigger messages only when one side has a Rigidbody or a
					// CharacterController.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !Ignored(a, b) && Overlap(boxes[a], boxes[b]))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (var pair in now) Report(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Key && p.Value)) Report(pair, "OnTriggerExit");
			touching = now;
		}
		static void Report(KeyValuePair<Collider, Collider> pair, string message)
		{
			if (pair.Key && pair.Value) Engine.Send(pair.Key.gameObject, message, pair.Value, false);
			if (pair.Key && pair.Value) Engine.Send(pair.Value.gameObject, message, pair.Key, false);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit); }
		/// <summary>The nearest collider box the ray enters; one it starts inside is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			// Every enabled collider is tested whatever its layer, unlike Unity's default layer
			// mask, which skips the Ignore Raycast layer.
			foreach (var c in Live())
			{
				Bounds b = c.bounds;
				float near = 0, far = float.MaxValue;
				int side = -1;
				for (int k = 0; k < 3 && near <= far; k++)
				{
					float o = ray.origin[k], d = ray.direction[k];
					if (Mathf.Abs(d) < 1e-8f) { if (o < b.min[k] || o > b.max[k]) near = far + 1; continue; }
					float t1 = (b.min[k] - o) / d, t2 = (b.max[k] - o) / d;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; side = k; }
					far = Mathf.Min(far, t2);
				}
				if (near > far || near >= hit.distance || side < 0) continue;
				Vector3 normal = Vector3.zero;
				normal[side] = ray.direction[side] > 0 ? -1 : 1;
				hit = new RaycastHit { distance = near, point = ray.GetPoint(near), normal = normal, collider = c };
			}
			return hit.collider != null;
		}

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
