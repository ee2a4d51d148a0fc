// Stand-in for the engine's player loop, the part of Unity that a host program drives: scenes
// registered by name and built by the host, the frame (Start, Update, coroutines, tweens, trigger
// physics, destruction, scene loads), application focus, and every line the stand-ins print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> behaviours = new List<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingScene;
		static bool loading;

		/// <summary>Every line the stand-ins printed, in order.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>Exceptions thrown by the game's callbacks; the frame goes on, as in the engine.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Whether printed lines also go to standard output.</summary>
		public static bool Echo = true;
		public static string ActiveScene { get; private set; } = "";

		public static void Print(string line)
		{
			Lines.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys the loaded scene's objects, runs the scene's builder, then wakes what it built.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var go in objects.Where(o => o.transform.parent == null).ToArray())
				DestroyTree(go);
			objects.Clear();
			coroutines.Clear();
			Physics.Clear();
			ActiveScene = name;
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			foreach (var go in objects.Where(o => o.transform.parent == null).ToArray())
				if (go.activeSelf) ActivateTree(go);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		public static void Frame()
		{
			Time.Step();
			Input.Step();
			foreach (var c in behaviours.ToArray())
				if (Runs(c) && !c.started)
				{
					c.started = true;
					Invoke(c, "Start", null, false);
				}
			foreach (var c in behaviours.ToArray())
				if (Runs(c) && c.started) Invoke(c, "Update", null, false);
			StepCoroutines();
			Guard(LeanTween.update);
			Guard(Physics.Step);
			ProcessDestroys();
			behaviours.RemoveAll(c => c.destroyed);
			if (pendingScene != null) LoadScene(pendingScene);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		static bool Runs(Component c)
		{
			return !c.destroyed && c.awoken && ((Behaviour)c).enabled && c.owner.activeInHierarchy;
		}

		/// <summary>The touch or left mouse button, pressed or released by the host.</summary>
		public static void Hold(bool pressed) { Input.held = pressed; }

		public static void MoveMouse(float x, float y) { Input.mouse = new Vector3(x, y, 0); }

		/// <summary>Focus lost or regained: OnApplicationFocus and OnApplicationPause to every active behaviour.</summary>
		public static void Focus(bool hasFocus)
		{
			foreach (var c in behaviours.ToArray())
				if (!c.destroyed && c.owner.activeInHierarchy)
				{
					Invoke(c, "OnApplicationFocus", hasFocus, true);
					Invoke(c, "OnApplicationPause", !hasFocus, true);
				}
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		public static string PathOf(GameObject go)
		{
			var t = go.transform;
			string path = go.name;
			while ((t = t.parent) != null) path = t.owner.name + "/" + path;
			return path;
		}

		/// <summary>Active objects whose path equals or ends with the given path.</summary>
		public static IEnumerable<GameObject> FindActive(string path)
		{
			return Objects.Where(o => o.activeInHierarchy).Where(o =>
			{
				var p = PathOf(o);
				return p == path || p.EndsWith("/" + path);
			});
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Track(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add(c);
		}

		internal static IEnumerable<Component> FindAll(Type type)
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		/// <summary>A component added at run time to an active object wakes at once.</summary>
		internal static void Wake(Component c)
		{
			if (!loading && c.owner.activeInHierarchy) Enable(c);
		}

		/// <summary>Awake the first time, then OnEnable while the object is still active.</summary>
		static void Enable(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Invoke(c, "Awake", null, false);
			}
			if (c is Behaviour b && b.enabled && c.owner.activeInHierarchy) Invoke(c, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (loading) return;
			if (go.activeInHierarchy) ActivateTree(go);
			else
				foreach (var o in go.Tree().Where(o => o.activeSelf))
					foreach (var c in o.components.ToArray())
						if (c.awoken && c is Behaviour b && b.enabled) Invoke(c, "OnDisable", null, false);
		}

		static void ActivateTree(GameObject go)
		{
			foreach (var o in go.Tree())
			{
				foreach (var c in o.components.ToArray())
				{
					if (!o.activeInHierarchy || c.destroyed) break;
					Enable(c);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (Object.Alive(obj) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var obj in batch)
				{
					if (obj is GameObject go) DestroyTree(go);
					else if (obj is Component c && !c.destroyed) DestroyComponent(c, c.owner.activeInHierarchy);
				}
			}
		}

		/// <summary>The whole tree gets its OnDisable and OnDestroy calls before any of it is gone.</summary>
		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			var tree = go.Tree().ToArray();
			var active = tree.Where(o => o.activeInHierarchy).ToArray();
			foreach (var o in tree)
				foreach (var c in o.components.ToArray())
					Retire(c, active.Contains(o));
			foreach (var o in tree)
			{
				foreach (var c in o.components) c.destroyed = true;
				o.destroyed = true;
				objects.Remove(o);
			}
			go.transform.Detach();
		}

		/// <summary>A woken component's last calls: OnDisable when it was on and active, then OnDestroy.</summary>
		static void Retire(Component c, bool active)
		{
			if (!c.awoken) return;
			if (active && c is Behaviour b && b.enabled) Invoke(c, "OnDisable", null, false);
			Invoke(c, "OnDestroy", null, false);
		}

		static void DestroyComponent(Component c, bool active)
		{
			Retire(c, active);
			c.destroyed = true;
			c.owner.components.Remove(c);
		}

		/// <summary>
		/// A copy of the object's whole tree: components are made anew and get the original's
		/// serialized fields (public ones; every field of a stand-in component), with references
		/// into the tree pointing at the copies. The copy wakes once it is complete.
		/// </summary>
		internal static Object Instantiate(Object original)
		{
			var src = original as GameObject ?? ((Component)original).owner;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool was = loading;
			loading = true;
			GameObject copy;
			try
			{
				copy = CloneTree(src, null, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.name = src.name + "(Clone)";
			}
			finally { loading = was; }
			if (!loading && copy.activeInHierarchy) ActivateTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			var t = go.transform;
			t.SetParent(parent, false);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform)))
			{
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(made);
				map[c] = made;
			}
			foreach (var child in src.transform.children) CloneTree(child.owner, t, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				bool standIn = type.Assembly == typeof(Engine).Assembly;
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!standIn && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			if (Resume(co)) coroutines.Add(co);
			return co;
		}

		static bool Resume(Coroutine co)
		{
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more) return false;
			co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		static void StepCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.owner.destroyed || !co.owner.owner.activeInHierarchy) coroutines.Remove(co);
				else if (Time.time >= co.resumeAt && !Resume(co)) coroutines.Remove(co);
			}
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Print("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		/// <summary>Calls the named method if the component has one; false when it has none.</summary>
		internal static bool Invoke(Component c, string method, object arg, bool hasArg)
		{
			var type = c.GetType();
			if (!methodCache.TryGetValue((type, method), out var found))
			{
				var list = new List<MethodInfo>();
				for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == method && m.GetParameters().Length <= 1));
				methodCache[(type, method)] = found = list.ToArray();
			}
			MethodInfo pick = null;
			if (hasArg)
				pick = found.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			pick = pick ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (pick == null) return false;
			try { pick.Invoke(c, pick.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		/// <summary>Calls the method on every script of the given active objects; logs an error when none has it.</summary>
		internal static void Send(IEnumerable<GameObject> targets, string method, object arg, bool hasArg)
		{
			bool received = false;
			foreach (var go in targets.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed && Invoke(c, method, arg, hasArg)) received = true;
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal static void Notify(GameObject go, string method, object arg)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Invoke(c, method, arg, true);
		}
	}

	public static class Time
	{
		public const float FrameTime = 1f / 60f;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }

		internal static void Step()
		{
			unscaledDeltaTime = FrameTime;
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
		}
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	/// <summary>The left mouse button stands for the touch; the host presses, moves and releases it.</summary>
	public static class Input
	{
		internal static bool held, down, up, wasHeld;
		internal static Vector3 mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		public static bool anyKey { get { return held; } }
		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

		internal static void Step()
		{
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
		}
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }

		/// <summary>The load happens at the end of the current frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
