using System;
using UnityEngine;

/// <summary>
/// The prize wheel's state: the time of the next free gift and the cell won.
/// </summary>
public class Prize
{
	/// <summary>Time between two free gifts.</summary>
	public static readonly TimeSpan DELAY = TimeSpan.FromHours(6);

	int reward;

	DateTime nextGift
	{
		get { return new DateTime(long.Parse(PlayerPrefs.GetString("gift_time", "0"))); }
	}

	public bool giftEnable
	{
		get { return DateTime.Now >= nextGift; }
	}

	/// <summary>The time left as h:mm:ss, empty when the gift is ready.</summary>
	public string timeLeft()
	{
		TimeSpan left = nextGift - DateTime.Now;
		return left <= TimeSpan.Zero ? "" : string.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}

	/// <summary>The wheel cell, 0..6; the free gift stops on the smaller half.</summary>
	public int getPrizeNumber(bool firstRun)
	{
		return firstRun ? UnityEngine.Random.Range(0, 4) : UnityEngine.Random.Range(0, Options.PRIZE_COINS_VALUE.Length);
	}

	public void setReward(int prizeIndex)
	{
		reward = prizeIndex;
	}

	public int getReward()
	{
		return Options.PRIZE_COINS_VALUE[reward];
	}

	/// <summary>Starts the countdown to the next free gift.</summary>
	public void addReward()
	{
		PlayerPrefs.SetString("gift_time", (DateTime.Now + DELAY).Ticks.ToString());
		PrizeManager.Instance.update();
	}
}
