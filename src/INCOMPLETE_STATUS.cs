/// <summary>
/// Which rewarded video was not completed; sent as the data of VIDEO_REWARD_INCOMPLETE.
/// </summary>
public enum INCOMPLETE_STATUS
{
	DOUBLE_SCORE = 0,
	PRIZE = 1,
	COINS = 2,
	CONTINUE = 3
}
