/*
 * Opens an external store page and a social page when the matching messages arrive.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}

	void openTrio()
	{
		Application.OpenURL("market://details?id=com.example.trio");
	}

	void buyNoads(){
	}

	void openTwitter(){
		Application.OpenURL("http://twitter.com/sampledevstudio");
	}
}
