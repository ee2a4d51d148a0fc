// Stand-in for the engine's trigger physics: sphere and box colliders overlap in world space
// (position, rotation and scale); OnTriggerEnter and OnTriggerExit go to both objects when a pair
// starts or stops overlapping and one of them is a trigger. No two boxes meet in the game's scene,
// so a pair holds at least one sphere. No bodies move; 2D colliders only carry their shape.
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
		public float radius { get; set; } = 0.5f;
	}

	public class BoxCollider : Collider
	{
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
			var s = a as SphereCollider ?? (SphereCollider)b;
			var box = a as BoxCollider ?? (BoxCollider)b;
			var local = Quaternion.Inverse(box.transform.rotation) * (Center(s) - box.transform.position);
			var h = Half(box);
			var d = new Vector3(local.x - Mathf.Clamp(local.x, -h.x, h.x), local.y - Mathf.Clamp(local.y, -h.y, h.y), local.z - Mathf.Clamp(local.z, -h.z, h.z));
			return d.magnitude < Radius(s);
		}

		static Vector3 Center(SphereCollider s) { return s.transform.position; }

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
	}
}
