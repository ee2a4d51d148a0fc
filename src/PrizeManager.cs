using System;
using UnityEngine;

/// <summary>
/// The gift: a countdown to the next free gift, kept as a saved time. While it runs, its text
/// changes every second and UPDATE_PRIZE_TIME tells the listeners.
/// </summary>
public class PrizeManager
{
	static PrizeManager instance;

	public static PrizeManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PrizeManager();
			}
			return instance;
		}
	}

	public Prize prize = new Prize();
	string timerText;

	PrizeManager()
	{
		timerText = prize.timeLeft();
		LeanTween.delayedCall(1f, tick).setIgnoreTimeScale(true);
	}

	public string TimerText
	{
		get { return timerText; }
	}

	void tick()
	{
		string text = prize.timeLeft();
		if (text != timerText)
		{
			timerText = text;
			LeanTween.dispatchEvent(GameEvents.UPDATE_PRIZE_TIME);
		}
		LeanTween.delayedCall(1f, tick).setIgnoreTimeScale(true);
	}

	/// <summary>Credits the coins of the cell the wheel stopped on.</summary>
	public void collectReward()
	{
		GameModel.GetInstance().addCrystals(prize.getReward());
	}

	/// <summary>Tells the listeners at once; the countdown changed.</summary>
	public void update()
	{
		timerText = prize.timeLeft();
		LeanTween.dispatchEvent(GameEvents.UPDATE_PRIZE_TIME);
	}
}
