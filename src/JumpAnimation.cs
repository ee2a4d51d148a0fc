using UnityEngine;

/// <summary>
/// Hops up and down while enabled.
/// </summary>
public class JumpAnimation : MonoBehaviour
{
	float baseY;
	float t;

	void OnEnable()
	{
		baseY = transform.localPosition.y;
		t = 0;
	}

	void Update()
	{
		t += Time.unscaledDeltaTime;
		SpriteUtil.setY(transform, baseY + 0.2f * Mathf.Abs(Mathf.Sin(t * 4)));
	}
}
