using UnityEngine;

public class CameraControl : MonoBehaviour
{
    void Awake()
    {
        ScreenManager.MainCamera = GetComponent<Camera>();
        
        // Screens narrower than 1:2 width to height count as tall and get a larger orthographic
        // size.
        float devAspect = 1.0f * Screen.width / Screen.height;

        if (devAspect < 0.5f)
        {
            //fix iphoneX, iphone 12 pro, future similar smartphones increase camera scale
            GetComponent<Camera>().orthographicSize = 4.0f;
            ScreenManager.IsIphoneX = true;
        }
    }
    
	void Update () {
		
	}
}
