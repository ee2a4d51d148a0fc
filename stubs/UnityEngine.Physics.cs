// Stand-in for the engine's trigger physics: sphere and box colliders overlap in world space
// (position, rotation and scale); OnTriggerEnter and OnTriggerExit go to both objects when a pair
// starts or stops overlapping and one of them is a trigger. No bodies move; 2D colliders only
// carry their shape.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		static int count;
		internal readonly int id = ++count;
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	/// <summary>Has no shape here, so it meets nothing.</summary>
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public float maxAngularVelocity { get; set; } = 7;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		internal static void Clear() { touching.Clear(); }

		internal static void Step()
		{
			var live = Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled && (c is SphereCollider || c is BoxCollider)).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var t in live.Where(c => c.isTrigger))
				foreach (var o in live)
					if (o != t && !(o.isTrigger && o.id < t.id) && Overlap(t, o))
						now.Add(t.id < o.id ? (t, o) : (o, t));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToArray())
			{
				Engine.Notify(p.Item1.gameObject, "OnTriggerEnter", p.Item2);
				Engine.Notify(p.Item2.gameObject, "OnTriggerEnter", p.Item1);
			}
			foreach (var p in touching.Where(p => !now.Contains(p)).ToArray())
				if (Live(p.Item1) && Live(p.Item2))
				{
					Engine.Notify(p.Item1.gameObject, "OnTriggerExit", p.Item2);
					Engine.Notify(p.Item2.gameObject, "OnTriggerExit", p.Item1);
				}
			touching = now;
		}

		static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sa && b is SphereCollider sb)
				return Vector3.Distance(Center(sa), Center(sb)) < Radius(sa) + Radius(sb);
			if (a is BoxCollider ba && b is BoxCollider bb)
				return BoxesOverlap(ba, bb);
			var s = a as SphereCollider ?? (SphereCollider)b;
			var box = a as BoxCollider ?? (BoxCollider)b;
			var local = Quaternion.Inverse(box.transform.rotation) * (Center(s) - box.transform.TransformPoint(box.center));
			var h = Half(box);
			var d = new Vector3(local.x - Mathf.Clamp(local.x, -h.x, h.x), local.y - Mathf.Clamp(local.y, -h.y, h.y), local.z - Mathf.Clamp(local.z, -h.z, h.z));
			return d.magnitude < Radius(s);
		}

		static Vector3 Center(SphereCollider s) { return s.transform.TransformPoint(s.center); }

		static float Radius(SphereCollider s)
		{
			var l = s.transform.lossyScale;
			return s.radius * Math.Max(Math.Abs(l.x), Math.Max(Math.Abs(l.y), Math.Abs(l.z)));
		}

		static Vector3 Half(BoxCollider b)
		{
			var s = Vector3.Scale(b.size, b.transform.lossyScale);
			return new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2);
		}

		/// <summary>Separating-axis test of two oriented boxes.</summary>
		static bool BoxesOverlap(BoxCollider a, BoxCollider b)
		{
			var ra = a.transform.rotation;
			var rb = b.transform.rotation;
			Vector3[] ua = { ra * new Vector3(1, 0, 0), ra * new Vector3(0, 1, 0), ra * new Vector3(0, 0, 1) };
			Vector3[] ub = { rb * new Vector3(1, 0, 0), rb * new Vector3(0, 1, 0), rb * new Vector3(0, 0, 1) };
			var ha = Half(a);
			var hb = Half(b);
			float[] ea = { ha.x, ha.y, ha.z }, eb = { hb.x, hb.y, hb.z };
			var d = b.transform.TransformPoint(b.center) - a.transform.TransformPoint(a.center);
			var axes = new List<Vector3>(ua.Concat(ub));
			foreach (var i in ua)
				foreach (var j in ub)
					axes.Add(new Vector3(i.y * j.z - i.z * j.y, i.z * j.x - i.x * j.z, i.x * j.y - i.y * j.x));
			foreach (var axis in axes)
			{
				if (axis.magnitude < 1e-5f) continue;
				float pa = 0, pb = 0;
				for (int k = 0; k < 3; k++)
				{
					pa += ea[k] * Math.Abs(Vector3.Dot(ua[k], axis));
					pb += eb[k] * Math.Abs(Vector3.Dot(ub[k], axis));
				}
				if (Math.Abs(Vector3.Dot(d, axis)) >= pa + pb) return false;
			}
			return true;
		}
	}
}
