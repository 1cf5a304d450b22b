// Stand-in for Unity's 2D physics: bodies and colliders keep their values and nothing moves; casts hit nothing.
// After each fixed step, trigger contacts (a trigger overlapping a collider, one of them with a Rigidbody2D) send
// OnTriggerEnter2D and OnTriggerExit2D to both objects, as Unity does.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }

		// Two colliders that touch; a is the one with a Rigidbody2D.
		class Contact { public Collider2D a, b; }

		static List<Contact> touching = new List<Contact>();

		internal static void Step()
		{
			Collider2D[] all = Object.FindObjectsOfType<Collider2D>().Where(c =>
			{
				if (!c.enabled) return false;
				Rigidbody2D body = c.Body();
				return ReferenceEquals(body, null) || body.simulated;
			}).ToArray();
			var now = new List<Contact>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = 0; j < all.Length; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.Body(), rb = b.Body();
					if (ra != null && (rb == null || j > i && rb != ra) && (a.isTrigger || b.isTrigger) && Overlap(a, b)) now.Add(new Contact { a = a, b = b });
				}
			}
			foreach (var p in now.Where(p => !touching.Any(t => ReferenceEquals(t.a, p.a) && ReferenceEquals(t.b, p.b))).ToArray())
			{
				Send("OnTriggerEnter2D", p.a, p.b);
			}
			foreach (var p in touching.Where(t => !now.Any(p => ReferenceEquals(t.a, p.a) && ReferenceEquals(t.b, p.b))).ToArray())
			{
				Send("OnTriggerExit2D", p.a, p.b);
			}
			touching = now;
		}

		static void Send(string message, Collider2D a, Collider2D b)
		{
			foreach (Collider2D to in new[] { a, b })
			{
				Collider2D other = ReferenceEquals(to, a) ? b : a;
				if (ReferenceEquals(to.gameObject, null)) continue;
				to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
				Rigidbody2D rigidbody = to.Body();
				GameObject body = ReferenceEquals(rigidbody, null) ? null : rigidbody.gameObject;
				if (body != null && body != to.gameObject) body.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// Shapes are tested axis-aligned from position, offset and scale, so a rotated box or
		/// object counts as unrotated; Unity tests the rotated shapes.
		/// </summary>
		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D && b is CircleCollider2D)
			{
				CircleCollider2D ca = (CircleCollider2D)a, cb = (CircleCollider2D)b;
				return Vector3.Distance(ca.Center, cb.Center) <= ca.Radius() + cb.Radius();
			}
			CircleCollider2D c = a as CircleCollider2D;
			if (ReferenceEquals(c, null)) c = b as CircleCollider2D;
			if (!ReferenceEquals(c, null))
			{
				Bounds box = (c == a ? b : a).Box();
				Vector3 m = c.Center, lo = box.center - box.size * 0.5f, hi = box.max;
				return ((Vector2)m - new Vector2(Mathf.Clamp(m.x, lo.x, hi.x), Mathf.Clamp(m.y, lo.y, hi.y))).magnitude <= c.Radius();
			}
			Bounds p = a.Box(), q = b.Box();
			return Mathf.Abs(p.center.x - q.center.x) * 2f <= p.size.x + q.size.x && Mathf.Abs(p.center.y - q.center.y) * 2f <= p.size.y + q.size.y;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Rigidbody2D : Component
	{
		public bool simulated = true;
		public Vector2 velocity;
		public float mass = 1f;
		/// <summary>
		/// Always the transform's position here; Unity's centre of mass follows the attached
		/// colliders' shapes.
		/// </summary>
		public Vector2 worldCenterOfMass { get { return transform.position; } }
		public void AddForce(Vector2 force) { }
		public void AddTorque(float torque) { }
	}

	public class Collider2D : Behaviour
	{
		static Collider2D() { Engine.physics = Physics2D.Step; }

		public bool isTrigger;
		public Vector2 offset;
		public Bounds bounds { get { return enabled && gameObject.activeInHierarchy ? Box() : new Bounds(); } }
		internal Vector3 Center { get { Vector3 s = transform.lossyScale; return transform.position + new Vector3(offset.x * s.x, offset.y * s.y); } }
		internal virtual Bounds Box() { return new Bounds(Center, Vector3.zero); }

		internal Rigidbody2D Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody2D r = t.GetComponent<Rigidbody2D>();
				if (r != null) return r;
			}
			return null;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		internal override Bounds Box()
		{
			Vector3 s = transform.lossyScale;
			return new Bounds(Center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float Radius() { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
		internal override Bounds Box() { float r = Radius() * 2f; return new Bounds(Center, new Vector3(r, r)); }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class BoxCollider : Behaviour { }

	public struct LayerMask
	{
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			// A name not yet listed is appended and its new index returned; Unity gives -1 for a
			// layer that is not defined.
			if (!layers.Contains(layerName)) layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
	}
}
