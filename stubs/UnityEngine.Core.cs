// Stand-in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour,
// GameObject and Transform. A destroyed object equals null; components get their life-cycle
// calls from Engine; messages are found by name, private and inherited methods included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && !Alive(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static Object FindObjectOfType(Type type) { return Engine.FindAll(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T)).Cast<T>().ToArray(); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return owner.ComponentsInChildren(type, includeInactive).ToArray(); }
		public void SendMessage(string methodName) { Engine.Send(new[] { owner }, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.Send(new[] { owner }, methodName, value, true); }
		public void SendMessageUpwards(string methodName) { Engine.Send(Ancestors(), methodName, null, false); }
		public void SendMessageUpwards(string methodName, object value) { Engine.Send(Ancestors(), methodName, value, true); }
		public void BroadcastMessage(string methodName) { Engine.Send(owner.Tree(), methodName, null, false); }
		public void BroadcastMessage(string methodName, object value) { Engine.Send(owner.Tree(), methodName, value, true); }

		IEnumerable<GameObject> Ancestors()
		{
			for (var t = transform; t != null; t = t.parent)
				yield return t.owner;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		/// <summary>Switching a behaviour on or off on an active object runs OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && owner.activeInHierarchy)
					Engine.Invoke(this, value ? "OnEnable" : "OnDisable", null, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Unity does not start a coroutine on an inactive object and logs an error instead, but
		/// this stub runs the routine up to its first yield anyway, and the engine then drops it at
		/// the next frame's coroutine step.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		/// <summary>
		/// A destroyed object reports false here, whereas Unity throws MissingReferenceException
		/// when a destroyed object's members are read.
		/// </summary>
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.owner.activeInHierarchy); } }

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			Engine.Wake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			Engine.Track(c);
		}

		/// <summary>Activation runs Awake (first time) and OnEnable down the tree; deactivation runs OnDisable.</summary>
		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this);
		}

		public void SendMessage(string methodName) { Engine.Send(new[] { this }, methodName, null, false); }

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (var child in transform.children.ToArray())
				foreach (var go in child.owner.Tree())
					yield return go;
		}

		internal IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
		{
			return Tree().Where(go => includeInactive || go.activeInHierarchy)
				.SelectMany(go => go.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		Quaternion localRotationValue = Quaternion.identity;
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = Quaternion.Normalize(value); } }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { var t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var d = Quaternion.Inverse(rotation) * (p - position);
			var s = lossyScale;
			return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		/// <summary>Looks among the direct children; a path "a/b" goes down one level per name.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.owner.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		/// <summary>
		/// Unity's Translate moves along the object's own axes in world units, using its rotation
		/// without scale. This stub adds to localPosition instead, so under a parent whose scale is
		/// not one, the step is multiplied by that scale.
		/// </summary>
		public void Translate(float x, float y, float z) { localPosition = localPosition + localRotation * new Vector3(x, y, z); }

		public void SetParent(Transform p) { SetParent(p, true); }

		internal void Detach()
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = null;
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTransform)) return;
			var wp = position;
			var wr = rotation;
			var ws = lossyScale;
			bool was = owner.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (was != owner.activeInHierarchy) Engine.ActiveChanged(owner);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
