/*
 * Continue offer after a loss. show either displays an offer to continue through a rewarded video
 * or ends the game, and while the offer is active Update ends the game after 3 seconds.
 * continueGame hides the offer, registers two listeners and starts the video; a completed video
 * resumes play, while an incomplete one with CONTINUE status ends the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class ContinueBehaviour : MonoBehaviour
{
    private float timer = 0;
    private bool isClickContinue = false;
    
    public GameObject btnContinue;
    public GameObject label;
    
    private bool isPaused = false;
    private bool isFirst = true;
    private bool stopTimer = false;
    

    void Start()
    {
    
    }

    /// <summary>
    /// After 3 seconds the offer lapses, once.
    /// </summary>
    void Update()
    {
        timer += Time.deltaTime;
        // The timer counts only while the object is active and is never reset; stopTimer makes the
        // timeout fire just once.
        if (timer >= 3 && !stopTimer)
        {
            stopTimer = true;
            skipContinue();
        }
    }

    public void skipContinue()
    {
        GUIManager.Instance.loseGame();
    }
    
     void handleContinueReward(LTEvent _e)
    {
        // Both listeners are removed first so a later video event cannot resume the game a second
        // time.
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_CONTINUE, handleContinueReward);
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, handleSkipReward);
        
        WorldBehaviour.Instance.avatar.GetComponent<Avatar>().saveSkin = true;
        GUIManager.Instance.finishStartMenuAnimation();
        WorldBehaviour.Instance.player.resetParam();
        
    }
    
    void handleSkipReward(LTEvent _e)
    {
        if ((INCOMPLETE_STATUS)_e.data == INCOMPLETE_STATUS.CONTINUE)
        {
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, handleSkipReward);
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_CONTINUE, handleContinueReward);
            skipContinue();
        }
    }

    public void continueGame()
    {
        isClickContinue = true;
        gameObject.SetActive(false);
        
        string eventName = "video_rewards";
        var attributes = new Dictionary<string, object>();
        attributes.Add("continue_game", "click");
        Analytics.CustomEvent(eventName, attributes);
        
        LeanTween.addListener(GameEvents.VIDEO_REWARD_CONTINUE, handleContinueReward);
        LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, handleSkipReward);
        GameModel.GetInstance().heyzapManager.showContinueReward();
    }
    
    public void show()
    {
        // Once the player has chosen to continue, later losses go straight to loseGame.
        if (isClickContinue)
        {
            skipContinue();
            return;
        }
        
        bool hasAds =  GameModel.GetInstance().heyzapManager.hasReward();
        int currentScore = GameModel.GetInstance().Score;
        int bestScore = GameModel.GetInstance().bestScore;
        bool firstChance = false;
        // With a best of 100, a score of 85 always qualifies, 70 qualifies 60% of the time and 40
        // qualifies 25%; with a best of 0, any non-negative score qualifies.
        if (currentScore >= bestScore * 0.8f)
        {
            firstChance = true;
        }
        else if (currentScore >= bestScore * 0.6f)
        {
            firstChance = Random.Range(0,100) < 60;
        }
        else
        {
            firstChance = Random.Range(0,100) < 25;
        }
        
        int countTry = PrefsManager.getPlayingGame();
        // The offer needs all four: first offer on this component, chance won, an ad available,
        // and getPlayingGame above 1.
        if (!isFirst || !firstChance || !hasAds || countTry <= 1)
        {
            skipContinue();
        }
        else
        {
            gameObject.SetActive(true);
            btnContinue.SetActive(true);
            
            string eventName = "video_rewards";
            var attributes = new Dictionary<string, object>();
            attributes.Add("continue_game", "show");
            Analytics.CustomEvent(eventName, attributes);
            
            isFirst = false;
            
            GUIManager.Instance.showBG(null);
        }
    }
}
