// Stand-in for the Unity engine's Physics2D, written for this project: the fixed step and queries (boxes as axis-aligned, circles).
using System.Collections.Generic;

namespace UnityEngine
{
	// A collider's world shape: a box (centre, half extents) or a circle (centre, radius, h = its square).
	internal struct Shape2D
	{
		public Vector2 c, h;
		public float r;
		public bool round;

		public static Shape2D Box(Vector2 c, Vector2 h)
		{
			return new Shape2D { c = c, h = h };
		}

		public static Shape2D Circle(Vector2 c, float r)
		{
			return new Shape2D { c = c, h = new Vector2(r, r), r = r, round = true };
		}

		public Vector2 Closest(Vector2 p)
		{
			return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
		}

		// Depth of overlap (negative when apart); n points from b towards a, p is a contact point.
		public static float Contact(Shape2D a, Shape2D b, out Vector2 n)
		{
			if (!a.round && b.round)
			{
				float depth = Contact(b, a, out n);
				n = -n;
				return depth;
			}
			var d = a.c - b.c;
			if (a.round && b.round)
			{
				float dist = d.magnitude;
				n = dist > 1e-6f ? d / dist : Vector2.up;
				return a.r + b.r - dist;
			}
			if (a.round)
			{
				var q = b.Closest(a.c);
				var v = a.c - q;
				if (v.magnitude > 1e-6f)
				{
					n = v.normalized;
					return a.r - v.magnitude;
				}
				return a.r + Face(d, b.h - new Vector2(Mathf.Abs(d.x), Mathf.Abs(d.y)), out n);
			}
			var o = a.h + b.h - new Vector2(Mathf.Abs(d.x), Mathf.Abs(d.y));
			return Face(d, o, out n);
		}

		// The smaller of the two axis overlaps o, with its normal along d.
		static float Face(Vector2 d, Vector2 o, out Vector2 n)
		{
			if (o.x < o.y)
			{
				n = new Vector2(d.x < 0f ? -1f : 1f, 0f);
				return o.x;
			}
			n = new Vector2(0f, d.y < 0f ? -1f : 1f);
			return o.y;
		}

		// Ray against this shape grown by e (box) or by e.x (circle, when round); t = 0 when it starts inside.
		public bool Ray(Vector2 o, Vector2 dir, Vector2 e, bool circle, out float t)
		{
			t = 0f;
			var m = o - c;
			if (circle)
			{
				float R = r + e.x, b = Vector2.Dot(m, dir), cc = Vector2.Dot(m, m) - R * R;
				if (cc <= 0f) return true;
				if (b > 0f || b * b - cc < 0f) return false;
				t = -b - Mathf.Sqrt(b * b - cc);
				return true;
			}
			var ext = h + e;
			if (Mathf.Abs(m.x) <= ext.x && Mathf.Abs(m.y) <= ext.y) return true;
			float tmax = float.PositiveInfinity;
			return Slab(m.x, dir.x, ext.x, ref t, ref tmax)
				&& Slab(m.y, dir.y, ext.y, ref t, ref tmax) && t <= tmax;
		}

		static bool Slab(float m, float d, float ext, ref float t, ref float tmax)
		{
			if (Mathf.Abs(d) < 1e-9f) return Mathf.Abs(m) <= ext;
			float t1 = (-ext - m) / d, t2 = (ext - m) / d;
			if (t1 > t2)
			{
				float s = t1; t1 = t2; t2 = s;
			}
			t = Mathf.Max(t, t1);
			tmax = Mathf.Min(tmax, t2);
			return true;
		}
	}

	public static class Physics2D
	{
		internal const float skin = 0.01f;
		const int defaultLayers = ~(1 << 2);
		static Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();

		class Pair
		{
			public Collider2D a, b;
			public Rigidbody2D ra, rb;
			public bool trigger;
		}

		/// <summary>
		/// A fixed read-only value here, whereas Unity's Physics2D.gravity is a settable property
		/// with this same default.
		/// </summary>
		internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

		static Physics2D()
		{
			EngineHost.onReset += () => pairs.Clear();
		}

		// Enabled colliders of active objects whose body (if any) is simulated; caches each one's body.
		static List<Collider2D> Participants()
		{
			var list = new List<Collider2D>();
			foreach (var c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!c.enabled) continue;
				c.body = c.attachedRigidbody;
				if (c.body == null || c.body.simulated) list.Add(c);
			}
			return list;
		}

		static bool Dynamic(Rigidbody2D rb)
		{
			return rb != null && !rb.isKinematic;
		}

