/// <summary>
/// Names and prices of the things on the pipe.
/// </summary>
public static class ItemStatic
{
	/// <summary>Name of a jewel's trigger object.</summary>
	public const string COIN = "coin";
	/// <summary>Price of a random new ball.</summary>
	public const int COST = 100;
	public static readonly string[] TYPES = { "simple", "twoway", "threeway" };
	public static readonly string[] TYPES_AFTER_12 = { "twoway", "threeway", "fourway", "eightway" };
}
