using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The word the player spells with letter pickups. The words ship in words.txt; the word reached
/// and the letters collected are saved.
/// </summary>
public class WordsManager
{
	string[] words;
	int wordIndex;
	int collected;

	public WordsManager()
	{
		words = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "words.txt"));
		wordIndex = PlayerPrefs.GetInt("word", 0) % words.Length;
		collected = Math.Min(PlayerPrefs.GetInt("letters", 0), Word.Length);
	}

	string Word
	{
		get { return words[wordIndex]; }
	}

	public bool WordCompleted
	{
		get { return collected >= Word.Length; }
	}

	/// <summary>Now and then a letter while the word is incomplete, else a jewel.</summary>
	public string GetItemType()
	{
		return !WordCompleted && UnityEngine.Random.Range(0, 3) == 0 ? "letter" : "jewel";
	}

	public string GetNextLetter()
	{
		return WordCompleted ? "" : Word[collected].ToString();
	}

	/// <summary>The letters collected so far, the missing ones as underscores.</summary>
	public string GetWord()
	{
		return Word.Substring(0, collected) + new string('_', Word.Length - collected);
	}

	public void Collect()
	{
		if (WordCompleted)
		{
			return;
		}
		collected++;
		save();
		LeanTween.dispatchEvent(GameEvents.COLLECT_LETTER);
	}

	public void SetNextLetters()
	{
		wordIndex = (wordIndex + 1) % words.Length;
		collected = 0;
		save();
	}

	void save()
	{
		PlayerPrefs.SetInt("word", wordIndex);
		PlayerPrefs.SetInt("letters", collected);
	}
}
