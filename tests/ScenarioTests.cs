/*
 * Plays the game end to end under xUnit, one scenario per test method, with each test starting
 * from Game.Install and ending in Dispose. A test installs a fresh save, optionally seeds
 * PlayerPrefs, then either launches to the menu or starts a round. It drives play with Engine
 * frames, holds and focus changes and with Game or Program taps and drags. It then asserts on
 * active scene objects, the GameModel singleton, PlayerPrefs and the printed lines collected in
 * Engine.Lines. The game's state is static and shared, so tests run one at a time and each one
 * relies on Dispose to end the game. SavedProgress loads a second copy of the game assemblies to
 * check what the first run persisted.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using FTRuntime;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, each played through the host's scene from a fresh install.</summary>
public class ScenarioTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and disposes it afterwards, so Game.End runs even
	/// when an assertion has thrown.
	/// </summary>
	public void Dispose()
	{
		Game.End();
	}

	/// <summary>
	/// Read through the world singleton on every access rather than cached, so it reflects the
	/// player's avatar at the moment of reading.
	/// </summary>
	static Avatar Ball
	{
		get { return WorldBehaviour.Instance.player.avatar; }
	}

	/// <summary>
	/// Lists the names of the direct children of final/middle that are active themselves, in child
	/// order; activeSelf ignores the parent's state. If only btnFinalWord is switched on, the
	/// result is exactly that one name, which is what RoundEnd expects.
	/// </summary>
	static string[] MiddleShown()
	{
		var middle = Game.Find("final/middle").transform;
		return Enumerable.Range(0, middle.childCount).Select(middle.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	[Fact]
	public void StartMenuOnLaunch()
	{
		// A due daily bonus and an unseen update together put both popups up at launch.
		Game.Install(dailyDue: true, updateSeen: false);
		Game.Launch();
		Assert.True(Game.Active("GUI/daily"));
		Assert.True(Game.Active("startMenu/updatePopup"));
		Game.Tap("updatePopup/btnClose");
		Game.Tap("daily/btnCollect");
		Assert.True(Game.Until(() => !Game.Active("GUI/daily"), 300));
		var start = Game.Find("startMenu/btnStart").transform;
		// The start button begins 5 units left of its rest position and has slid to x 0 by 150
		// frames later, when the title letter is fully opaque.
		Assert.Equal(-5, start.localPosition.x, 2);
		Engine.Frames(150);
		Assert.Equal(0, start.localPosition.x, 2);
		Assert.Equal(1, Game.Find("sprGameName/letter3").GetComponent<tk2dSprite>().color.a, 2);
		// The next launch the same day: no bonus, no update popup.
		Game.Restart();
		Game.Launch();
		Assert.True(Game.Active("GUI/startMenu"));
		Assert.False(Game.Active("startMenu/updatePopup"));
		Assert.False(Game.Active("GUI/daily"));
	}

	[Fact]
	public void Round()
	{
		Game.Install();
		Game.Round();
		var player = WorldBehaviour.Instance.player;
		Assert.True(Game.Until(() => Ball.State == Avatar.IN_GAME, 300));
		// Holding input for 30 frames turns the player, which must then sit at a rotation of 70.
		Engine.Hold(true);
		Engine.Frames(30);
		Engine.Hold(false);
		Assert.Equal(70, player.getRotation(), 0);
		Assert.True(Game.PlayTo(40));
		int score = Game.Model.Score;
		Assert.True(score >= 40);
		Assert.True(Game.Printed("sound: gate3"));
		// The logged finish line must end with exactly the model's final score, tying analytics to
		// the model.
		Assert.Contains(Engine.Lines, l => l.StartsWith("analytics: finish_game {collision: ") && l.EndsWith(", score: " + score + "}"));
		Assert.True(Game.Until(() => Ball.State == Avatar.INIT, 300));
		// Once the avatar is back in INIT, its camera child rests at (-1.5, 1).
		var camera = Ball.transform.Find("camera").localPosition;
		Assert.Equal(-1.5f, camera.x, 1);
		Assert.Equal(1, camera.y, 1);
		// The gate that stopped the ball is closed; back from the pool on a new pipe, it is open.
		var gate = Ball.lastCollision.GetComponent<PipeItem>();
		var pipe = gate.transform.parent.GetComponent<Pipe>();
		Assert.True(gate.closed);
		// Generate and Position reuse the same gate object, and positioning must clear the closed
		// flag it kept from the crash.
		pipe.Generate();
		gate.Position(pipe);
		Assert.False(gate.closed);
	}

	[Fact]
	public void Pickups()
	{
		Game.Install();
		Game.Round();
		// The first pickup must raise the total and the per-round coin counters together, both to
		// 1.
		Assert.True(Game.PlayUntil(() => Game.Model.Coins > 0));
		Assert.Equal(1, Game.Model.Coins);
		Assert.Equal(1, Game.Model.coinsInRound);
		var words = Game.Model.wordsManager;
		// Four underscores mean no letters yet; the first collected letter shows as B followed by
		// three blanks.
		Assert.True(Game.PlayUntil(() => words.GetWord() != "____"));
		var label = Game.Find("lblWord/word");
		Assert.Equal("B___", label.GetComponent<TextMeshPro>().text);
		// The word label slides from x -1.1 to 1.9 over 40 frames.
		Assert.Equal(-1.1f, label.transform.localPosition.x, 2);
		Engine.Frames(40);
		Assert.Equal(1.9f, label.transform.localPosition.x, 2);
	}

	[Fact]
	public void FirstRoundTutorial()
	{
		Game.Install(tutorialDone: false);
		Game.Round();
		var player = WorldBehaviour.Instance.player;
		var help = Game.Find("tutorial/message");
		// Each pass handles one tutorial stop, with at most six before the final message. It waits
		// for the help text, checks the ball is halted, then holds for 60 frames until the text
		// hides, allowing at most five holds per stop.
		for (int gate = 0; !Game.Active("tutorial/finalMessage"); gate++)
		{
			Assert.True(gate < 6);
			Assert.True(Game.Until(() => help.activeSelf, 1500));
			Engine.Frames(10);
			Assert.Equal(0, player.Velocity);
			for (int tries = 0; help.activeSelf; tries++)
			{
				Assert.True(tries < 5);
				Engine.Hold(true);
				Engine.Frames(60);
				Engine.Hold(false);
				// The result is not asserted, because the inner loop condition checks the help
				// text again.
				Game.Until(() => !help.activeSelf, 30);
			}
		}
		// The tutorial only counts as shown once Play is tapped on the final message, not when
		// that message appears.
		Assert.False(PrefsManager.tutorialShowed());
		Game.Tap("finalMessage/btnPlay");
		Assert.True(PrefsManager.tutorialShowed());
		Assert.Equal("finish", Tutorial.State);
		Assert.False(Game.Active("GUI/tutorial"));
		Assert.True(Game.Active("GUI/lblScore"));
		// A second round must not bring the tutorial back.
		Game.Round();
		Engine.Frames(300);
		Assert.False(Game.Active("GUI/tutorial"));
	}

	[Fact]
	public void Continue()
	{
		Game.Install();
		// Seeds the stored games counter before the round; Gift does the same.
		PlayerPrefs.SetInt("games", 1);
		Game.Round();
		Assert.True(Game.Until(() => Game.Active("GUI/continue")));
		int score = Game.Model.Score;
		Game.Tap("btnContinue");
		Assert.True(Game.Printed("ad: rewarded video watched"));
		Assert.True(Game.Until(() => Ball.State == Avatar.IN_GAME, 300));
		Assert.Equal(score, Game.Model.Score);
		Assert.False(Game.Active("GUI/final"));
		// Clearing here means the check below sees only the output after the continue, so the
		// second crash must not offer the video again.
		Engine.Lines.Clear();
		Assert.True(Game.Until(() => Game.Active("GUI/final")));
		Assert.True(Game.Crashed());
		Assert.DoesNotContain("analytics: video_rewards {continue_game: show}", Engine.Lines);
	}

	[Fact]
	public void RoundEnd()
	{
		Game.Install();
		// Four letters complete the word, so the final menu offers only the final-word button.
		PlayerPrefs.SetInt("letters", 4);
		PlayerPrefs.SetInt("star", 100);
		Game.Round();
		Assert.True(Game.PlayTo(5));
		int score = Game.Model.Score;
		Game.UntilReplay();
		Assert.Equal(score.ToString(), Game.Text("score/lblScore"));
		// A fresh install has no earlier best, so this score is the best and the crown shows.
		Assert.Equal(score.ToString(), Game.Text("lblBest/text"));
		Assert.Equal(Game.Model.Coins.ToString(), Game.Text("score/lblCoins/text"));
		Assert.True(Game.Active("score/crown"));
		Assert.Equal(score, PlayerPrefs.GetInt("best", 0));
		// The star clip stops at the midpoint of the old and new totals. With a score of 5 this is
		// 105 / 2 = 52.5, and Mathf.RoundToInt rounds halves to even, giving 52.
		Assert.Equal(Mathf.RoundToInt((100 + score) / 2f), Game.Find("score/star").GetComponent<SwfClip>().currentFrame);
		Assert.Equal(100 + score, PlayerPrefs.GetInt("star", 0));
		Assert.Equal(new[] { "btnFinalWord" }, MiddleShown());
		Game.Tap("final/btnReplay");
		Engine.Frames(2);
		Assert.False(Game.Active("GUI/final"));
		Assert.Equal(0, Game.Model.Score);
		// Replay resets the score and sends the avatar back toward the ball within two frames.
		Assert.Equal(Avatar.GOTO_BALL, Ball.State);
	}

	[Fact]
	public void BonusRound()
	{
		Game.Install();
		// With 199 stars, a score of at least 5 brings the total to 204 or more before the star
		// button is awaited.
		PlayerPrefs.SetInt("star", 199);
		Game.Round();
		Assert.True(Game.PlayTo(5));
		Assert.True(Game.Until(() => Game.Active("star/btnStar")));
		Game.Tap("star/btnStar");
		Engine.Frames(2);
		Assert.True(Game.Active("GUI/minigame"));
		Assert.Equal(0, Game.Model.scoreForMinigame);
		// Input stays held for the whole minigame until its coin label appears, within a budget of
		// 3000.
		Engine.Hold(true);
		Assert.True(Game.Until(() => Game.Active("minigame/lblCoins"), 3000));
		Engine.Hold(false);
		Assert.True(Game.Printed("sound: bonus_game_go"));
		int coins = Game.Model.coinsInRound;
		Assert.True(coins > 0);
		// The label is the round's coins with a plus sign; 12 coins reads +12.
		Assert.Equal("+" + coins, Game.Text("minigame/lblCoins/text"));
		Assert.True(Game.Printed("analytics: minigame_gameover {coins_in_bonusgame: " + coins + "}"));
		Assert.True(Game.Until(() => Game.Active("minigame/btnReplay"), 300));
		Game.Tap("minigame/btnReplay");
		Engine.Frames(2);
		Assert.False(Game.Model.isMinigame);
		Assert.False(Game.Active("GUI/minigame"));
	}

	[Fact]
	public void Gift()
	{
		Game.Install();
		PlayerPrefs.SetInt("games", 1);
		Game.Round();
		// The wait ends on the first tap that reports success, so the button may appear late.
		Assert.True(Game.Until(() => Program.Tap("middle/btnPrize"), 3000));
		Assert.True(Game.Active("final/prize"));
		int coins = Game.Model.Coins;
		Assert.True(Game.Until(() => Program.Tap("prize/btnPrize"), 600));
		Assert.True(Game.Until(() => Game.Active("final/newPrize"), 600));
		// The gain must be one of the first four configured prize amounts.
		Assert.Contains(Game.Model.Coins - coins, Options.PRIZE_COINS_VALUE.Take(4));
		Assert.Equal(Game.Model.Coins.ToString(), Game.Text("score/lblCoins/text"));
		Assert.False(PrizeManager.Instance.prize.giftEnable);
		// Just after a claim, the timer reads 5:59:, just under six hours.
		Assert.StartsWith("5:59:", PrizeManager.Instance.TimerText);
		Assert.True(Game.Until(() => Program.Tap("btnGetPrize"), 120));
		Assert.True(Game.Printed("ad: rewarded video watched"));
		Assert.True(Game.Active("final/prize"));
	}

	[Fact]
	public void DailyBonus()
	{
		Game.Install(dailyDue: true);
		Game.Launch();
		Assert.True(Game.Active("day0/on"));
		Game.Tap("btnCollect");
		Assert.True(Game.Until(() => !Game.Active("GUI/daily"), 300));
		// The first day's bonus is 10 coins, stored both in the model and in prefs.
		Assert.Equal(10, Game.Model.Coins);
		Assert.Equal(10, PlayerPrefs.GetInt("coins", 0));
		// The claim date is stored as local yyyy-MM-dd.
		Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("daily_date", ""));
	}

	/// <summary>Drags the shop's carousel onto the slot: one slot a quarter of the screen.</summary>
	internal static void ShopSlot(int slot)
	{
		// The drag distance is a quarter screen per slot, negated: on a 720 px screen, moving from
		// slot 0 to slot 2 drags -360 px.
		var swipe = Game.Find("GUI/shop").GetComponent<SwipeControl>();
		Program.Drag(-Screen.width / 4f * (slot - swipe.currentValue), 0);
		Engine.Frames(60);
		Assert.Equal(slot, swipe.currentValue);
	}

	[Fact]
	public void Shop()
	{
		Game.Install();
		Game.Launch();
		Game.Tap("startMenu/btnShop");
		Engine.Frames(60);
		ShopSlot(2);
		// Slot 2 is not owned on a fresh install, so it has no select button.
		Assert.False(Game.Active("shop/btnSelect"));
		ShopSlot(1);
		Game.Tap("shop/btnSelect");
		Assert.Equal(1, PlayerPrefs.GetInt("skin", 0));
		Engine.Frame();
		Assert.False(Game.Active("GUI/shop"));
		Assert.Equal(Avatar.GOTO_BALL, Ball.State);
		// Selecting slot 1 stores skin 1 and puts the ball1 material on the avatar's sphere.
		Assert.Equal("ball1", Ball.transform.Find("spheraContainer/Sphere").GetComponent<MeshRenderer>().material.name);
	}

	[Fact]
	public void NewBall()
	{
		Game.Install();
		PlayerPrefs.SetInt("coins", 100);
		Game.Round();
		Assert.True(Game.Until(() => Game.Active("middle/btnNewBall"), 3000));
		int coins = Game.Model.Coins;
		Game.Tap("middle/btnNewBall");
		// The cost comes off at the tap, before the popup appears.
		Assert.Equal(coins - ItemStatic.COST, Game.Model.Coins);
		Assert.True(Game.Until(() => Game.Active("newBallPopup/btnClose"), 300));
		string ball = Game.Find("newBall/ball").GetComponent<MeshRenderer>().material.name;
		// The material name is "ball" followed by the id, so "ball12" gives 12.
		int id = int.Parse(ball.Substring(4));
		Assert.Equal(1, Game.Model.boughtchars[id]);
		Assert.Contains(id, WorldBehaviour.Instance.getSkinListForRandom());
		Assert.True(Game.Printed("analytics: final_menu {new_ball: ball" + id + "}"));
		Game.Tap("newBallPopup/btnClose");
		Assert.False(Game.Active("GUI/newBallPopup"));
		Game.UntilReplay();
		// Shown again for a static card, then twice for an animated one, then a static one.
		var popup = Game.Find("GUI/newBallPopup").GetComponent<NewBallPopup>();
		var card = popup.card.transform;
		var anim = card.Find("card");
		Vector3 animAt = anim.localPosition;
		// Gives ball 9 an x offset that the animated card must carry, which is checked after the
		// loop.
		WorldBehaviour.Instance.balls[9].offset = new Vector2(0.5f, 0);
		Game.Model.addCrystals(400);
		foreach (int skin in new[] { 2, 9, 9, 4 })
		{
			// Marks every ball from index 1 as owned except the target, so the random reveal can
			// only pick that one skin.
			for (int i = 1; i < WorldBehaviour.Instance.balls.Length; i++)
			{
				Game.Model.boughtchars[i] = i == skin ? 0 : 1;
			}
			popup.ShowRandom();
			Engine.Frame();
			// The card drops from the top, with no bob of the last reveal pulling it back.
			Assert.True(card.localPosition.y > 12);
			Engine.Frames(200);
			// In this sequence the even ids 2 and 4 are static cards and 9 is animated.
			bool isStatic = skin % 2 == 0;
			Assert.Equal(!isStatic, anim.gameObject.activeSelf);
			Assert.Equal(isStatic, card.Find("staticcard").gameObject.activeSelf);
			Assert.Equal(isStatic, card.Find("staticcardgrey").gameObject.activeSelf);
		}
		// The animated card still sits 0.5 right of its start, the offset set for ball 9.
		Assert.Equal(animAt.x + 0.5f, anim.localPosition.x, 2);
	}

	[Fact]
	public void VideoForCoins()
	{
		Game.Install();
		Game.Launch();
		Game.Tap("startMenu/btnShop");
		Engine.Frames(60);
		ShopSlot(2);
		Game.Tap("char2/bggrey");
		Assert.True(Game.Active("GUI/video"));
		// Tapping a locked grey card offers 25 coins for a video, and a fresh install goes from 0
		// to 25.
		Assert.Equal("25", Game.Text("video/content/lblReward"));
		Game.Tap("video/content/btnYes");
		Assert.True(Game.Printed("ad: rewarded video watched"));
		Assert.True(Game.Until(() => !Game.Active("GUI/video"), 300));
		Assert.Equal(25, Game.Model.Coins);
	}

	[Fact]
	public void FinalWord()
	{
		Game.Install();
		PlayerPrefs.SetInt("letters", 4);
		Game.Round();
		Assert.True(Game.Until(() => Game.Active("middle/btnFinalWord"), 3000));
		Engine.Frame();
		Assert.Equal("BALL", Game.Text("btnFinalWord/label"));
		int coins = Game.Model.Coins;
		Assert.True(Game.Until(() => Program.Tap("middle/btnFinalWord"), 300));
		Engine.Frames(200);
		// Claiming the full word pays 50 coins, resets the word to blanks with P as its next
		// letter and advances the stored word index to 1.
		Assert.Equal(coins + 50, Game.Model.Coins);
		Assert.Equal((coins + 50).ToString(), Game.Text("score/lblCoins/text"));
		Assert.Equal("____", Game.Model.wordsManager.GetWord());
		Assert.Equal("P", Game.Model.wordsManager.GetNextLetter());
		Assert.Equal(1, PlayerPrefs.GetInt("word", 0));
	}

	[Fact]
	public void SettingsButtons()
	{
		Game.Install();
		Game.Launch();
		// Waits for the menu to settle before tapping the three toggles, which switch vibration,
		// effects and sound off.
		Engine.Frames(150);
		Game.Tap("btnVibro");
		Game.Tap("btnEffects");
		Game.Tap("btnSound");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { PrefsManager.getVibro(), PrefsManager.getEffects(), PrefsManager.getSound() });
		Assert.False(Options.SHOW_EFFECTS);
		Game.Tap("settings/btnTwitter");
		Game.Tap("settings/btnTrio");
		Assert.Equal(new[] { "open url: http://twitter.com/sampledevstudio", "open url: market://details?id=com.example.trio" },
			Engine.Lines.Where(l => l.StartsWith("open url: ")));
		// From here on, only output from the round is checked, so play must print no sound and no
		// vibrate lines.
		Engine.Lines.Clear();
		Game.Tap("btnStart");
		Assert.True(Game.Until(() => Ball.State == Avatar.IN_GAME, 300));
		Assert.True(Game.PlayTo(2));
		Assert.True(Game.Model.Score > 0);
		Assert.False(Ball.gateEffect.gameObject.activeSelf);
		Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("sound: ") || l == "vibrate");
	}

	[Fact]
	public void Localization()
	{
		// Set before Install so the language is read for this run. It is cleared in finally so
		// later tests, which run one at a time, get the default language.
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Japanese");
		try
		{
			Game.Install(dailyDue: true);
			Game.Launch();
			var start = Game.Find("btnStart/label").GetComponent<TextMeshPro>();
			Assert.Equal("タップしてスタート", start.text);
			Assert.Equal("ierogliph", start.font.name);
			var day = Game.Find("day0/lblDay").GetComponent<TextMeshPro>();
			Assert.Equal("デイ 1", day.text);
			Assert.Equal("ierogliph", day.font.name);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
		}
	}

	[Fact]
	public void Share()
	{
		Game.Install();
		Game.Round();
		Assert.True(Game.Until(() => Game.Active("GUI/final")));
		Assert.True(Game.Active("final/shareScreen"));
		Game.UntilReplay();
		Game.Tap("final/btnShare");
		Assert.True(Game.Active("final/sharePreview"));
		// Waits for a line starting with "share: " within a budget of 120. The caption must carry
		// the best score and the image must be 720x1280.
		Assert.True(Game.UntilPrinted("share: ", 120));
		Assert.Contains("share: 720x1280 image, \"My best score in the pipe: " + Game.Model.bestScore + "\"", Engine.Lines);
		Game.Tap("sharePreview/btnClose");
		Assert.False(Game.Active("final/sharePreview"));
	}

	[Fact]
	public void Pause()
	{
		Game.Install();
		Game.Round();
		var player = WorldBehaviour.Instance.player;
		Assert.True(Game.Until(() => Ball.State == Avatar.IN_GAME, 300));
		Engine.Frames(10);
		// Losing focus shows the pause label and freezes the rotation. Regaining focus keeps it
		// frozen, and only a one-frame hold resumes play.
		Engine.Focus(false);
		float at = player.SystemRotation;
		Engine.Frames(60);
		Assert.True(Game.Active("GUI/lblPause"));
		Assert.Equal("Pause", Game.Text("lblPause/text"));
		Assert.Equal(at, player.SystemRotation);
		Engine.Focus(true);
		Engine.Frames(30);
		Assert.Equal(at, player.SystemRotation);
		Engine.Hold(true);
		Engine.Frame();
		Engine.Hold(false);
		Assert.False(Game.Active("GUI/lblPause"));
		Engine.Frames(5);
		Assert.NotEqual(at, player.SystemRotation);
	}

	/// <summary>A second run of the game in this process: its own copy of every assembly and static.</summary>
	sealed class NextRun : AssemblyLoadContext
	{
		/// <summary>
		/// Passing true makes the context collectible, so SavedProgress can unload it when done.
		/// </summary>
		public NextRun() : base(true)
		{
		}

		protected override Assembly Load(AssemblyName name)
		{
			// Only Stubs, Game and Example are loaded fresh from the test directory, which gives
			// them separate statics. Returning null for any other assembly defers to the default
			// context, so xUnit and the rest are shared.
			bool game = name.Name == "Stubs" || name.Name == "Game" || name.Name == "Example";
			return game ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}

		public Type Type(string assembly, string name)
		{
			// Loads the assembly by name through this context, so its Load override decides which
			// copy is used.
			return LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name);
		}

		public object Get(string type, string member)
		{
			var t = Type("Game", type);
			// Reads a static member, trying a property first and then falling back to a field of
			// that name.
			return t.GetProperty(member) != null ? t.GetProperty(member).GetValue(null) : t.GetField(member).GetValue(null);
		}

		public object Call(string type, string method)
		{
			// Invokes a parameterless static method of the copied Game assembly.
			return Type("Game", type).GetMethod(method).Invoke(null, null);
		}
	}

	[Fact]
	public void SavedProgress()
	{
		Game.Install(dailyDue: true);
		Game.Launch();
		Game.Tap("btnCollect");
		Engine.Frames(200);
		// Turns vibration, effects and sound off so their persisted values can be checked after
		// reload.
		Game.Tap("btnVibro");
		Game.Tap("btnEffects");
		Game.Tap("btnSound");
		// What an unlock in the shop and its select button do.
		Game.Model.openCharByID(7);
		Game.Model.skin = 7;
		Game.Round();
		Assert.True(Game.PlayTo(2));
		Assert.True(Game.Until(() => Game.Active("GUI/final")));
		int best = Game.Model.bestScore, coins = Game.Model.Coins;
		Assert.True(best > 0);
		// What a claimed gift does.
		PrizeManager.Instance.prize.addReward();

		var run = new NextRun();
		var engine = run.Type("Stubs", "UnityEngine.Engine");
		engine.GetField("Echo").SetValue(null, false);
		// The second copy registers the scene, loads it and runs one frame before any state is
		// read from it.
		run.Type("Example", "GameScene").GetMethod("Register").Invoke(null, null);
		engine.GetMethod("LoadScene").Invoke(null, new object[] { "Game" });
		engine.GetMethod("Frame").Invoke(null, null);
		dynamic model = run.Call("GameModel", "GetInstance");
		// The model's type differs from the test's GameModel, which proves it comes from the
		// second copy; that is why it is read through dynamic and reflection.
		Assert.NotEqual(typeof(GameModel), ((object)model).GetType());
		Assert.Equal(coins, (int)model.Coins);
		Assert.Equal(best, (int)model.bestScore);
		Assert.Equal(7, (int)model.skin);
		Assert.Equal(1, ((int[])model.boughtchars)[7]);
		Assert.Equal("finish", run.Get("Tutorial", "State"));
		Assert.True((bool)run.Get("SoundManager", "Muted"));
		Assert.False((bool)run.Get("Options", "SHOW_EFFECTS"));
		Assert.Equal(0, run.Call("PrefsManager", "getVibro"));
		Assert.False((bool)model.dailyBonus.bonusAvailable());
		// The daily panel must not reopen, since the bonus was collected today.
		Assert.False(((IEnumerable)engine.GetMethod("FindActive").Invoke(null, new object[] { "GUI/daily" })).Cast<object>().Any());
		dynamic prizes = run.Get("PrizeManager", "Instance");
		Assert.False((bool)prizes.prize.giftEnable);
		// The second copy's engine must have recorded no errors during the reload.
		Assert.Empty((IList)engine.GetField("Errors").GetValue(null));
		run.Unload();
	}

	[Fact]
	public void CreditsScrolling()
	{
		Game.Install();
		Game.Launch();
		var content = Game.Find("credits/content").transform;
		// After a 200-unit upward drag, the content keeps drifting up but stops at 3 or below. An
		// 800-unit drag down overshoots below 0 and springs back to 0 within 60 frames.
		Program.Drag(0, 200);
		float released = content.localPosition.y;
		Assert.True(released > 1);
		Engine.Frames(120);
		Assert.True(content.localPosition.y > released);
		Assert.True(content.localPosition.y <= 3);
		Program.Drag(0, -800);
		Assert.True(content.localPosition.y < 0);
		Engine.Frames(60);
		Assert.Equal(0, content.localPosition.y, 3);
	}

	[Fact]
	public void CrossPromotionOnceARun()
	{
		Game.Install();
		for (int round = 0; round < 2; round++)
		{
			Game.Round();
			Assert.True(Game.Until(() => Game.Active("GUI/final")));
		}
		// Two rounds must show the promotion exactly once.
		Assert.Equal(1, Engine.Lines.Count(l => l == "android: com.telbetor.promotion.Unity3d.Unity3dHelper.showPromotion()"));
	}

	[Fact]
	public void BuildHistory()
	{
		var build = new TrackedBundleVersion();
		var order = build.history.Cast<TrackedBundleVersionInfo>().Select(v => v.index).ToArray();
		// History indexes must strictly increase, and the current build must be the last entry.
		Assert.True(order.Zip(order.Skip(1)).All(p => p.First < p.Second));
		Assert.Same(build.current, build.history[build.history.Count - 1]);
		Game.Install(updateSeen: false);
		Game.Launch();
		Assert.Equal(build.current.version, PlayerPrefs.GetString("update_shown", ""));
	}

	[Fact]
	public void SmallComponentsInTheScene()
	{
		Game.Install(dailyDue: true);
		Game.Launch();
		Assert.Same(Game.Find("Main Camera").GetComponent<Camera>(), ScreenManager.MainCamera);
		var tap = Game.Find("btnStart/label").GetComponent<TextMeshPro>();
		Assert.Equal("Tap to start", tap.text);
		Assert.Equal("abc", tap.font.name);
		var sun = Game.Find("daily/sun");
		Engine.Frames(250);
		// After 250 frames the sun clip is between frames 160 and 199 and still playing.
		Assert.InRange(sun.GetComponent<SwfClip>().currentFrame, 160, 199);
		Assert.True(sun.GetComponent<SwfClipController>().isPlaying);
		Engine.Lines.Clear();
		Game.Tap("daily/btnCollect");
		// The click sound must be the first line printed by the tap.
		Assert.Equal("sound: click", Engine.Lines[0]);
	}

	[Fact]
	public void ParticlesWhilePaused()
	{
		Game.Install(dailyDue: true);
		Game.Launch();
		Engine.Frames(60);
		var particles = Game.Find("daily/particles").GetComponent<ParticleSystem>();
		Assert.True(particles.gameObject.activeInHierarchy);
		float before = particles.time;
		// With time scale at zero, 60 frames still advance the particles by about one second.
		Time.timeScale = 0;
		Engine.Frames(60);
		Assert.Equal(before + 1, particles.time, 1);
	}

	[Fact]
	public void CardIcons()
	{
		Game.Install();
		Game.Launch();
		var icon = new GameObject("icon");
		var sprite = icon.AddComponent<tk2dSprite>();
		var fire = new GameObject("fire");
		fire.transform.SetParent(icon.transform, false);
		var flame = fire.AddComponent<tk2dSprite>();
		var anim = fire.AddComponent<tk2dSpriteAnimator>();
		// One 0.5-second fire clip; each completion bumps played, so every init must play it
		// exactly once.
		anim.clips = new[] { new tk2dSpriteAnimationClip { name = "fire", length = 0.5f } };
		int played = 0;
		anim.AnimationCompleted += (a, c) => played++;
		var card = icon.AddComponent<CardIconBehaviour>();
		var orange = new Color(236 / 255f, 172 / 255f, 52 / 255f);
		card.init(WorldBehaviour.CardTypes.stat);
		Engine.Frames(60);
		// Each card type sets its own sprite and flame colour: the stat type is bronze and anim is
		// silver, both with the orange flame, while forvideo is gold with a bluish flame.
		Assert.Equal(("firefootbronze", orange, 0), (sprite.spriteName, flame.color, played));
		card.init(WorldBehaviour.CardTypes.anim);
		Engine.Frames(60);
		Assert.Equal(("firefootsilver", orange, 1), (sprite.spriteName, flame.color, played));
		card.init(WorldBehaviour.CardTypes.forvideo);
		Engine.Frames(60);
		Assert.Equal(("firefootgold", new Color(150 / 255f, 171 / 255f, 1), 2), (sprite.spriteName, flame.color, played));
	}

	/// <summary>
	/// Records a showBallAnimation call on the parent; the method is private and called nowhere
	/// here, so only a call that finds it by name can set the flag.
	/// </summary>
	class BallStop : MonoBehaviour
	{
		public bool stopped;

		void showBallAnimation()
		{
			stopped = true;
		}
	}

	[Fact]
	public void NewBallsStrip()
	{
		Game.Install();
		PlayerPrefs.SetInt("coins", 100);
		Game.Launch();
		var host = new GameObject("newBalls");
		var stop = host.AddComponent<BallStop>();
		var strip = new GameObject("strip");
		strip.transform.SetParent(host.transform, false);
		strip.AddComponent<NewBallsView>().character = Game.Find("shop/prefabs/character").transform;
		// Starting with 100 coins, the strip spends all of them buying exactly one ball, and the
		// wait ends when the parent is told to show it.
		Assert.True(Game.Until(() => stop.stopped, 1500));
		Assert.Equal(0, Game.Model.Coins);
		// Range(2, 18) covers ids 2 through 19, and Single fails unless exactly one of them is
		// owned.
		int id = Enumerable.Range(2, 18).Single(i => Game.Model.boughtchars[i] == 1);
		var ball = strip.transform.Find("ball" + id);
		// The bought ball ends centred, with its x plus the strip's x near 0, and its sphere
		// hidden.
		Assert.Equal(0, ball.localPosition.x + strip.transform.localPosition.x, 1);
		Assert.False(ball.Find("sphere").gameObject.activeSelf);
	}
}
