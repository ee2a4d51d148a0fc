using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts each test from a fresh install: empty saved progress, a new model, no tweens or event
/// listeners left from the last test, the game's statics at their first-run values.
/// </summary>
static class Game
{
	const string NONE = "none";

	[ModuleInitializer]
	internal static void Init()
	{
		string dir = Path.Combine(Path.GetTempPath(), "ballgame-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameScene.Register();
		Engine.AddScene(NONE, () => { });
	}

	public static void SetStatic(Type type, string name, object value)
	{
		type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	/// <summary>The last scene goes, and nothing of it is left running.</summary>
	static void Clear()
	{
		Engine.Echo = false;
		Engine.LoadScene(NONE);
		foreach (string field in new[] { "tweens", "listeners" })
		{
			var value = typeof(LeanTween).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			value.GetType().GetMethod("Clear").Invoke(value, null);
		}
		SetStatic(typeof(GameModel), "instance", null);
		SetStatic(typeof(PrizeManager), "instance", null);
	}

	/// <summary>A new run of the app on the saved progress as it stands.</summary>
	public static void Restart()
	{
		Clear();
		Engine.Hold(false);
		Engine.MoveMouse(Screen.width / 2f, Screen.height / 2f);
		Engine.Frame();
		Engine.Lines.Clear();
		Engine.Errors.Clear();
		SetStatic(typeof(TelbetorPromo), "showCount", 0);
		foreach (var f in typeof(MiddleButtons).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, 0);
		SetStatic(typeof(SoundManager), "muted", PrefsManager.getSound() == 0);
		Tutorial.State = PrefsManager.tutorialShowed() ? "finish" : "go";
		Options.SHOW_EFFECTS = PrefsManager.getEffects() == 1;
		BallCollider.OBSTACLE_NUMBER = 0;
		ShopView.NEED_RESTART = false;
		Time.timeScale = 1;
		HeyzapAds.HZIncentivizedAd.Result = "watched";
		UnityEngine.Random.InitState(7);
	}

	/// <summary>The test's end: the scene goes, and no callback of the game threw on the way.</summary>
	public static void End()
	{
		Engine.LoadScene(NONE);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>A fresh install; by default the tutorial is done, today's bonus taken, the update seen.</summary>
	public static void Install(bool tutorialDone = true, bool dailyDue = false, bool updateSeen = true)
	{
		Clear();
		PlayerPrefs.DeleteAll();
		if (tutorialDone) PrefsManager.finishTutorial();
		if (!dailyDue) PlayerPrefs.SetString("daily_date", DateTime.Now.ToString("yyyy-MM-dd"));
		if (updateSeen) PrefsManager.saveShowUpdate();
		Restart();
	}

	/// <summary>The app's launch: the start menu.</summary>
	public static void Launch()
	{
		Engine.LoadScene(GameScene.NAME);
		Engine.Frame();
	}

	/// <summary>A scene load after a round: the next round starts at once.</summary>
	public static void Round()
	{
		Model.firstRun = false;
		Launch();
	}

	public static GameModel Model
	{
		get { return GameModel.GetInstance(); }
	}

	/// <summary>Runs frames until the condition holds; false when it never did.</summary>
	public static bool Until(Func<bool> done, int max = 2000)
	{
		for (int i = 0; i < max; i++)
		{
			if (done()) return true;
			Engine.Frame();
		}
		return done();
	}

	public static bool Printed(string start)
	{
		return Engine.Lines.Any(l => l.StartsWith(start));
	}

	public static bool UntilPrinted(string start, int max = 2000)
	{
		return Until(() => Printed(start), max);
	}

	public static bool Active(string path)
	{
		return Engine.FindActive(path).Any();
	}

	public static GameObject Find(string path)
	{
		return Engine.Objects.First(o => Engine.PathOf(o) == path || Engine.PathOf(o).EndsWith("/" + path));
	}

	public static string Text(string path)
	{
		return Find(path).GetComponent<TextMeshPro>().text;
	}

	/// <summary>
	/// Plays as a player who watches the coming gate and holds while the ball would meet its wall,
	/// until the condition holds; false when it never did.
	/// </summary>
	public static bool Steer(Func<bool> done, int max = 12000)
	{
		var pipes = typeof(PipeSystem).GetField("pipes", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int i = 0; i < max && !done(); i++)
		{
			var next = ((Pipe[])pipes.GetValue(WorldBehaviour.Instance.player.pipeSystem))[2];
			Engine.Hold(next.withItems && next.item != null && next.item.closed);
			Engine.Frame();
		}
		Engine.Hold(false);
		return done();
	}

	public static bool Crashed()
	{
		return Printed("analytics: finish_game");
	}

	/// <summary>Steers until the score is reached, then lets the ball run into a wall.</summary>
	public static bool PlayTo(int score)
	{
		Steer(() => Model.Score >= score || Crashed());
		return UntilPrinted("analytics: finish_game", 4000);
	}

	/// <summary>Steers through rounds, a new one after each crash, until the condition holds.</summary>
	public static bool PlayUntil(Func<bool> done)
	{
		for (int round = 0; round < 5 && !done(); round++)
		{
			if (Crashed())
			{
				Engine.Lines.Clear();
				Round();
			}
			Steer(() => done() || Crashed());
		}
		return done();
	}

	/// <summary>Runs until the round-end screen has brought in its replay button.</summary>
	public static void UntilReplay()
	{
		if (!Until(() => Active("GUI/final") && !Find("final/btnReplay").GetComponent<AndroidBackButton>().disabled, 3000))
			throw new TimeoutException("no replay button");
	}

	public static void Tap(string path)
	{
		if (!Program.Tap(path)) throw new InvalidOperationException(Engine.Lines.Last());
	}
}
