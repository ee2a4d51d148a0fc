/// <summary>
/// Which rewarded video was not completed; sent as the data of VIDEO_REWARD_INCOMPLETE. Some
/// listeners read it as an int: 1 is the prize video, 2 the coins video.
/// </summary>
public enum INCOMPLETE_STATUS
{
	DOUBLE_SCORE = 0,
	PRIZE = 1,
	COINS = 2,
	CONTINUE = 3
}
