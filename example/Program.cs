using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The console host: it plays the engine's part. It loads the game's scene and then runs frames and
/// the commands it reads, one a line: frames N, hold, release, tap PATH, drag DX DY, focus on|off,
/// show, quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene.Register();
		Engine.LoadScene(GameScene.NAME);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit") return;
			Run(words);
		}
	}

	public static void Run(string[] words)
	{
		switch (words[0])
		{
			case "frames": Engine.Frames(int.Parse(words[1])); break;
			case "hold": Engine.Hold(true); break;
			case "release": Engine.Hold(false); break;
			case "tap": Tap(words[1]); break;
			case "drag": Drag(float.Parse(words[1]), float.Parse(words[2])); break;
			case "focus": Engine.Focus(words[1] == "on"); break;
			case "show": Show(); break;
			default: Console.WriteLine("commands: frames N, hold, release, tap PATH, drag DX DY, focus on|off, show, quit"); break;
		}
	}

	/// <summary>Taps the first active button whose path is or ends with the given one.</summary>
	public static bool Tap(string path)
	{
		var button = Engine.FindActive(path).Select(o => o.GetComponent<tk2dButton>()).FirstOrDefault(b => b != null);
		bool taken = button != null && button.Tap();
		Engine.Print("tap " + path + ": " + (button == null ? "no such active button" : taken ? "ok" : "takes no input"));
		return taken;
	}

	/// <summary>A press at the screen's centre, a move by (dx, dy) pixels over ten frames, a release.</summary>
	public static void Drag(float dx, float dy)
	{
		float x = Screen.width / 2f, y = Screen.height / 2f;
		Engine.MoveMouse(x, y);
		Engine.Hold(true);
		Engine.Frame();
		for (int i = 1; i <= 10; i++)
		{
			Engine.MoveMouse(x + dx * i / 10, y + dy * i / 10);
			Engine.Frame();
		}
		Engine.Hold(false);
		Engine.Frame();
	}

	static void Show()
	{
		foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var label = go.GetComponent<TMPro.TextMeshPro>();
			if (label != null && label.text != "")
				Console.WriteLine("  " + Engine.PathOf(go) + ": " + label.text.Replace("\n", " ") + (label.font == null ? "" : " [" + label.font.name + "]"));
		}
	}
}
