using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The screen flow. Each scene load is one round: the launch shows the start menu (the daily bonus
/// first when due), a reload after a round starts the next round at once, and a bonus round starts
/// with its timer.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public static GUIManager Instance { get; private set; }

	public TutorialBehaviour tutorial;
	public GameObject lblScore;
	public tk2dSprite bg;
	public FinalView final_popup;
	public DailyBonusBehaviour dailybonus_popup;
	public TMP_FontAsset font_abc, font_ierogliph;

	public StartView startView;
	public StartAnimation startAnimation;
	public ContinueBehaviour continuePopup;
	public VideoAdBehaviour videoAdPopup;
	public ShopView shop;
	public MinigameTimer minigameTimer;
	public ShareButton shareButton;
	public Avatar avatar;

	bool launch;
	bool menuWaitsForBonus;
	bool roundOver;

	/// <summary>A new round: score, coins of the round and gate numbers start again.</summary>
	void Awake()
	{
		Instance = this;
		Time.timeScale = 1;
		GameModel game = GameModel.GetInstance();
		game.resetScore();
		game.coinsInRound = 0;
		BallCollider.OBSTACLE_NUMBER = 0;
		PrefsManager.countPlayingGame();
		launch = game.firstRun && !game.isMinigame;
		startView.gameObject.SetActive(launch);
		LeanTween.addListener(GameEvents.COLLECT_DAILY_BONUS, onDailyBonusCollected);
	}

	void OnDestroy()
	{
		LeanTween.removeListener(GameEvents.COLLECT_DAILY_BONUS, onDailyBonusCollected);
	}

	void Start()
	{
		GameModel game = GameModel.GetInstance();
		if (!launch)
		{
			finishStartMenuAnimation();
			if (game.isMinigame)
			{
				minigameTimer.show();
			}
		}
		else if (game.dailyBonus.bonusAvailable())
		{
			menuWaitsForBonus = true;
			dailybonus_popup.show(game.dailyBonus.currentDay());
		}
		else
		{
			startAnimation.showAnimation();
		}
	}

	void onDailyBonusCollected(LTEvent e)
	{
		if (menuWaitsForBonus)
		{
			menuWaitsForBonus = false;
			startAnimation.showAnimation();
		}
	}

	/// <summary>Starts the round, or resumes it after a continue.</summary>
	public void finishStartMenuAnimation()
	{
		startView.gameObject.SetActive(false);
		shop.gameObject.SetActive(false);
		Color c = bg.color;
		c.a = 0;
		bg.color = c;
		roundOver = false;
		avatar.startGame();
		bool tutorialDone = PrefsManager.tutorialShowed();
		tutorial.show(!tutorialDone);
		if (tutorialDone)
		{
			lblScore.GetComponent<ScoreLabel>().show();
		}
	}

	public void showContinue()
	{
		continuePopup.show();
	}

	/// <summary>Called every frame while the continue offer has lapsed; the round ends once.</summary>
	public void loseGame()
	{
		continuePopup.gameObject.SetActive(false);
		if (roundOver)
		{
			return;
		}
		roundOver = true;
		GameModel.GetInstance().finishRound();
		if (lblScore.activeSelf)
		{
			lblScore.SendMessage("showFinal");
		}
		final_popup.gameObject.SetActive(true);
		shareButton.readyShowPreview();
		shareButton.showPreview();
		TelbetorPromo.RequestTelbetorPromo();
	}

	public void showBG(object x)
	{
		bg.gameObject.SetActive(true);
		LeanTween.alpha(bg.gameObject, 1, 0.3f).setSprite(bg);
	}

	public void activeBG()
	{
		bg.gameObject.SetActive(true);
		Color c = bg.color;
		c.a = 1;
		bg.color = c;
	}

	/// <summary>The shop takes the whole screen; the start menu goes.</summary>
	public void openShop()
	{
		startView.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
	}

	public void restartScene()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void showVideoAdPopup()
	{
		videoAdPopup.show();
	}

	public void shareScreen()
	{
		NativeShare.Share(GetComponent<ScreenCapture>().Texture, GameModel.GetInstance().locale.textByKey("share_text") + " " + GameModel.GetInstance().bestScore);
	}

	public void reportScore()
	{
		GameService.reportScore(GameModel.GetInstance().bestScore);
	}
}
