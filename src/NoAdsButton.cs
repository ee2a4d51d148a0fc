using UnityEngine;

public class NoAdsButton : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        this.gameObject.SetActive(!PrefsManager.isNoAds());
	}

    /// <summary>
    /// Checked again on each enable, so buying no-ads hides the button the next time it is shown.
    /// </summary>
    void OnEnable()
    {
        this.gameObject.SetActive(!PrefsManager.isNoAds());
    }

	// Update is called once per frame
	void Update () 
	{
	
	}

}
