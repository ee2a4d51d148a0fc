/*
 * Hides itself when clicked and opens the video-ad popup.
 */
using UnityEngine;

public class NextBallButton : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void click() {
		gameObject.SetActive(false);
		GUIManager.Instance.showVideoAdPopup();
	}
}
