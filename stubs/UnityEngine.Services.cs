// Stand-in for the engine's services: Debug, Application (URLs, data folder, system language),
// Handheld, PlayerPrefs (kept in a file), Social (leaderboard and achievements), the Android bridge
// and Analytics. Each outside call prints one line and does nothing else.
// Settings: GAME_DATA_DIR names the folder of the saved prefs (default: ~/.local/share/ballgame);
// GAME_LANGUAGE the system language (a SystemLanguage name, default English).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
	}

	public enum SystemLanguage { English, Japanese, Chinese, ChineseSimplified, ChineseTraditional }

	public static class Application
	{
		/// <summary>
		/// Always false, where the engine gives true on phones and tablets.
		/// </summary>
		public static bool isMobilePlatform { get { return false; } }

		public static string persistentDataPath
		{
			get
			{
				var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ballgame") : dir;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get { return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English; }
		}

		public static void OpenURL(string url) { Engine.Print("open url: " + url); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("vibrate"); }
	}

	/// <summary>Values live in playerprefs.txt in Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		/// <summary>
		/// Ints are kept as text, so GetInt parses a value stored with SetString and GetString
		/// returns the digits of one stored with SetInt, where the engine keeps the types apart and
		/// gives the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}

		static void Set(string key, string value)
		{
			// Newlines become spaces so a value stays on one line of the file, where the engine
			// keeps the string as given.
			Values[key] = value.Replace('\n', ' ');
			Save();
		}
	}

	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Print("leaderboard: " + board + " " + score);
			callback?.Invoke(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Print("achievement: " + achievementID + " " + progress);
			callback?.Invoke(true);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		public void CallStatic(string methodName, params object[] args) { Engine.Print("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; }
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Engine.Print("analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
		}
	}
}
