/*
 * Shows a prize panel at most once per instance. show returns false if the ad manager has no
 * reward or the panel was already shown. Otherwise it slides the panel up from y -5, logs an
 * event, picks a random clip and sets the matching title, for example asset index 2 gives key
 * "prize3".
 */
using UnityEngine;
using UnityEngine.Analytics;

public class NewPrizeBehaviour : MonoBehaviour {

    public FTRuntime.SwfClipController clip;
    public FTRuntime.SwfClipAsset[] assets;
    public LocalizedLabel lblTitle;
	private bool isFirst = true;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void closeNewPrize()
    {
        gameObject.SetActive(false);
    }

	public bool show()
	{
        if (!GameModel.GetInstance().heyzapManager.hasReward()) return false;
		if (isFirst)
		{
			SpriteUtil.setY(transform, -5);
			gameObject.SetActive(true);
			Analytics.CustomEvent("video_rewards", new System.Collections.Generic.Dictionary<string, object>
			{
				{"new_prize", "show" }
			});
			LeanTween.moveLocalY(gameObject, 0, 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack);
            isFirst = false;
            int rnd = Random.Range(0, assets.Length);
            clip.clip.clip = assets[rnd];
            lblTitle.setKey("prize" + (rnd+1));
			return true;
		}
		return false;
	}
}
