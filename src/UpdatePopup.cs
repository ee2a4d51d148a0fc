using UnityEngine;

public class UpdatePopup : MonoBehaviour {

    public GameObject content;
    
    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Blocks the rest of the UI and records that the popup was seen, so it is not offered again.
    /// </summary>
    public void show()
    {
        SpriteUtil.enableUI(false);
        this.gameObject.SetActive(true);
        PrefsManager.saveShowUpdate();
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
        SpriteUtil.enableUI(true);
    }

}
