/// <summary>
/// LeanTween event ids of the game.
/// </summary>
public static class GameEvents
{
	/// <summary>
	/// Ids must stay distinct, because listeners are matched by id alone.
	/// </summary>
	public const int VIDEO_REWARD = 0;
	/// <summary>
	/// Carries an INCOMPLETE_STATUS as its data.
	/// </summary>
	public const int VIDEO_REWARD_INCOMPLETE = 1;
	public const int VIDEO_REWARD_SHOP = 2;
	public const int VIDEO_REWARD_CONTINUE = 3;
	public const int VIDEO_REWARD_PRIZE = 4;
	public const int SHOW_NEW_BALL = 5;
	public const int ENABLE_UI = 6;
	public const int UPDATE_PRIZE_TIME = 7;
	public const int COLLECT_DAILY_BONUS = 8;
	public const int COLLECT_LETTER = 9;
	/// <summary>
	/// Its data is a float rotation that PipeSystem applies to the gate of the coming pipe.
	/// </summary>
	public const int GATE = 10;
}
