/*
 * End-of-round score panel. Start fills in best score and coins, then showScore arms a count-up
 * that Update advances each frame from 0 to the round's score in about 30 steps. When the count
 * reaches the target and the round set a new best, the crown animates and the score is reported.
 * onCompleteMinigameShow slides the best and coins labels outward and can shrink the score label
 * away.
 */
using System.Timers;
using TMPro;
using UnityEngine;

public class BestScoreBehaviour : MonoBehaviour
{
    public const float SCORE_STEP = 30.0f;
    private GameModel game;
    public GameObject crown;
    public GameObject lblCoins;
    public GameObject lblBest;
    
    public TextMeshPro lblCoinsText;
    public TextMeshPro lblBestText;
    public TextMeshPro lblScore;

    public MinigameProgress progress;
    
    private tk2dSprite circle;
    private bool startCounting = false;
    private int currentScore;
    private int scoreStep;
    private float circleStep;
    private int maxScore;
    
    private float circlePercent;
    
    void Awake()
    {
        game = GameModel.GetInstance();
        circle = GetComponent<tk2dSprite>();
    }

	void Start () {
	    crown.SetActive(false);
	    lblScore.text = string.Empty;

	  
	    lblBestText.text = game.bestScore + string.Empty;
	    lblCoinsText.text = game.Coins + string.Empty;
	  
	    showScore();
    }

    void onCompleteMinigameShow(bool showScoreLabel)
    {
	    if (!showScoreLabel)
	    {
	    	LeanTween.scale(lblScore.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack);
	    }
	    
	    // setIgnoreTimeScale lets these slides run while the game's time scale is paused.
	    LeanTween.moveLocalX(lblBest, -0.9f, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack);
	    LeanTween.moveLocalX(lblCoins, 0.9f, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack);
    }
    
    void showScore()
    {
        lblScore.text = currentScore + string.Empty;
        if (game.Score >= 0)
        {
            startCounting = true;
            maxScore = game.Score;
            // The step rounds up so the count always finishes: a score of 100 gives ceil(3.33) = 4
            // per frame and reaches 100 after 25 frames. A score of 0 gives step 0, and the first
            // Update still clamps at 0 and stops.
            scoreStep = Mathf.CeilToInt(maxScore / SCORE_STEP);
            progress.show();
        }
    }

    void Update()
    {
        if (startCounting)
        {
            currentScore += scoreStep;
            if (currentScore >= maxScore)
            {
                // Clamps the last step so it never overshoots the target.
                currentScore = maxScore;
                startCounting = false;
                if (game.newBest)
                {
                    GameService.reportScoreAchieve();
                    crown.SetActive(true);
                    crown.GetComponent<tk2dSpriteAnimator>().Play();
                    GUIManager.Instance.reportScore();
                }
            }
            lblScore.text = currentScore + string.Empty;
        }
    }
}
