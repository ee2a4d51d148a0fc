using UnityEngine;

/// <summary>
/// Cycles the sprite's colour while enabled.
/// </summary>
public class ColorAnimation : MonoBehaviour
{
	float t;

	void Update()
	{
		t += Time.unscaledDeltaTime;
		GetComponent<tk2dSprite>().color = new Color(0.5f + 0.5f * Mathf.Sin(t), 0.5f + 0.5f * Mathf.Sin(t + 2.1f), 0.5f + 0.5f * Mathf.Sin(t + 4.2f));
	}
}
