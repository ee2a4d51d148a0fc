/*
 * Toggles sound between "ON" and "OFF". Start reads the starting state from prefs; setState swaps
 * the sprite frame and passes 1 or 0 to SoundManager.
 */
using FTRuntime;
using UnityEngine;

public class SoundButton : MonoBehaviour {
	
	public bool isSound;
	public bool isMusic;
	
	private string state;

	void Start () {
		setState(PrefsManager.getSound() == 1 ? "ON" : "OFF");
	}
	
	public void setState(string _state)
	{
		state = _state;
		
		if(state == "ON")
		{
			SpriteUtil.updateImage(transform, "sounds0001");
		}
		else if(state == "OFF")
		{
			SpriteUtil.updateImage(transform, "sounds0002");
		}

		// Any other string leaves the image as it is but still passes 0.
		SoundManager.setMuteSound(state == "ON" ? 1 : 0);
	}
	
	private void changeSound() {
		setState(state == "OFF" ? "ON" : "OFF");
	}
}
