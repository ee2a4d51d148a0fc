using FTRuntime;
using UnityEngine;

public class DailyAnimationBehaviour : MonoBehaviour
{
    private SwfClipController control;
    // Use this for initialization
	void Start ()
	{
		control = GetComponent<SwfClipController>();
		control.OnStopPlayingEvent += onStop;
	}

    /// <summary>
    /// When the clip ends, playback resumes from frame 160, looping only the tail.
    /// </summary>
    private void onStop(SwfClipController _s)
    {
        control.GotoAndPlay(160);
    }
    
	// Update is called once per frame
	void Update () {
		
	}
}
