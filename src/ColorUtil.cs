/*
 * Turns a six-digit hex string into an opaque Color, taking red, green and blue from successive
 * bytes.
 */
using System.Globalization;
using UnityEngine;

public static class ColorUtil
{
	/// <summary>"RRGGBB", no leading '#'.</summary>
	public static Color hexToColor(string hex)
	{
		int v = int.Parse(hex, NumberStyles.HexNumber);
		return new Color(((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f);
	}
}
