// Stand-in for Unity's physics, kept plain: bodies fall and move by their velocity, colliders are
// world-aligned boxes, a moving body stops where it meets another collider, and OnCollisionEnter goes
// to both sides when two boxes start to touch; a body spawned inside another collider is pushed out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			var centre = transform.position;
			float falloff = radius > 0 ? 1 - Vector3.Distance(centre, position) / radius : 1;
			if (falloff > 0) AddForce((centre - position + Vector3.up * upwardsModifier).normalized * force * falloff);
		}
	}

	public class Collider : Component
	{
		public new Rigidbody rigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Vector3 min = bounds.min, max = bounds.max;
			return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
	}

	public class MeshCollider : Collider
	{
		public override Bounds bounds { get { return renderer ? renderer.bounds : base.bounds; } }
	}

	public class Joint : Component { public Rigidbody connectedBody; }

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static Collider[] All() { return Engine.Live().OfType<Collider>().ToArray(); }

		public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray, out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (var c in All())
			{
				// near starts at 0, so a ray whose origin lies inside a box hits it at distance 0;
				// Unity's Raycast skips colliders that contain the ray's origin.
				float near = 0, far = float.MaxValue;
				Vector3 min = c.bounds.min, max = c.bounds.max;
				for (int k = 0; k < 3 && near <= far; k++)
				{
					float o = ray.origin[k], d = ray.direction[k];
					if (Math.Abs(d) < 1e-8f) { if (o < min[k] || o > max[k]) near = float.MaxValue; continue; }
					float t0 = (min[k] - o) / d, t1 = (max[k] - o) / d;
					near = Math.Max(near, Math.Min(t0, t1));
					far = Math.Min(far, Math.Max(t0, t1));
				}
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = c };
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return All().Where(c => Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius).ToArray();
		}

		// The fraction of the move d after which box a meets box b; 1 when it doesn't, or when they
		// already overlap.
		static float Sweep(Bounds a, Bounds b, Vector3 d)
		{
			float enter = float.MinValue, exit = float.MaxValue, depth = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float lo = b.min[k] - a.max[k], hi = b.max[k] - a.min[k];
				depth = Math.Min(depth, Math.Min(-lo, hi));
				if (d[k] == 0) { if (lo >= 0 || hi <= 0) return 1; continue; }
				float t0 = lo / d[k], t1 = hi / d[k];
				enter = Math.Max(enter, Math.Min(t0, t1));
				exit = Math.Min(exit, Math.Max(t0, t1));
			}
			return depth > 0.01f || enter > exit || enter > 1 || exit < 0 ? 1 : Math.Max(0, enter);
		}

		// The shortest move that takes box a out of box b, when they overlap.
		static Vector3 PushOut(Bounds a, Bounds b)
		{
			var push = new float[3];
			float depth = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float down = a.max[k] - b.min[k], up = b.max[k] - a.min[k];
				if (down <= 0.01f || up <= 0.01f) return Vector3.zero;
				if (Math.Min(down, up) < depth) { depth = Math.Min(down, up); push = new float[3]; push[k] = down < up ? -down : up; }
			}
			return new Vector3(push[0], push[1], push[2]);
		}

		static bool Touch(Bounds a, Bounds b)
		{
			for (int k = 0; k < 3; k++)
				if (a.min[k] > b.max[k] + 0.01f || b.min[k] > a.max[k] + 0.01f) return false;
			return true;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			var colliders = All();
			var bodies = colliders.Select(c => c.rigidbody).ToArray();
			foreach (var body in bodies.Where(r => r && !r.isKinematic).Distinct().ToArray())
			{
				var own = colliders.Where((c, i) => bodies[i] == body).ToArray();
				var others = colliders.Where((c, i) => bodies[i] != body).ToArray();
				foreach (var mine in own)
					foreach (var other in others)
					{
						var push = PushOut(mine.bounds, other.bounds);
						if (push != Vector3.zero) { body.transform.position += push; body.velocity = Vector3.zero; }
					}
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Math.Max(0, 1 - body.drag * dt);
				var move = body.velocity * dt;
				if (move == Vector3.zero) continue;
				float t = 1;
				foreach (var mine in own)
					foreach (var other in others)
						t = Math.Min(t, Sweep(mine.bounds, other.bounds, move));
				body.transform.position += move * t;
				// A blocked move on any axis zeroes the whole velocity, so a body that lands stops
				// sliding at once; Unity cancels only the motion into the contact and lets
				// friction slow the rest.
				if (t < 1) body.velocity = Vector3.zero;
			}
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == rb || !(ra && !ra.isKinematic || rb && !rb.isKinematic) || !Touch(a.bounds, b.bounds)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) { Hit(a, b); Hit(b, a); }
				}
			touching = now;
		}

		static void Hit(Collider self, Collider other)
		{
			if (!self || !other) return;
			Bounds a = self.bounds, b = other.bounds;
			var point = (Max(a.min, b.min) + Min(a.max, b.max)) / 2;
			var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
			self.gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
			var body = self.rigidbody;
			if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
		}
		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
	}
}
