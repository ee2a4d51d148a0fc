using UnityEngine;

/// <summary>
/// Captures the screen for sharing. Nothing is drawn here, so a capture is a blank texture of the
/// screen's size.
/// </summary>
public class ScreenCapture : MonoBehaviour
{
	Texture2D texture;

	public Texture2D Texture
	{
		get { return texture; }
	}

	public Texture2D showScreen()
	{
		texture = new Texture2D(Screen.width, Screen.height);
		return texture;
	}
}
