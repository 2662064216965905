// Stand-in for Unity's physics (Physics.Raycast, Ray, RaycastHit, Collider, BoxCollider, CharacterController,
// CollisionFlags, Rigidbody), written for this project from their callers; plain, does the work the scripts rely on.
// No simulation: rays are tested against the enabled colliders on active scene objects, a CharacterController walks
// on the ground height it started at and is stopped by box colliders, and a Rigidbody drifts with its velocity.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		private Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			dir = direction.normalized;
		}

		public Vector3 direction
		{
			get { return dir; }
			set { dir = value.normalized; }
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Below = 4 }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, -1);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, -1);
		}

		// The nearest enabled collider on an active scene object, within distance, whose layer bit (1 << layer) is in
		// layerMask. A ray that starts inside a collider does not hit that collider.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled) continue;
				if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
				float t;
				if (!c.Intersect(origin, dir, out t)) continue;
				if (t > distance || (found && t >= hitInfo.distance)) continue;
				found = true;
				hitInfo.collider = c;
				hitInfo.distance = t;
				hitInfo.point = origin + dir * t;
			}
			return found;
		}

		// The transform's scale in world space (rotations in between are not taken into account).
		internal static Vector3 WorldScale(Transform t)
		{
			Vector3 s = Vector3.one;
			for (; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			return s;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		// Distance along the (normalized) direction to where the ray enters this collider; false when it misses or
		// starts inside.
		internal abstract bool Intersect(Vector3 origin, Vector3 dir, out float distance);
	}

	// An oriented box: center and size in the object's local space, turned and scaled by its transform.
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		private Vector3 ToLocal(Vector3 world)
		{
			Vector3 s = Physics.WorldScale(transform);
			Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z) - center;
		}

		private Vector3 DirToLocal(Vector3 world)
		{
			Vector3 s = Physics.WorldScale(transform);
			Vector3 d = Quaternion.Inverse(transform.rotation) * world;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}

		internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance)
		{
			distance = 0f;
			Vector3 o = ToLocal(origin);
			Vector3 d = DirToLocal(dir);
			Vector3 half = size * 0.5f;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -half[i] || o[i] > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i];
				float t2 = (half[i] - o[i]) / d[i];
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tNear) tNear = t1;
				if (t2 < tFar) tFar = t2;
				if (tNear > tFar) return false;
			}
			if (tNear < 0f) return false;
			// The local parameter is in scaled units; measure the world distance of the entry point.
			Vector3 entryLocal = o + d * tNear;
			Vector3 entryWorld = LocalToWorld(entryLocal);
			distance = (entryWorld - origin).magnitude;
			return true;
		}

		private Vector3 LocalToWorld(Vector3 local)
		{
			Vector3 s = Physics.WorldScale(transform);
			Vector3 p = local + center;
			return transform.position + transform.rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}

		// Whether an upright capsule (bottom and top sphere centres, radius) overlaps this box, tested as the box grown
		// by the radius in local space.
		internal bool Overlaps(Vector3 bottom, Vector3 top, float radius)
		{
			Vector3 s = Physics.WorldScale(transform);
			Vector3 half = size * 0.5f;
			Vector3 grow = new Vector3(radius / Math.Abs(s.x), radius / Math.Abs(s.y), radius / Math.Abs(s.z));
			Vector3 a = ToLocal(bottom), b = ToLocal(top);
			// Sample the segment; the capsule is short next to a wall.
			for (int i = 0; i <= 4; i++)
			{
				Vector3 p = a + (b - a) * (i / 4f);
				if (Math.Abs(p.x) < half.x + grow.x && Math.Abs(p.y) < half.y + grow.y && Math.Abs(p.z) < half.z + grow.z) return true;
			}
			return false;
		}
	}

	// An upright capsule around transform.position + center. It is kept from sinking below its ground height: the y
	// its transform had when it first moved.
	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;
		public bool isGrounded;
		public Vector3 velocity;

		private bool hasGround;
		private float groundY;

		private void Segment(Vector3 position, out Vector3 bottom, out Vector3 top)
		{
			float half = Math.Max(0f, height * 0.5f - radius);
			Vector3 c = position + center;
			bottom = new Vector3(c.x, c.y - half, c.z);
			top = new Vector3(c.x, c.y + half, c.z);
		}

		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			Vector3 start = transform.position;
			if (!hasGround)
			{
				hasGround = true;
				groundY = start.y;
			}
			CollisionFlags flags = CollisionFlags.None;
			Vector3 pos = start;
			Vector3 flat = new Vector3(motion.x, 0f, motion.z);
			if (flat != Vector3.zero)
			{
				if (!Blocked(start + flat)) pos = start + flat;
				else
				{
					flags |= CollisionFlags.Sides;
					if (motion.x != 0f && !Blocked(start + new Vector3(motion.x, 0f, 0f))) pos = start + new Vector3(motion.x, 0f, 0f);
					else if (motion.z != 0f && !Blocked(start + new Vector3(0f, 0f, motion.z))) pos = start + new Vector3(0f, 0f, motion.z);
				}
			}
			pos.y += motion.y;
			if (pos.y <= groundY)
			{
				pos.y = groundY;
				flags |= CollisionFlags.Below;
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			transform.position = pos;
			float dt = Time.deltaTime;
			velocity = dt > 0f ? (pos - start) / dt : Vector3.zero;
			return flags;
		}

		// A clone finds its own ground where it first moves.
		internal override void HostCloned(Component original)
		{
			hasGround = false;
		}

		// A move is blocked when it would newly overlap an enabled box collider of another object.
		private bool Blocked(Vector3 to)
		{
			Vector3 b0, t0, b1, t1;
			Segment(transform.position, out b0, out t0);
			Segment(to, out b1, out t1);
			foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)o;
				if (!box.enabled || box.gameObject == gameObject) continue;
				if (box.Overlaps(b1, t1, radius) && !box.Overlaps(b0, t0, radius)) return true;
			}
			return false;
		}

		// Whether a world point lies inside the capsule.
		internal bool Contains(Vector3 point)
		{
			Vector3 bottom, top;
			Segment(transform.position, out bottom, out top);
			float y = Mathf.Clamp(point.y, bottom.y, top.y);
			return (point - new Vector3(bottom.x, y, bottom.z)).sqrMagnitude <= radius * radius;
		}

		internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance)
		{
			distance = 0f;
			if (Contains(origin)) return false;
			Vector3 bottom, top;
			Segment(transform.position, out bottom, out top);
			float best = float.PositiveInfinity;
			// The side: x-z circle around the axis, between the two sphere centres.
			float a = dir.x * dir.x + dir.z * dir.z;
			if (a > 1e-12f)
			{
				float ox = origin.x - bottom.x, oz = origin.z - bottom.z;
				float b = ox * dir.x + oz * dir.z;
				float c = ox * ox + oz * oz - radius * radius;
				float disc = b * b - a * c;
				if (disc >= 0f)
				{
					float t = (-b - (float)Math.Sqrt(disc)) / a;
					float y = origin.y + dir.y * t;
					if (t >= 0f && y >= bottom.y && y <= top.y) best = t;
				}
			}
			// The two end spheres.
			for (int i = 0; i < 2; i++)
			{
				Vector3 centre = i == 0 ? bottom : top;
				Vector3 oc = origin - centre;
				float b = Vector3.Dot(oc, dir);
				float c = oc.sqrMagnitude - radius * radius;
				float disc = b * b - c;
				if (disc < 0f) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0f || t >= best) continue;
				Vector3 p = origin + dir * t;
				if (i == 0 ? p.y > bottom.y : p.y < top.y) continue;
				best = t;
			}
			if (float.IsPositiveInfinity(best)) return false;
			distance = best;
			return true;
		}
	}

	// No simulation: a force changes the velocity, and the body drifts with it.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity += force * Time.deltaTime;
		}

		internal override void HostFrame(float dt)
		{
			if (velocity != Vector3.zero) transform.position += velocity * dt;
		}
	}
}
