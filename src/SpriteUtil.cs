using TMPro;
using UnityEngine;

public static class SpriteUtil
{
	public static void setX(Transform t, float x)
	{
		Vector3 p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}

	public static void setY(Transform t, float y)
	{
		Vector3 p = t.localPosition;
		p.y = y;
		t.localPosition = p;
	}

	public static void setXY(Transform t, float x, float y)
	{
		Vector3 p = t.localPosition;
		p.x = x;
		p.y = y;
		t.localPosition = p;
	}

	public static void setScaleY(Transform t, float y)
	{
		Vector3 s = t.localScale;
		s.y = y;
		t.localScale = s;
	}

	public static void setScaleXY(Transform t, float x, float y)
	{
		Vector3 s = t.localScale;
		s.x = x;
		s.y = y;
		t.localScale = s;
	}

	public static void updateImage(Transform t, string spriteName)
	{
		t.GetComponent<tk2dSprite>().SetSprite(spriteName);
	}

	/// <summary>The label may sit on the object or on a child.</summary>
	public static void updateText(Transform t, string text)
	{
		Component[] labels = t.GetComponentsInChildren(typeof(TextMeshPro), true);
		if (labels.Length > 0)
		{
			((TextMeshPro)labels[0]).text = text;
		}
	}

	/// <summary>
	/// Switches every active button's input on or off and tells the listeners. Buttons of objects
	/// that are shown later keep their own state.
	/// </summary>
	public static void enableUI(bool enable)
	{
		foreach (tk2dButton b in Object.FindObjectsOfType<tk2dButton>())
		{
			b.enabled = enable;
		}
		LeanTween.dispatchEvent(GameEvents.ENABLE_UI, enable);
	}

	public static void disableUIForSec()
	{
		enableUI(false);
		LeanTween.delayedCall(1f, () => enableUI(true));
	}
}
