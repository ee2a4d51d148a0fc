using System;
using System.Collections.Generic;

/// <summary>
/// The game's state for the whole run, built from the saved progress on first use. It outlives
/// scene loads.
/// </summary>
public class GameModel
{
	/// <summary>Skin ids run below this; ids are the ball catalog's slots.</summary>
	public const int MAX_SKINS = 32;

	static GameModel instance;

	public static GameModel GetInstance()
	{
		if (instance == null)
		{
			instance = new GameModel();
		}
		return instance;
	}

	int score;
	int coins;

	public int bestScore;
	public bool newBest;
	public int coinsInRound;
	public bool Pause = true;
	public int materialPosition;
	public bool isMinigame;
	public int scoreForMinigame;
	public bool firstRun = true;
	public int skin;
	public int[] boughtchars = new int[MAX_SKINS];

	public event Action<int> ScoreBinding;
	public event Action<int> CrystalBinding;

	public HeyzapManager heyzapManager;
	public DailyBonusManager dailyBonus;
	public WordsManager wordsManager;
	public Locale locale;

	GameModel()
	{
		coins = PrefsManager.getCoins();
		PrefsManager.loadGame(this);
		heyzapManager = new HeyzapManager();
		dailyBonus = new DailyBonusManager();
		wordsManager = new WordsManager();
		locale = new Locale();
	}

	public int Score
	{
		get { return score; }
	}

	public int Coins
	{
		get { return coins; }
	}

	public void addScore(int n)
	{
		score += n;
		if (ScoreBinding != null)
		{
			ScoreBinding(score);
		}
	}

	public void resetScore()
	{
		score = 0;
		if (ScoreBinding != null)
		{
			ScoreBinding(score);
		}
	}

	/// <summary>Adds n coins; a negative n pays.</summary>
	public void addCrystals(int n)
	{
		coins += n;
		PrefsManager.saveGame();
		if (CrystalBinding != null)
		{
			CrystalBinding(coins);
		}
	}

	/// <summary>Keeps the best score and tells whether this round beat it.</summary>
	public void finishRound()
	{
		newBest = score > bestScore;
		if (newBest)
		{
			bestScore = score;
		}
		PrefsManager.saveGame();
	}

	/// <summary>A random owned ball other than the random card.</summary>
	public int getRandomSkin()
	{
		var owned = new List<int>();
		foreach (var ball in WorldBehaviour.Instance.balls)
		{
			if (ball.skin != 0 && boughtchars[ball.skin] == 1)
			{
				owned.Add(ball.skin);
			}
		}
		return owned.Count == 0 ? 0 : owned[UnityEngine.Random.Range(0, owned.Count)];
	}

	public int getCharsCount()
	{
		int n = 0;
		foreach (var ball in WorldBehaviour.Instance.balls)
		{
			if (boughtchars[ball.skin] == 1)
			{
				n++;
			}
		}
		return n;
	}

	public void openCharByID(int id)
	{
		boughtchars[id] = 1;
		PrefsManager.saveGame();
	}

	public bool hasFreeRandom()
	{
		foreach (int id in WorldBehaviour.Instance.getSkinListForRandom())
		{
			if (boughtchars[id] == 0)
			{
				return true;
			}
		}
		return false;
	}

	public bool newCharAvailable()
	{
		return hasFreeRandom() && coins >= ItemStatic.COST;
	}

	int lastBought = -1;

	/// <summary>
	/// Buys a random locked ball for ItemStatic.COST coins and returns its skin id. Both screens that
	/// show the new ball ask in turn, so a second call while nothing more can be bought gives the
	/// ball just bought.
	/// </summary>
	public int getRandomCharID()
	{
		if (newCharAvailable())
		{
			foreach (int id in WorldBehaviour.Instance.getSkinListForRandom())
			{
				if (boughtchars[id] == 0)
				{
					lastBought = id;
					boughtchars[id] = 1;
					addCrystals(-ItemStatic.COST);
					break;
				}
			}
		}
		return lastBought < 0 ? getRandomSkin() : lastBought;
	}
}
