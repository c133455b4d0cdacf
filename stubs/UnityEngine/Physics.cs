// Stand-in of the Unity engine (Unity itself is not rebuilt): a plain physics of axis-aligned boxes.
// Colliders are boxes around their shapes, rotation is not taken into account.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>Half the box's size in local units.</summary>
		internal abstract Vector3 halfSize();

		internal void bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position;
			Vector3 h = Vector3.Scale(halfSize(), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			min = c - h;
			max = c + h;
		}

		internal bool active { get { return enabled && !destroyed; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 halfSize() { return size / 2; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 halfSize() { return Vector3.one * radius; }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		internal override Vector3 halfSize() { return new Vector3(radius, Math.Max(height / 2, radius), radius); }

		/// <summary>Moves along y, then x, then z, each stopping at the first solid collider in the way.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			var hits = new List<ControllerColliderHit>();
			// Unity's Move also climbs steps and slopes within stepOffset and slopeLimit, while
			// this stub has neither and stops at any box face.
			CollisionFlags flags = Physics.sweep(this, motion, (axis, other, normal) =>
				hits.Add(new ControllerColliderHit { collider = other, normal = normal }));
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			collisionFlags = flags;
			foreach (ControllerColliderHit hit in hits) SendMessage("OnControllerColliderHit", hit);
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool freezeRotation;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 normal;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 normal;
		internal float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float skin = 1e-4f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(), overlapping = new HashSet<(Collider, Collider)>();

		internal static void reset()
		{
			touching = new HashSet<(Collider, Collider)>();
			overlapping = new HashSet<(Collider, Collider)>();
		}

		static List<Collider> colliders()
		{
			return Host.Objects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.active).ToList();
		}

		static bool overlaps(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, int skipAxis = -1)
		{
			for (int i = 0; i < 3; i++)
				if (i != skipAxis && (aMin[i] >= bMax[i] - skin || aMax[i] <= bMin[i] + skin)) return false;
			return true;
		}

		/// <summary>Moves the body's collider by motion, one axis at a time, stopping at solid colliders of other objects.</summary>
		internal static CollisionFlags sweep(Collider body, Vector3 motion, Action<int, Collider, Vector3> hit)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> others = colliders().Where(c => !c.isTrigger && c.gameObject != body.gameObject).ToList();
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float d = motion[axis];
				if (d == 0) continue;
				body.bounds(out Vector3 min, out Vector3 max);
				Collider blocker = null;
				foreach (Collider other in others)
				{
					other.bounds(out Vector3 oMin, out Vector3 oMax);
					if (!overlaps(min, max, oMin, oMax, axis)) continue;
					if (d > 0 && oMin[axis] >= max[axis] - skin && oMin[axis] - max[axis] < d) { d = Math.Max(oMin[axis] - max[axis], 0); blocker = other; }
					if (d < 0 && oMax[axis] <= min[axis] + skin && oMax[axis] - min[axis] > d) { d = Math.Min(oMax[axis] - min[axis], 0); blocker = other; }
				}
				Vector3 step = Vector3.zero;
				step[axis] = d;
				body.transform.position += step;
				if (blocker == null) continue;
				Vector3 normal = Vector3.zero;
				// The normal is always the reversed motion axis here, even against a sphere, while
				// Unity reports the surface normal at the contact point.
				normal[axis] = motion[axis] > 0 ? -1 : 1;
				flags |= axis != 1 ? CollisionFlags.Sides : motion[axis] < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				hit(axis, blocker, normal);
			}
			return flags;
		}

		/// <summary>Moves the rigidbodies, then sends OnCollisionEnter and OnTriggerEnter/Exit to both sides.</summary>
		internal static void step()
		{
			// Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay while contact
			// lasts and OnCollisionExit when it ends.
			var nowTouching = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody body in Host.Objects().SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
			{
				Collider own = body.GetComponents<Collider>().FirstOrDefault(c => c.active && !c.isTrigger);
				if (body.useGravity) body.velocity += gravity * Time.deltaTime;
				if (own == null)
				{
					body.transform.position += body.velocity * Time.deltaTime;
					continue;
				}
				sweep(own, body.velocity * Time.deltaTime, (axis, other, normal) =>
				{
					body.velocity[axis] = 0;
					if (nowTouching.Add((own, other)) && !touching.Contains((own, other)))
					{
						body.SendMessage("OnCollisionEnter", new Collision { collider = other, contacts = new[] { new ContactPoint { normal = normal } } });
						other.SendMessage("OnCollisionEnter", new Collision { collider = own, contacts = new[] { new ContactPoint { normal = -normal } } });
					}
				});
			}
			touching = nowTouching;

			var nowOverlapping = new HashSet<(Collider, Collider)>();
			List<Collider> all = colliders();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(moves(a) || moves(b))) continue;
					a.bounds(out Vector3 aMin, out Vector3 aMax);
					b.bounds(out Vector3 bMin, out Vector3 bMax);
					if (overlaps(aMin, aMax, bMin, bMax)) nowOverlapping.Add((a, b));
				}
			foreach ((Collider a, Collider b) in nowOverlapping.Where(p => !overlapping.Contains(p)).ToList())
			{
				if (a.active && b.active) a.SendMessage("OnTriggerEnter", b);
				if (a.active && b.active) b.SendMessage("OnTriggerEnter", a);
			}
			foreach ((Collider a, Collider b) in overlapping.Where(p => !nowOverlapping.Contains(p) && p.Item1.active && p.Item2.active).ToList())
			{
				a.SendMessage("OnTriggerExit", b);
				b.SendMessage("OnTriggerExit", a);
			}
			overlapping = nowOverlapping;
		}

		static bool moves(Collider c) { return c is CharacterController || c.GetComponent<Rigidbody>() != null; }

		/// <summary>The nearest solid collider that the ray meets within maxDistance and did not start inside or on.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return SphereCast(origin, 0, direction, out hitInfo, maxDistance);
		}

		/// <summary>As Raycast, with each box grown by the sphere's radius.</summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			// Triggers are always skipped here, while Unity's casts hit triggers by default unless
			// Physics.queriesHitTriggers is turned off.
			foreach (Collider c in colliders().Where(c => !c.isTrigger))
			{
				c.bounds(out Vector3 min, out Vector3 max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int enterAxis = 0;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					float lo = min[i] - radius, hi = max[i] + radius;
					if (dir[i] == 0)
					{
						if (origin[i] < lo || origin[i] > hi) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - origin[i]) / dir[i], t2 = (hi - origin[i]) / dir[i];
					if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); enterAxis = i; }
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= 0 || enter > exit || enter > maxDistance || enter >= hitInfo.distance) continue;
				Vector3 normal = Vector3.zero;
				normal[enterAxis] = dir[enterAxis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { collider = c, normal = normal, distance = enter };
			}
			return hitInfo.collider != null;
		}
	}
}
