/// <summary>
/// Game settings.
/// </summary>
public static class Options
{
	public static bool SHOW_EFFECTS = PrefsManager.getEffects() == 1;
	public static bool SHOW_TRIO = false;
	public static bool SHOW_UPDATE_POPUP = true;
	/// <summary>Coins of each cell of the prize wheel.</summary>
	public static int[] PRIZE_COINS_VALUE = { 10, 20, 30, 50, 75, 100, 150 };
}
