/// <summary>
/// Tutorial step: "go" (rolling), READ (help shown), "wait" (turn out of the wall), "finish".
/// </summary>
public static class Tutorial
{
	public const string READ = "read";
	public static string State = PrefsManager.tutorialShowed() ? "finish" : "go";
}
