/*
 * Pulses the x and y scale by up to 8 percent around the scale it had when enabled, on unscaled
 * time.
 */
using UnityEngine;

/// <summary>
/// Pulses the scale while enabled.
/// </summary>
public class PulseAnimation : MonoBehaviour
{
	Vector3 baseScale;
	float t;

	void OnEnable()
	{
		baseScale = transform.localScale;
		t = 0;
	}

	void Update()
	{
		t += Time.unscaledDeltaTime;
		// Period 2π/6, about 1.05 seconds.
		float s = 1 + 0.08f * Mathf.Sin(t * 6);
		SpriteUtil.setScaleXY(transform, baseScale.x * s, baseScale.y * s);
	}

	public void stop()
	{
		if (enabled)
		{
			enabled = false;
			transform.localScale = baseScale;
		}
	}
}
