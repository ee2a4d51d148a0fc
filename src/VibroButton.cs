/*
 * Toggles vibration between "ON" and "OFF" and saves 1 or 0 to prefs. Switching it on vibrates
 * once.
 */
using UnityEngine;

public class VibroButton : MonoBehaviour {

	private string state;
	
	void Start () {
		setState(PrefsManager.getVibro() == 1 ? "ON" : "OFF");
	}
	
	public void setState(string _state)
	{
		state = _state;
		
		if(state == "ON")
		{
			SpriteUtil.updateImage(transform, "VIBRO0001");
		}
		else if(state == "OFF")
		{
			SpriteUtil.updateImage(transform, "VIBRO0002");
		}
		PrefsManager.saveVibro(state == "ON" ? 1 : 0);
	}
	
	private void changeState() {
		setState(state == "OFF" ? "ON" : "OFF");
		if(state == "ON") {
			Handheld.Vibrate();
		}
	}
}
