using UnityEngine;

public static class ScreenManager
{
	public static Camera MainCamera;
	/// <summary>A tall screen, narrower than 1:2.</summary>
	public static bool IsIphoneX;

	/// <summary>The screen's top left corner in world space.</summary>
	public static Vector3 getScreenTopLeft()
	{
		return MainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
	}
}
