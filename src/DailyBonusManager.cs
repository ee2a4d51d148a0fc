using System;
using UnityEngine;

/// <summary>
/// The daily bonus: due on the first launch of a day. The day after a claim moves on one day, a
/// missed day starts again at the first, and after the seventh it starts again. Day 6 (index 5) gives
/// the daily ball while it is locked.
/// </summary>
public class DailyBonusManager
{
	public const float DELAY = 0.5f;
	public static int[] REWARD = { 10, 20, 30, 40, 50, 60, 100 };

	public DailyBonusManager()
	{
		LeanTween.addListener(GameEvents.COLLECT_DAILY_BONUS, onCollect);
	}

	static string today()
	{
		return DateTime.Now.ToString("yyyy-MM-dd");
	}

	public bool bonusAvailable()
	{
		return PlayerPrefs.GetString("daily_date", "") != today();
	}

	/// <summary>The day index of today's bonus, 0..6.</summary>
	public int currentDay()
	{
		string yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
		if (PlayerPrefs.GetString("daily_date", "") != yesterday)
		{
			return 0;
		}
		return (PlayerPrefs.GetInt("daily_day", 0) + 1) % REWARD.Length;
	}

	public bool ballAvailable()
	{
		return GameModel.GetInstance().boughtchars[WorldBehaviour.Instance.getDailyBall()] == 0;
	}

	void onCollect(LTEvent e)
	{
		if (!bonusAvailable())
		{
			return;
		}
		PlayerPrefs.SetInt("daily_day", currentDay());
		PlayerPrefs.SetString("daily_date", today());
	}
}
