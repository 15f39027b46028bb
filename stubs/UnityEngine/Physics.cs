// Stand-in for the engine's physics, plainly: colliders are boxes aligned to the world's axes (their bounds);
// a Rigidbody's velocity, forces and angular velocity are integrated in fixed steps, gravity pulls it and the
// colliders under it hold it up; triggers send OnTriggerEnter and OnTriggerExit when bounds start or stop
// overlapping; a ray hits the bounds of the colliders that are not triggers. Nothing bounces or pushes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size { get { return extents * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}

		public bool Contains(Vector3 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The collider's box in the world; a plain collider is the unit box of its object's scale.</summary>
		public virtual Bounds bounds { get { return Box(Vector3.zero, Vector3.one); } }

		protected Bounds Box(Vector3 localCenter, Vector3 localSize)
		{
			Vector3 e = Vector3.Scale(localSize, transform.lossyScale) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 x = r * new Vector3(e.x, 0, 0), y = r * new Vector3(0, e.y, 0), z = r * new Vector3(0, 0, e.z);
			Vector3 extents = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
			return new Bounds(transform.TransformPoint(localCenter), extents * 2f);
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return Box(center, size); } }
	}

	/// <summary>
	/// Here this is only the unit box of the object's scale, with no Move or isGrounded. Unity's
	/// CharacterController is a capsule that is moved through Move.
	/// </summary>
	public class CharacterController : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		/// <summary>
		/// This is kept but nothing here reads it, so bodies are not smoothed between steps as
		/// Unity does for Interpolate and Extrapolate.
		/// </summary>
		public RigidbodyInterpolation interpolation;

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				// Velocity changes at once, scaled by Time.deltaTime, which is the 1/30 s frame
				// when called outside a step. Unity applies the force at its next physics step
				// over the fixed time step.
				case ForceMode.Force: velocity += force / mass * Time.deltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>
		/// This is fixed at 1/60 s. Unity's default fixed step is 0.02 s and can be set through
		/// Time.fixedDeltaTime.
		/// </summary>
		public const float FixedStep = 1f / 60f;
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		/// <summary>A ray hits the collider of the object under the mouse, as the player points at it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			// The ray's direction is ignored and a trigger counts. The hit is the hovered object's
			// collider whether or not the ray points at it, while Unity casts the ray against the
			// scene's colliders.
			GameObject target = Engine.Hovered;
			if (target == null || target.collider == null) return false;
			hit.collider = target.collider;
			hit.distance = Vector3.Distance(ray.origin, target.transform.position);
			hit.point = ray.GetPoint(hit.distance);
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, -1);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Raycast(origin, direction, out hit, distance, -1);
		}

		/// <summary>The nearest collider (not a trigger) of the layers in the mask whose box the ray enters within the distance; a ray that starts inside a box does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float t;
				if (Enters(c.bounds, origin, d, out t) && t <= distance && t < hit.distance)
					hit = new RaycastHit { distance = t, point = origin + d * t, collider = c };
			}
			return hit.collider != null;
		}

		static bool Enters(Bounds b, Vector3 o, Vector3 d, out float t)
		{
			float near = float.MinValue, far = float.MaxValue;
			t = 0f;
			if (b.Contains(o)) return false;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
				if (Mathf.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return false; continue; }
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0f;
		}

		static List<Collider> Colliders()
		{
			return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
		}

		/// <summary>One fixed step of the bodies: forces already added, gravity, motion, the ground under them, then the triggers.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			Dictionary<Collider, Rigidbody> bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
			if (touching.Count == 0 && bodies.Values.All(rb => rb == null)) return;
			foreach (Rigidbody rb in bodies.Values.Where(rb => rb != null && !rb.isKinematic).Distinct().ToList())
			{
				if (rb.useGravity) rb.velocity += gravity * FixedStep;
				Transform t = rb.transform;
				t.position += rb.velocity * FixedStep;
				if (rb.angularVelocity != Vector3.zero)
					t.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * FixedStep * Mathf.Rad2Deg, rb.angularVelocity.normalized) * t.rotation;
				float top = float.MinValue;
				foreach (Collider c in all)
				{
					if (c.isTrigger || bodies[c] != null) continue;
					Bounds b = c.bounds;
					if (t.position.x < b.min.x || t.position.x > b.max.x || t.position.z < b.min.z || t.position.z > b.max.z) continue;
					// Only boxes under the body's position whose top is at most half a unit above
					// it hold it up, and the position itself, not the collider, is set on that
					// top. Unity resolves contacts between the colliders' shapes.
					if (b.max.y <= t.position.y + 0.5f) top = Mathf.Max(top, b.max.y);
				}
				if (t.position.y < top)
				{
					t.position = new Vector3(t.position.x, top, t.position.z);
					if (rb.velocity.y < 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
				}
			}
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<Collider> moving = all.Where(c => bodies[c] != null).ToList();
			Dictionary<Collider, Bounds> boxes = moving.Count == 0 ? null : all.ToDictionary(c => c, c => c.bounds);
			foreach (Collider a in moving)
				foreach (Collider b in all)
				{
					if (a == b || !(a.isTrigger || b.isTrigger) || bodies[a] == bodies[b]) continue;
					if (bodies[b] != null && now.Contains(new KeyValuePair<Collider, Collider>(b, a))) continue;
					if (boxes[a].Intersects(boxes[b])) now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now.Where(p => !touching.Contains(p) && !touching.Contains(new KeyValuePair<Collider, Collider>(p.Value, p.Key))).ToList())
				Trigger("OnTriggerEnter", p.Key, p.Value);
			foreach (KeyValuePair<Collider, Collider> p in touching.Where(p => !now.Contains(p) && !now.Contains(new KeyValuePair<Collider, Collider>(p.Value, p.Key))).ToList())
				if (!p.Key.destroyed && !p.Value.destroyed && p.Key.gameObject.activeInHierarchy && p.Value.gameObject.activeInHierarchy)
					Trigger("OnTriggerExit", p.Key, p.Value);
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>Both colliders' objects hear of the other, and so do their rigidbodies' objects.</summary>
		static void Trigger(string message, Collider a, Collider b)
		{
			foreach (KeyValuePair<Collider, Collider> p in new[] { new KeyValuePair<Collider, Collider>(a, b), new KeyValuePair<Collider, Collider>(b, a) })
			{
				Engine.Send(p.Key.gameObject, message, p.Value, true, SendMessageOptions.DontRequireReceiver);
				Rigidbody rb = p.Key.attachedRigidbody;
				if (rb != null && rb.gameObject != p.Key.gameObject) Engine.Send(rb.gameObject, message, p.Value, true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
