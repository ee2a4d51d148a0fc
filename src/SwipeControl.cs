using UnityEngine;

/// <summary>
/// Horizontal swiping through slots: a drag that starts inside the mouse rect moves currentValue
/// one slot per partWidth pixels, within 0..maxValue; smoothValue follows currentValue smoothly.
/// </summary>
public class SwipeControl : MonoBehaviour
{
	public int currentValue;
	public int maxValue;
	public int startValue;
	public float partWidth = 1;
	public float smoothValue;

	Rect mouseRect;
	bool dragging;
	float dragStartX;
	int dragStartValue;

	public void SetMouseRect(Rect r)
	{
		mouseRect = r;
	}

	public void Setup()
	{
		currentValue = startValue;
		smoothValue = startValue;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0) && mouseRect.Contains(Input.mousePosition))
		{
			dragging = true;
			dragStartX = Input.mousePosition.x;
			dragStartValue = currentValue;
		}
		if (dragging)
		{
			// Dragging to the left brings the next slot in.
			int moved = Mathf.RoundToInt((dragStartX - Input.mousePosition.x) / partWidth);
			currentValue = Mathf.Clamp(dragStartValue + moved, 0, maxValue);
			if (!Input.GetMouseButton(0))
			{
				dragging = false;
			}
		}
		smoothValue = Mathf.Lerp(smoothValue, currentValue, 0.2f);
		if (Mathf.Abs(smoothValue - currentValue) < 0.01f)
		{
			smoothValue = currentValue;
		}
	}
}
