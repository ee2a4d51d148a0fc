// Stand-in for 2D Toolkit: sprites (a sprite name and a colour), sprite animators whose clips last a
// given time and then raise AnimationCompleted, and the legacy button. A tap on a button raises
// ButtonDownEvent, ButtonUpEvent and ButtonPressedEvent and sends messageName to targetObject, only
// while the button is enabled, its object active and its collider, where it has one, enabled (a
// touch finds a button through its collider).
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public string spriteName = "";
	public Color color { get; set; } = Color.white;

	public bool SetSprite(string spriteName)
	{
		this.spriteName = spriteName;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationClip
{
	public string name;
	/// <summary>Seconds the clip plays.</summary>
	public float length = 1;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip playing;
	float left;

	public tk2dSpriteAnimationClip DefaultClip { get { return clips.Length > 0 ? clips[0] : null; } }
	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	public void Play() { Play(DefaultClip); }
	public void Play(string name) { Play(Array.Find(clips, c => c.name == name)); }

	void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null)
		{
			Debug.LogError("tk2dSpriteAnimator " + gameObject.name + ": no such clip");
			return;
		}
		playing = clip;
		left = clip.length;
	}

	protected virtual float Delta { get { return Time.deltaTime; } }

	void Update()
	{
		if (playing == null || (left -= Delta) > 0) return;
		var done = playing;
		playing = null;
		if (AnimationCompleted != null) AnimationCompleted(this, done);
	}
}

/// <summary>The UI animator runs in unscaled time.</summary>
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
	protected override float Delta { get { return Time.unscaledDeltaTime; } }
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = "";
	public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent, ButtonPressedEvent;

	/// <summary>A press and release on the button; false when it takes no input.</summary>
	public bool Tap()
	{
		var hit = GetComponent<Collider>();
		if (!enabled || !gameObject.activeInHierarchy || (hit != null && !hit.enabled)) return false;
		if (ButtonDownEvent != null) ButtonDownEvent(this);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
		if (targetObject != null && !string.IsNullOrEmpty(messageName)) targetObject.SendMessage(messageName);
		return true;
	}
}

// The scripts only import this namespace; a namespace exists in another assembly only with a type.
namespace tk2dRuntime.TileMap
{
	public class TileInfo { }
}
