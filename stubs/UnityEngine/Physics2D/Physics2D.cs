// Stand-in for Unity's engine (UnityEngine 2D physics: Rigidbody2D, Collider2D, BoxCollider2D, CircleCollider2D, Collision2D, RaycastHit2D, ForceMode2D, Physics2D; Rigidbody): bodies move under velocity and gravity, overlaps send the trigger and collision messages; colliders don't push each other apart.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	// The 3D body is only looked up by the scripts.
	public class Rigidbody : Component { }

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float angularVelocity; // degrees per second
		public float gravityScale = 1f;
		public float mass = 1f;

		// Forces move dynamic bodies only; Force acts over one step, Impulse at once.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic) velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
		}

		// The body's rotational inertia is taken as its mass.
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic) angularVelocity += torque / mass * (180f / (float)Math.PI) * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
		}

		internal void Integrate(float dt)
		{
			if (!isKinematic) velocity += Physics2D.gravity * gravityScale * dt;
			transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0f);
			if (angularVelocity != 0f)
			{
				Vector3 e = transform.eulerAngles;
				e.z += angularVelocity * dt;
				transform.eulerAngles = e;
			}
		}
	}

	// Shapes are placed at transform.position + offset under lossyScale; rotation is not taken into account.
	public abstract class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> enabledColliders = new List<Collider2D>();

		public bool isTrigger;
		public Vector2 offset;

		void OnEnable() { if (!enabledColliders.Contains(this)) enabledColliders.Add(this); }

		void OnDisable() { enabledColliders.Remove(this); }

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal Vector2 Center
		{
			get
			{
				Vector3 p = transform.position, s = transform.lossyScale;
				return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			}
		}

		// Half the size of the world box around the shape.
		internal abstract Vector2 Extents { get; }

		// Squared distance from a world point to the shape (0 inside it).
		internal abstract float SqrDistance(Vector2 point);

		public bool OverlapPoint(Vector2 point) { return SqrDistance(point) <= 0f; }

		internal static bool Overlap(Collider2D a, Collider2D b)
		{
			var circle = b as CircleCollider2D;
			if (!ReferenceEquals(circle, null)) return a.SqrDistance(b.Center) < circle.WorldRadius * circle.WorldRadius;
			circle = a as CircleCollider2D;
			if (!ReferenceEquals(circle, null)) return b.SqrDistance(a.Center) < circle.WorldRadius * circle.WorldRadius;
			Vector2 d = a.Center - b.Center, e = a.Extents + b.Extents;
			return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 Extents
		{
			get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f); }
		}

		internal override float SqrDistance(Vector2 point)
		{
			Vector2 c = Center, e = Extents;
			float dx = Math.Max(Math.Abs(point.x - c.x) - e.x, 0f), dy = Math.Max(Math.Abs(point.y - c.y) - e.y, 0f);
			return dx * dx + dy * dy;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

		internal override Vector2 Extents { get { return new Vector2(WorldRadius, WorldRadius); } }

		internal override float SqrDistance(Vector2 point)
		{
			float d = Math.Max((point - Center).magnitude - WorldRadius, 0f);
			return d * d;
		}
	}

	// What OnCollisionEnter2D/Exit2D receive: the other side of the contact.
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		class Contact { public Collider2D a, b; public bool trigger; }

		public static Vector2 gravity = new Vector2(0f, -9.81f);
		static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

		// The callers cast with Vector2.zero, which finds the collider at the origin (triggers included); the direction is not followed.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (Collider2D c in Live())
				if (c.OverlapPoint(origin)) return new RaycastHit2D { collider = c };
			return new RaycastHit2D();
		}

		static List<Collider2D> Live()
		{
			Collider2D.enabledColliders.RemoveAll(c => c == null);
			return Collider2D.enabledColliders.FindAll(c => c.isActiveAndEnabled);
		}

		// Once per frame after FixedUpdate: move the bodies, then send the messages for overlaps that began or ended.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) if (body != null) body.Integrate(dt);

			List<Collider2D> live = Live();
			var bodies = live.ConvertAll(c => c.attachedRigidbody);
			var now = new Dictionary<(int, int), Contact>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if (ra == rb) continue; // same body, or neither has one
					bool trigger = live[i].isTrigger || live[j].isTrigger;
					bool dynamic = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
					if ((trigger || dynamic) && Collider2D.Overlap(live[i], live[j]))
						now[Key(live[i], live[j])] = new Contact { a = live[i], b = live[j], trigger = trigger };
				}
			}

			var began = new List<Contact>();
			var ended = new List<Contact>();
			foreach (var kv in now) if (!contacts.ContainsKey(kv.Key)) began.Add(kv.Value);
			foreach (var kv in contacts) if (!now.ContainsKey(kv.Key)) ended.Add(kv.Value);
			contacts = now;
			foreach (Contact c in began) Send(c, "Enter2D");
			foreach (Contact c in ended) Send(c, "Exit2D");
		}

		static (int, int) Key(Collider2D a, Collider2D b) { int x = a.GetInstanceID(), y = b.GetInstanceID(); return x < y ? (x, y) : (y, x); }

		static void Send(Contact c, string suffix)
		{
			if (c.a == null || c.b == null) return; // a destroyed side ends the contact silently
			Send(c.a, c.b, c.trigger, suffix);
			Send(c.b, c.a, c.trigger, suffix);
		}

		// To the collider's object and, when it is elsewhere, to its body's object.
		static void Send(Collider2D self, Collider2D other, bool trigger, string suffix)
		{
			if (self == null || other == null) return;
			string message = (trigger ? "OnTrigger" : "OnCollision") + suffix;
			object arg = trigger ? (object)other : new Collision2D { collider = other };
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
