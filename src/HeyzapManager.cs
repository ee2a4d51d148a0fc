using HeyzapAds;
using UnityEngine;

/// <summary>
/// Rewarded videos. Each show ends in exactly one event: its success event when the video was
/// watched, else VIDEO_REWARD_INCOMPLETE with its status, also when no video was ready.
/// </summary>
public class HeyzapManager
{
	/// <summary>Coins a coins video gives.</summary>
	public int REWARD_CRYSTALS = 25;

	int successEvent;
	INCOMPLETE_STATUS incompleteStatus;

	public HeyzapManager()
	{
		HZIncentivizedAd.SetDisplayListener(onDisplay);
	}

	public bool hasReward()
	{
		return HZIncentivizedAd.IsAvailable();
	}

	public void showReward()
	{
		show(GameEvents.VIDEO_REWARD, INCOMPLETE_STATUS.COINS);
	}

	public void showShopReward()
	{
		show(GameEvents.VIDEO_REWARD_SHOP, INCOMPLETE_STATUS.DOUBLE_SCORE);
	}

	public void showContinueReward()
	{
		show(GameEvents.VIDEO_REWARD_CONTINUE, INCOMPLETE_STATUS.CONTINUE);
	}

	public void showPrizeReward()
	{
		show(GameEvents.VIDEO_REWARD_PRIZE, INCOMPLETE_STATUS.PRIZE);
	}

	void show(int success, INCOMPLETE_STATUS status)
	{
		successEvent = success;
		incompleteStatus = status;
		HZIncentivizedAd.Show();
	}

	void onDisplay(string state, string tag)
	{
		if (state == "incentivized_result_complete")
		{
			LeanTween.dispatchEvent(successEvent);
		}
		else if (state == "incentivized_result_incomplete" || state == "show_failed")
		{
			LeanTween.dispatchEvent(GameEvents.VIDEO_REWARD_INCOMPLETE, incompleteStatus);
		}
	}
}
