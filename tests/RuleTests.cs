using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the scenarios rest on, related cases together.</summary>
public class RuleTests : IDisposable
{
	public void Dispose()
	{
		Game.End();
	}

	static bool ContinueOffered(int gamesBefore, string ad)
	{
		Game.Install();
		PlayerPrefs.SetInt("games", gamesBefore);
		HeyzapAds.HZIncentivizedAd.Result = ad;
		Game.Round();
		Assert.True(Game.Until(() => Game.Active("GUI/continue") || Game.Active("GUI/final")));
		return Game.Active("GUI/continue");
	}

	[Fact]
	public void ContinueOfferConditions()
	{
		Assert.True(ContinueOffered(1, "watched"));
		// Not in the first game, nor without a video ready.
		Assert.False(ContinueOffered(0, "watched"));
		Assert.False(ContinueOffered(1, "unavailable"));
	}

	static string MiddleAfterRound()
	{
		Game.Round();
		Assert.True(Game.Until(() => Game.Active("GUI/final")));
		Engine.Frames(200);
		var middle = Game.Find("final/middle").transform;
		return string.Join(",", Enumerable.Range(0, middle.childCount).Select(middle.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
	}

	[Fact]
	public void MiddleButtonRotation()
	{
		Game.Install();
		// Nothing is due at the first round end, the gift waits for a second game.
		Assert.Equal("", MiddleAfterRound());
		// The video at every second round end, the ready gift between.
		Assert.Equal("btnVideo", MiddleAfterRound());
		Assert.Equal("btnPrize", MiddleAfterRound());
		Assert.Equal("btnVideo", MiddleAfterRound());
	}

	static string Day(int daysAgo)
	{
		return DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd");
	}

	[Fact]
	public void DailyBonusDayRule()
	{
		Game.Install(dailyDue: true);
		PlayerPrefs.SetString("daily_date", Day(1));
		PlayerPrefs.SetInt("daily_day", 4);
		Game.Launch();
		// The day after a claim is the next day: day 6, the daily ball while it is locked.
		Assert.True(Game.Active("day5/on"));
		Assert.True(Game.Active("day5/ball"));
		Game.Tap("btnCollect");
		Assert.True(Game.Active("GUI/newBallPopup"));
		Assert.Equal(1, Game.Model.boughtchars[WorldBehaviour.Instance.getDailyBall()]);
		Assert.True(Game.Until(() => Game.Active("newBallPopup/btnClose"), 300));
		Game.Tap("newBallPopup/btnClose");
		Assert.False(Game.Active("GUI/daily"));
		Assert.Equal(0, Game.Model.Coins);
		Assert.Equal(5, PlayerPrefs.GetInt("daily_day", 0));
		Assert.Equal(Day(0), PlayerPrefs.GetString("daily_date", ""));
		// A missed day starts again at the first, and so does the day after the seventh.
		var daily = Game.Model.dailyBonus;
		PlayerPrefs.SetString("daily_date", Day(2));
		Assert.Equal(0, daily.currentDay());
		PlayerPrefs.SetString("daily_date", Day(1));
		PlayerPrefs.SetInt("daily_day", 6);
		Assert.Equal(0, daily.currentDay());
	}

	[Fact]
	public void GiftCountdown()
	{
		Game.Install();
		PlayerPrefs.SetInt("games", 1);
		PlayerPrefs.SetString("gift_time", (DateTime.Now + TimeSpan.FromHours(1)).Ticks.ToString());
		// The gift button shows at least every sixth round end, counting down or not.
		Game.SetStatic(typeof(MiddleButtons), "prizeButtonCount", 5);
		Game.Round();
		Assert.True(Game.Until(() => Game.Active("middle/btnPrize"), 3000));
		Engine.Frames(120);
		Assert.StartsWith("0:59:", Game.Text("btnPrize/lblTimer"));
		Assert.False(Program.Tap("middle/btnPrize"));
		PlayerPrefs.SetString("gift_time", (DateTime.Now - TimeSpan.FromSeconds(1)).Ticks.ToString());
		Assert.True(Game.Until(() => Game.Text("btnPrize/lblTimer") == "", 120));
		Assert.True(Program.Tap("middle/btnPrize"));
	}

	[Fact]
	public void WordProgress()
	{
		Game.Install();
		PlayerPrefs.SetInt("word", 9);
		PlayerPrefs.SetInt("letters", 3);
		var words = Game.Model.wordsManager;
		Assert.Equal("GIF_", words.GetWord());
		Assert.Equal("T", words.GetNextLetter());
		words.Collect();
		words.Collect();
		// A completed word takes no more letters and gets no letter pickups.
		Assert.Equal("GIFT", words.GetWord());
		Assert.True(words.WordCompleted);
		Assert.All(Enumerable.Range(0, 50), i => Assert.Equal("jewel", words.GetItemType()));
		// After the last word, the first again.
		words.SetNextLetters();
		Assert.Equal("____", words.GetWord());
		Assert.Equal("B", words.GetNextLetter());
		Assert.Equal(0, PlayerPrefs.GetInt("word", -1));
	}

	[Fact]
	public void BuyingABall()
	{
		Game.Install();
		PlayerPrefs.SetInt("coins", 150);
		// Every ball owned but 2 and 4, sold for coins, and 5, unlocked by videos.
		PlayerPrefs.SetString("balls", string.Join(",", Enumerable.Range(0, 20).Select(i => i == 2 || i == 4 || i == 5 ? 0 : 1)));
		Game.Launch();
		var model = Game.Model;
		int first = model.getRandomCharID();
		Assert.Contains(first, new[] { 2, 4 });
		Assert.Equal(50, model.Coins);
		Assert.Equal(1, PlayerPrefs.GetString("balls", "").Split(',').Select(int.Parse).ElementAt(first));
		// Too few coins: nothing is bought.
		model.getRandomCharID();
		Assert.Equal(50, model.Coins);
		Assert.Equal(1, new[] { 2, 4 }.Sum(i => model.boughtchars[i]));
		model.addCrystals(100);
		int second = model.getRandomCharID();
		Assert.Equal(6, first + second);
		// The ball for videos is never sold.
		Assert.False(model.hasFreeRandom());
		model.getRandomCharID();
		Assert.Equal(50, model.Coins);
		Assert.Equal(0, model.boughtchars[5]);
	}

	[Fact]
	public void ShopUnlockPaths()
	{
		Game.Install();
		Game.Launch();
		Game.Tap("startMenu/btnShop");
		Engine.Frames(60);
		var model = Game.Model;
		// A like on the page: the app link, a second later the web page, a second later the ball.
		ScenarioTests.ShopSlot(3);
		Assert.False(Game.Active("shop/btnSelect"));
		Game.Tap("shop/btnLike");
		// The ball of the liked page, though the player has moved on meanwhile.
		ScenarioTests.ShopSlot(4);
		Engine.Frames(60);
		Assert.Equal(new[] { "open url: fb://page/PAGE-ID", "open url: https://www.facebook.com/examplestudio" },
			Engine.Lines.Where(l => l.StartsWith("open url: ")));
		Assert.Equal(1, model.boughtchars[3]);
		Assert.Equal(0, model.boughtchars[4]);
		Assert.False(Game.Active("shop/btnSelect"));
		ScenarioTests.ShopSlot(3);
		Assert.True(Game.Active("shop/btnSelect"));
		// One video for ball 5.
		ScenarioTests.ShopSlot(5);
		Assert.Equal("1", Game.Text("shop/btnVideo/count"));
		Game.Tap("shop/btnVideo");
		Assert.Equal(1, model.boughtchars[5]);
		Assert.True(Game.Active("shop/btnSelect"));
		// A visit to the pictures page.
		ScenarioTests.ShopSlot(7);
		Game.Tap("shop/btnInsta");
		Engine.Frames(70);
		Assert.Contains("open url: https://www.instagram.com/examplestudio/", Engine.Lines);
		Assert.Equal(1, model.boughtchars[7]);
		// The daily ball only says where it comes from.
		ScenarioTests.ShopSlot(13);
		Assert.True(Game.Active("shop/lblDailyReward"));
		Assert.False(Game.Active("shop/btnSelect") || Game.Active("shop/btnVideo") || Game.Active("shop/btnLike"));
	}

	[Fact]
	public void SkippedVideo()
	{
		Game.Install();
		Game.SetStatic(typeof(MiddleButtons), "videoButtonCount", 1);
		HeyzapAds.HZIncentivizedAd.Result = "skipped";
		Game.Round();
		Game.UntilReplay();
		int coins = Game.Model.Coins;
		Game.Tap("middle/btnVideo");
		Assert.True(Game.Printed("ad: rewarded video skipped"));
		Assert.False(Game.Active("middle/btnVideo"));
		Engine.Frames(200);
		Assert.Equal(coins, Game.Model.Coins);
		Assert.True(Program.Tap("final/btnReplay"));
	}

	[Fact]
	public void UiLock()
	{
		Game.Install(updateSeen: false);
		Game.Launch();
		// The update popup locks the buttons under it, not its own, shown after the lock.
		Assert.False(Program.Tap("startMenu/btnStart"));
		Assert.False(Program.Tap("startMenu/btnShop"));
		Game.Tap("updatePopup/btnClose");
		Assert.True(Program.Tap("startMenu/btnStart"));
		// A video locks the buttons for a second.
		Game.Install();
		Game.SetStatic(typeof(MiddleButtons), "videoButtonCount", 1);
		Game.Round();
		Game.UntilReplay();
		Game.Tap("middle/btnVideo");
		Assert.False(Program.Tap("final/btnReplay"));
		Engine.Frames(65);
		Assert.True(Program.Tap("final/btnReplay"));
	}
}
