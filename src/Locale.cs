using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Label texts by key in the system language, English when it has none. The texts ship in
/// locale.txt: a header line of language names, then one line a key, tab separated.
/// </summary>
public class Locale
{
	readonly Dictionary<string, string> texts = new Dictionary<string, string>();
	readonly string current;

	public Locale()
	{
		current = languageName(Application.systemLanguage);
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "locale.txt"));
		string[] languages = lines[0].Split('\t');
		int column = Array.IndexOf(languages, current);
		if (column < 0)
		{
			current = "english";
			column = Array.IndexOf(languages, current);
		}
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split('\t');
			texts[cells[0]] = cells[column];
		}
	}

	static string languageName(SystemLanguage language)
	{
		switch (language)
		{
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
				return "chinese";
			default:
				return language.ToString().ToLowerInvariant();
		}
	}

	public string CurrentLocale
	{
		get { return current; }
	}

	/// <summary>Falls back to the key itself.</summary>
	public string textByKey(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