		internal static void Simulate(float step)
		{
			foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
				if (rb.simulated) rb.Step(step);
			var cols = Participants();
			for (int pass = 0; pass < 4; pass++)
				for (int i = 0; i < cols.Count; i++)
					for (int j = i + 1; j < cols.Count; j++)
						Resolve(cols[i], cols[j]);
			var now = new Dictionary<long, Pair>();
			var alive = new HashSet<int>();
			for (int i = 0; i < cols.Count; i++)
			{
				Collider2D a = cols[i];
				alive.Add(a.GetInstanceID());
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D b = cols[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if (a.body != null && a.body == b.body) continue;
					if (trigger ? a.body == null && b.body == null : !Dynamic(a.body) && !Dynamic(b.body)) continue;
					Vector2 n;
					float depth = Shape2D.Contact(a.Shape(), b.Shape(), out n);
					if (trigger ? depth <= 0f : depth <= -skin) continue;
					int ia = a.GetInstanceID(), ib = b.GetInstanceID();
					long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
					now[key] = new Pair { a = a, b = b, ra = a.body, rb = b.body, trigger = trigger };
				}
			}
			var old = pairs;
			pairs = now;
			foreach (var kv in now)
				Send(kv.Value, old.ContainsKey(kv.Key) ? "Stay2D" : "Enter2D");
			// Exit messages go only to pairs whose colliders both still take part; Unity by
			// default also sends them when a collider is disabled.
			foreach (var kv in old)
				if (!now.ContainsKey(kv.Key) && alive.Contains(kv.Value.a.GetInstanceID()) && alive.Contains(kv.Value.b.GetInstanceID()))
					Send(kv.Value, "Exit2D");
		}

		// Pushes dynamic bodies out of solid colliders and removes the approaching velocity, shared by inverse mass.
		static void Resolve(Collider2D a, Collider2D b)
		{
			// Friction and bounce are never applied and sharedMaterial is not read, unlike Unity,
			// which uses the contact's PhysicsMaterial2D.
			if (a.isTrigger || b.isTrigger || a.body == b.body) return;
			Vector2 n;
			float depth = Shape2D.Contact(a.Shape(), b.Shape(), out n);
			if (depth <= 0f) return;
			float ia = Dynamic(a.body) ? a.body.InverseMass(n) : 0f, ib = Dynamic(b.body) ? b.body.InverseMass(n) : 0f;
			if (ia + ib <= 0f) return;
			Vector2 va = a.body != null ? a.body.velocity : Vector2.zero, vb = b.body != null ? b.body.velocity : Vector2.zero;
			float approach = Vector2.Dot(va - vb, n), j = approach < 0f ? -approach / (ia + ib) : 0f;
			if (ia > 0f)
			{
				a.body.Shift(n * depth * ia / (ia + ib));
				a.body.velocity = a.body.Free(va + n * j * ia);
			}
			if (ib > 0f)
			{
				b.body.Shift(-n * depth * ib / (ia + ib));
				b.body.velocity = b.body.Free(vb - n * j * ib);
			}
		}

		static void Send(Pair pair, string phase)
		{
			if (pair.trigger)
			{
				Send(pair.a, pair.ra, "OnTrigger" + phase, pair.b);
				Send(pair.b, pair.rb, "OnTrigger" + phase, pair.a);
				return;
			}
			Send(pair.a, pair.ra, "OnCollision" + phase, Collision(pair.b, pair.rb));
			Send(pair.b, pair.rb, "OnCollision" + phase, Collision(pair.a, pair.ra));
		}

		static Collision2D Collision(Collider2D other, Rigidbody2D otherBody)
		{
			// Only collider and rigidbody are filled, while Unity's Collision2D also carries
			// contact points and relative velocity.
			return new Collision2D { collider = other, rigidbody = otherBody };
		}

		// To the collider's object, and to its body's object when that is another one.
		static void Send(Collider2D self, Rigidbody2D body, string message, object arg)
		{
			if (self == null) return;
			var go = self.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// Sweeps a box of half extents h (or a circle of radius r when circle) along dir; hits sorted by distance.
		static List<RaycastHit2D> Cast(Vector2 origin, Vector2 h, bool circle, Vector2 direction, float distance, int layerMask)
		{
			var hits = new List<RaycastHit2D>();
			var dir = direction.normalized;
			foreach (var c in Participants())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var s = c.Shape();
				float t;
				if (!s.Ray(origin, dir, h, circle && s.round, out t) || t > distance) continue;
				// Only collider and distance are set, while Unity's hits also give point, normal
				// and fraction.
				hits.Add(new RaycastHit2D { collider = c, distance = t });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		static RaycastHit2D First(List<RaycastHit2D> hits)
		{
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = defaultLayers)
		{
			return Cast(origin, Vector2.zero, true, direction, distance, layerMask).ToArray();
		}

		// The angle is ignored: the cast box stays axis-aligned.
		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = defaultLayers)
		{
			return First(Cast(origin, size * 0.5f, false, direction, distance, layerMask));
		}

		static Collider2D[] Overlap(Shape2D probe, int layerMask)
		{
			var found = new List<Collider2D>();
			Vector2 n;
			foreach (var c in Participants())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Shape2D.Contact(c.Shape(), probe, out n) >= 0f) found.Add(c);
			return found.ToArray();
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = defaultLayers)
		{
			var h = pointA - pointB;
			return Overlap(Shape2D.Box((pointA + pointB) * 0.5f, new Vector2(Mathf.Abs(h.x), Mathf.Abs(h.y)) * 0.5f), layerMask);
		}
	}
}
