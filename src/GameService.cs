/*
 * Reports scores and achievements through Unity's Social API. Each achievement report checks a
 * value against a step table and marks every reached step complete, with no callback.
 */
using UnityEngine;

/// <summary>
/// Leaderboard and achievements.
/// </summary>
public static class GameService
{
	public const string LEADERBOARD = "best_score";
	static readonly int[] SCORE_STEPS = { 10, 25, 50, 100 };
	static readonly int[] COINS_STEPS = { 100, 500, 1000 };
	static readonly int[] BONUS_STEPS = { 20, 50 };

	public static void reportScoreAchieve()
	{
		report("score_", SCORE_STEPS, GameModel.GetInstance().bestScore);
	}

	public static void reportCoinsAchieve()
	{
		report("coins_", COINS_STEPS, GameModel.GetInstance().Coins);
	}

	public static void reportBonusCoinsAchieve(int coins)
	{
		report("bonus_coins_", BONUS_STEPS, coins);
	}

	/// <summary>Every step reached is reported as done.</summary>
	static void report(string prefix, int[] steps, int value)
	{
		foreach (int step in steps)
		{
			if (value >= step)
			{
				// Ids are prefix plus step: a best score of 30 reports score_10 and score_25 on
				// every call, never score_50.
				Social.ReportProgress(prefix + step, 100, null);
			}
		}
	}

	public static void reportScore(int score)
	{
		Social.ReportScore(score, LEADERBOARD, null);
	}
}
