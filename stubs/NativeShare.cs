// Stand-in for the native share sheet: it prints what would be shared.
using UnityEngine;

public static class NativeShare
{
	public static void Share(Texture2D image, string text)
	{
		Engine.Print("share: " + (image == null ? "no image" : image.width + "x" + image.height + " image") + ", \"" + text + "\"");
	}
}
