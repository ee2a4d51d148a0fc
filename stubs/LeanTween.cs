// Stand-in for LeanTween, the tweening library, in this project's copy (which adds setSprite so
// that alpha fades a 2D Toolkit sprite). Tweens advance every frame in scaled time, or unscaled with
// setIgnoreTimeScale(true) or when made while the time scale is 0; events are integer ids with
// listeners that may remove themselves while an event is dispatched. A callback whose target
// object has been destroyed is dropped, as the engine would abort it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuad, easeInOutSine, easeInExpo, easeOutExpo, easeInCirc, easeInBack, easeOutBack }

public class LTEvent
{
	public object data;

	public LTEvent(object data)
	{
		this.data = data;
	}
}

public class LTDescr
{
	internal enum Kind { MoveX, MoveY, Move, Scale, ScaleY, RotateZ, Alpha, Call }

	internal Kind kind;
	internal GameObject target;
	internal Vector3 from, to;
	internal float time, delay, passed;
	internal bool hasFrom, started, unscaled;
	internal int halves;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal tk2dBaseSprite sprite;
	Action onComplete, onStart;
	Action<object> onCompleteWithParam;
	object onCompleteParam;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setFrom(float from) { this.from = new Vector3(from, from, from); hasFrom = true; return this; }
	public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { unscaled = useUnScaledTime; return this; }
	public LTDescr setLoopPingPong() { halves = -1; return this; }
	public LTDescr setLoopPingPong(int loops) { halves = loops * 2; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnComplete(Action<object> onComplete) { onCompleteWithParam = onComplete; return this; }
	public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }
	public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }
	public LTDescr setSprite(tk2dSprite sprite) { this.sprite = sprite; return this; }

	/// <summary>One frame of the tween; false once it is over.</summary>
	internal bool Step()
	{
		if (kind != Kind.Call && !target) return false;
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			return true;
		}
		if (!started)
		{
			started = true;
			if (!hasFrom) from = Get();
			if (Live(onStart)) onStart();
		}
		passed += dt;
		float r = time <= 0 ? 1 : Mathf.Clamp01(passed / time);
		Set(from + (to - from) * Ease(r));
		if (r < 1) return true;
		if (halves < 0 || halves > 1)
		{
			if (halves > 0) halves--;
			var t = from;
			from = to;
			to = t;
			passed = 0;
			return true;
		}
		if (Live(onComplete)) onComplete();
		if (Live(onCompleteWithParam)) onCompleteWithParam(onCompleteParam);
		return false;
	}

	/// <summary>A callback to call: set, and its target object not destroyed.</summary>
	static bool Live(Delegate callback)
	{
		return callback != null && !(callback.Target is UnityEngine.Object o && !o);
	}

	tk2dBaseSprite Sprite { get { return sprite ?? target.GetComponent<tk2dBaseSprite>(); } }

	Vector3 Get()
	{
		var t = target == null ? null : target.transform;
		switch (kind)
		{
			case Kind.MoveX: case Kind.MoveY: case Kind.Move: return t.localPosition;
			case Kind.Scale: case Kind.ScaleY: return t.localScale;
			case Kind.RotateZ: var z = t.localRotation.eulerAngles.z; return new Vector3(z, z, z);
			case Kind.Alpha: var a = Sprite.color.a; return new Vector3(a, a, a);
			default: return Vector3.zero;
		}
	}

	void Set(Vector3 v)
	{
		if (kind == Kind.Call) return;
		var t = target.transform;
		switch (kind)
		{
			case Kind.MoveX: var px = t.localPosition; px.x = v.x; t.localPosition = px; break;
			case Kind.MoveY: var py = t.localPosition; py.y = v.y; t.localPosition = py; break;
			case Kind.Move: t.localPosition = v; break;
			case Kind.Scale: t.localScale = v; break;
			case Kind.ScaleY: var s = t.localScale; s.y = v.y; t.localScale = s; break;
			case Kind.RotateZ: var e = t.localRotation.eulerAngles; t.localRotation = Quaternion.Euler(e.x, e.y, v.z); break;
			case Kind.Alpha: var c = Sprite.color; c.a = v.x; Sprite.color = c; break;
		}
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case LeanTweenType.easeOutQuad: return -t * (t - 2);
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeInOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1);
			case LeanTweenType.easeInExpo: return t == 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
			case LeanTweenType.easeOutExpo: return t == 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
			case LeanTweenType.easeInCirc: return 1 - MathF.Sqrt(1 - t * t);
			case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
			case LeanTweenType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t;
		}
	}
}

public class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static readonly Dictionary<int, List<Action<LTEvent>>> listeners = new Dictionary<int, List<Action<LTEvent>>>();

	static LTDescr Add(GameObject target, LTDescr.Kind kind, Vector3 to, float time)
	{
		var d = new LTDescr { target = target, kind = kind, to = to, time = time, unscaled = Time.timeScale == 0 };
		tweens.Add(d);
		return d;
	}

	static Vector3 All(float v) { return new Vector3(v, v, v); }

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.MoveX, All(to), time); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.MoveY, All(to), time); }
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Move, to, time); }
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Scale, to, time); }
	public static LTDescr scaleY(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.ScaleY, All(to), time); }
	public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.RotateZ, All(to), time); }
	public static LTDescr alpha(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.Alpha, All(to), time); }
	public static LTDescr delayedCall(float delayTime, Action callback) { return Add(null, LTDescr.Kind.Call, Vector3.zero, delayTime).setOnComplete(callback); }
	public static void cancel(GameObject gameObject) { tweens.RemoveAll(t => t.target == gameObject); }

	/// <summary>Called by the engine once a frame.</summary>
	internal static void update()
	{
		foreach (var t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			bool going = false;
			Engine.Guard(() => going = t.Step());
			if (!going) tweens.Remove(t);
		}
	}

	public static void addListener(int eventId, Action<LTEvent> callback)
	{
		if (!listeners.TryGetValue(eventId, out var list)) listeners[eventId] = list = new List<Action<LTEvent>>();
		if (!list.Contains(callback)) list.Add(callback);
	}

	public static bool removeListener(int eventId, Action<LTEvent> callback)
	{
		return listeners.TryGetValue(eventId, out var list) && list.Remove(callback);
	}

	public static void dispatchEvent(int eventId) { dispatchEvent(eventId, null); }

	public static void dispatchEvent(int eventId, object data)
	{
		if (!listeners.TryGetValue(eventId, out var list)) return;
		var e = new LTEvent(data);
		foreach (var callback in list.ToArray())
			if (list.Contains(callback)) callback(e);
	}
}
