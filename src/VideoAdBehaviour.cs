using UnityEngine;
using UnityEngine.Analytics;
using TMPro;

/// <summary>
/// Offers crystals for watching a rewarded video and shows the coin animation on success.
/// </summary>
public class VideoAdBehaviour : MonoBehaviour {

	public GameObject content;
    public CoinAnimation animation;
    public TextMeshPro lblReward;
    public tk2dButton btnYes, btnNo;
    

    // Use this for initialization
	void Start () 
	{
        lblReward.text = GameModel.GetInstance().heyzapManager.REWARD_CRYSTALS+"";
	}


    void OnEnable()
    {        
        lblReward.text = GameModel.GetInstance().heyzapManager.REWARD_CRYSTALS + "";
    }

	// Update is called once per frame
	void Update () 
	{
	
	}

    public void show()
    {
        SpriteUtil.enableUI(false);
        this.gameObject.SetActive(true);
        content.gameObject.SetActive(true);
        btnNo.enabled = true;
        btnYes.enabled = true;        
    }

    public void close()
    {
        SpriteUtil.enableUI(true);
        // Unsubscribes so a later reward does not call close twice.
        animation.AnimationComplete -= close;
        this.gameObject.SetActive(false);
        if (GameModel.GetInstance().newCharAvailable())
        {
            LeanTween.dispatchEvent(GameEvents.SHOW_NEW_BALL);
        }
    }

    /// <summary>
    /// Listeners are added on each click and removed only by a reward, or by an incomplete result
    /// with status COINS.
    /// </summary>
    public void showAd()
    {
        LeanTween.addListener(GameEvents.VIDEO_REWARD, showMoney);
        LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
        Analytics.CustomEvent("video_rewards", new System.Collections.Generic.Dictionary<string, object>
        {
                    {"not_enough_coins", "click" }
        });
        GameModel.GetInstance().heyzapManager.showReward();
        SpriteUtil.disableUIForSec();
        content.SetActive(false);
    }

    void skipMoney(LTEvent _event)
    {
        // Only the coins video's status releases the listeners and the UI; any other incomplete
        // status leaves them waiting.
        if ((INCOMPLETE_STATUS)_event.data == INCOMPLETE_STATUS.COINS)
        {
            LeanTween.removeListener(GameEvents.VIDEO_REWARD, showMoney);
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
            SpriteUtil.enableUI(true);
        }
    }

    void showMoney(LTEvent _event)
    {
        LeanTween.removeListener(GameEvents.VIDEO_REWARD, showMoney);
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
        animation.AnimationComplete += close;
        animation.show(GameModel.GetInstance().heyzapManager.REWARD_CRYSTALS);
    }
}
