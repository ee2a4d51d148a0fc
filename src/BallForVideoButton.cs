/*
 * Shop button that spends rewarded video views to unlock a ball skin. Awake loads how many videos
 * each skin still needs from PlayerPrefs, init binds the button to one skin and shows its count,
 * and clickAd either starts a video with two LeanTween listeners or slides in a no-ads message.
 * Each completed video lowers and saves the count, and at zero the button hides itself and asks
 * its parents to show the unlocked ball.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;

public class BallForVideoButton : MonoBehaviour
{
    public GameObject noAdsMessage;
    public TextMeshPro count;
    WorldBehaviour.BallStruct skin;

    /// <summary>
    /// Keys are skin ids and values are videos still needed; the defaults 1, 5 and 10 apply until a
    /// "card&lt;id&gt;" pref has been saved.
    /// </summary>
    Dictionary<int, int> skinsReward;
    
    void Awake()
    {
        skinsReward = new Dictionary<int, int>();
        skinsReward.Add(5, PlayerPrefs.GetInt("card5",1));
        skinsReward.Add(11, PlayerPrefs.GetInt("card11",5));
        skinsReward.Add(18, PlayerPrefs.GetInt("card18",10));
    }

	void Update ()
	{
		
	}

    public void init(WorldBehaviour.BallStruct b)
    {
        skin = b;
        // Only skins 5, 11 and 18 have entries, so any other skin id throws KeyNotFoundException
        // here.
        count.text = skinsReward[b.skin] + string.Empty;
    }

    void clickAd()
    {
        if(GameModel.GetInstance().heyzapManager.hasReward())
        {
            // UI stays disabled until a handler re-enables it, and both listeners are added
            // together so one handler can remove both.
            SpriteUtil.disableUIForSec();
            LeanTween.addListener(GameEvents.VIDEO_REWARD_SHOP, successAd);
            LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipAd);

            string eventName = "video_rewards";
            var attributes = new Dictionary<string, object>();
            attributes.Add("not_enough_coins", "click");
            Analytics.CustomEvent(eventName, attributes);
            
            GameModel.GetInstance().heyzapManager.showShopReward();
        }
        else
        {
            noAdsMessage.SetActive(true);
            // The message slides to local y 0 in 0.25s, waits 2s, slides back to y -2 in 0.25s,
            // then hides.
            LeanTween.moveLocalY(noAdsMessage, 0, 0.25f).setOnComplete(() => {
                LeanTween.moveLocalY(noAdsMessage, -2, 0.25f).setDelay(2).setOnComplete(() =>
                {
                    noAdsMessage.SetActive(false);
                });
            });
        }
    }

    void skipAd(LTEvent _event)
    {
        // Only the DOUBLE_SCORE incomplete status is handled; any other status leaves both
        // listeners registered.
        if ((INCOMPLETE_STATUS)_event.data == INCOMPLETE_STATUS.DOUBLE_SCORE)
        {
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_SHOP, successAd);
            LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipAd);
            
            SpriteUtil.enableUI(true);
        }
    }
    
    void successAd(LTEvent _event)
    {
        
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_SHOP, successAd);
        LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipAd);
        
        // Example: with 5 left for skin 11, one video leaves 4, stored as "card11" = 4.
        skinsReward[skin.skin]--;
        count.text = skinsReward[skin.skin] + string.Empty;
        PlayerPrefs.SetInt("card" + skin.skin, skinsReward[skin.skin]);
        PlayerPrefs.Save();
        SpriteUtil.enableUI(true);
        if (skinsReward[skin.skin] == 0)
        {
            gameObject.SetActive(false);
            SendMessageUpwards("showTelbetorBall");
        }
    }
}
