/*
 * Runs the bonus minigame's countdown and end. show waits 3 seconds, then showTimer counts "3",
 * "2", "1", "GO" by recursing from each tween's completion. showTopTimer then slides the timer in,
 * unpauses the game and starts the per-frame countdown in Update. When seconds reach zero, Update
 * slows Time.timeScale to a stop, pauses the game, reports and pops up the coins from the round.
 * showFinalScreen then spins in the start button and clears the minigame flag.
 */
using UnityEngine;
using UnityEngine.Analytics;
using TMPro;

public class MinigameTimer : MonoBehaviour {

    public GameObject lblTimer, lblCoins, btnStart, lblTitle;
    public TextMeshPro txtTimerField;
    /// <summary>
    /// The initial 2 is replaced by 20 in Start before any countdown begins.
    /// </summary>
    private int seconds = 2;
    private bool startTimer = false;
    private int timer = 0;

	void Start () {
        seconds = 20;
	}

    void Update()
    {
        if (startTimer)
        {
            if (seconds > 0)
            {
                // A second is counted as 60 Update calls, so it matches real time only at 60
                // frames per second.
                if (++timer == 60)
                {
                    seconds--;
                    txtTimerField.text = seconds + string.Empty;
                    timer = 0;
                    // The check runs after the decrement, so the tick sound plays as the display
                    // reaches 4, 3, 2, 1 and 0.
                    if (seconds < 5)
                    {
                        SoundManager.PlaySound(SoundManager.GameAudio.bonus_game_schet);
                    }
                }
            }
            else
            {
                
                txtTimerField.text = string.Empty;
                // From 1, subtracting 0.0051 per frame reaches the clamp at 0 on the 197th frame.
                // The clamp makes the value exactly 0, so the equality test below can succeed.
                Time.timeScale = Mathf.Clamp(Time.timeScale - 0.0051f, 0f, 1f);
                if (Time.timeScale == 0)
                {                    
                    GameModel.GetInstance().Pause = true;
                    SoundManager.StopBgSound();
                    // Clearing startTimer makes this end-of-game block run only once.
                    startTimer = false;
                    lblCoins.SetActive(true);
                    int coins = GameModel.GetInstance().coinsInRound;
                    GameService.reportBonusCoinsAchieve(coins);
                    Analytics.CustomEvent("minigame_gameover", new System.Collections.Generic.Dictionary<string, object> { { "coins_in_bonusgame", coins } });
                    if(coins > 0) SoundManager.PlaySound(SoundManager.GameAudio.coin_add);
                    SpriteUtil.updateText(lblCoins.transform, "+" + coins);
                    SpriteUtil.setScaleXY(lblCoins.transform, 0, 0);
                    LeanTween.scale(lblCoins, Vector2.one, 0.5f).setEase(LeanTweenType.easeOutBack);
                    LeanTween.scale(lblCoins, Vector2.zero, 0.5f).setEase(LeanTweenType.easeInBack).setDelay(1f).setOnComplete(showFinalScreen);
                    
                }
            }
        }

    }

    private void showFinalScreen()
    {
        GUIManager.Instance.showBG(null);
        btnStart.SetActive(true);
        SpriteUtil.setScaleXY(btnStart.transform, 0, 0);

        float delay = 0;

        LeanTween.scale(btnStart, Vector2.one, 0.25f).setDelay(delay);
        LeanTween.rotateZ(btnStart, 0, 0.5f).setFrom(-180).setEase(LeanTweenType.easeOutBack).setDelay(delay).setOnStart(() =>
        {
            SoundManager.PlaySound(SoundManager.GameAudio.replay_priletaet);
        });
        GameModel.GetInstance().isMinigame = false;
    }

    public void show()
    {
        gameObject.SetActive(true);
        txtTimerField.text = string.Empty;        
        lblTimer.gameObject.SetActive(false);
        LeanTween.delayedCall(3, () =>
        {
            lblTimer.gameObject.SetActive(true);
            lblTitle.gameObject.SetActive(false);
            showTimer(3);
        });
    }

    private void showTopTimer()
    {
        lblTimer.SetActive(false);
        SpriteUtil.setY(transform, 5);
        LeanTween.moveLocalY(gameObject, 2.5f, 0.5f).setEase(LeanTweenType.easeOutBack);
        // The field first shows the full seconds value (20) before the first tick.
        txtTimerField.text = seconds+string.Empty;
        startTimer = true;
        GameModel.GetInstance().Pause = false;
    }

    private void showTimer(int _time)
    {
        string text = _time+ string.Empty;
        if (_time == 0)
        {
            SoundManager.PlaySound(SoundManager.GameAudio.bonus_game_go);
            text = "GO";
        }
        else
        {
            SoundManager.PlaySound(SoundManager.GameAudio.bonus_game_schet);
        }
        SpriteUtil.updateText(lblTimer.transform, text);
       SpriteUtil.setScaleXY(lblTimer.transform, 3, 3);
        float dt = 0.5f;
        // Each step shrinks the label from scale 3 to 1 in 0.5 s, so the four steps take 2 seconds
        // before showTopTimer.
        LeanTween.scale(lblTimer, new Vector2(1, 1), dt).setOnComplete(() => 
        {
            if (_time > 0)
            {
                showTimer(--_time);
            } else
            {
                showTopTimer();
            }

        });
    }
}
