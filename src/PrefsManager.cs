using UnityEngine;

/// <summary>
/// Saved settings and progress, kept in PlayerPrefs.
/// </summary>
public static class PrefsManager
{
	public static int getVibro()
	{
		return PlayerPrefs.GetInt("vibro", 1);
	}

	public static void saveVibro(int v)
	{
		PlayerPrefs.SetInt("vibro", v);
	}

	public static int getEffects()
	{
		return PlayerPrefs.GetInt("effects", 1);
	}

	public static void saveEffects(int v)
	{
		PlayerPrefs.SetInt("effects", v);
	}

	public static int getSound()
	{
		return PlayerPrefs.GetInt("sound", 1);
	}

	public static void saveSound(int v)
	{
		PlayerPrefs.SetInt("sound", v);
	}

	public static bool tutorialShowed()
	{
		return PlayerPrefs.GetInt("tutorial", 0) == 1;
	}

	public static void finishTutorial()
	{
		PlayerPrefs.SetInt("tutorial", 1);
	}

	public static int getPlayingGame()
	{
		return PlayerPrefs.GetInt("games", 0);
	}

	public static void countPlayingGame()
	{
		PlayerPrefs.SetInt("games", getPlayingGame() + 1);
	}

	public static int getReviewCount()
	{
		return PlayerPrefs.GetInt("review", 0);
	}

	public static void saveReviewCount(int v)
	{
		PlayerPrefs.SetInt("review", v);
	}

	/// <summary>No purchase can be made here, so nothing ever sets it.</summary>
	public static bool isNoAds()
	{
		return PlayerPrefs.GetInt("noads", 0) == 1;
	}

	/// <summary>True once the update popup was shown for the running build.</summary>
	public static bool ShowUpdate()
	{
		return PlayerPrefs.GetString("update_shown", "") == new TrackedBundleVersion().current.version;
	}

	public static void saveShowUpdate()
	{
		PlayerPrefs.SetString("update_shown", new TrackedBundleVersion().current.version);
	}

	public static void saveGame()
	{
		GameModel game = GameModel.GetInstance();
		PlayerPrefs.SetInt("coins", game.Coins);
		PlayerPrefs.SetInt("best", game.bestScore);
		PlayerPrefs.SetInt("skin", game.skin);
		PlayerPrefs.SetInt("star", game.scoreForMinigame);
		PlayerPrefs.SetString("balls", string.Join(",", game.boughtchars));
	}

	/// <summary>Loads what saveGame stored into a new model.</summary>
	public static void loadGame(GameModel game)
	{
		game.bestScore = PlayerPrefs.GetInt("best", 0);
		game.skin = PlayerPrefs.GetInt("skin", 0);
		game.scoreForMinigame = PlayerPrefs.GetInt("star", 0);
		// A new player owns the random card and the first ball.
		string balls = PlayerPrefs.GetString("balls", "1,1");
		if (balls != "")
		{
			string[] saved = balls.Split(',');
			for (int i = 0; i < saved.Length && i < game.boughtchars.Length; i++)
			{
				game.boughtchars[i] = int.Parse(saved[i]);
			}
		}
		game.boughtchars[0] = 1;
	}

	public static int getCoins()
	{
		return PlayerPrefs.GetInt("coins", 0);
	}
}
