/*
 * Effects toggle: setState stores "ON" or "OFF", swaps the sprite and saves 1 or 0; changeState
 * flips it, updates Options.SHOW_EFFECTS and logs the new state to analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class EffectsButton : MonoBehaviour {

	string state;

	void Start() {
		// Start restores the saved state but does not touch Options.SHOW_EFFECTS.
		setState (PrefsManager.getEffects() == 1 ? "ON" : "OFF");
    }

    public void setState(string _state)
    {
		state = _state;
		if (state == "ON") {
			SpriteUtil.updateImage(transform, "EFFECTS0001");
		} else if (state == "OFF"){
			SpriteUtil.updateImage(transform, "EFFECTS0002");
		} 

		PrefsManager.saveEffects(state == "ON" ? 1 : 0);
	}

	void changeState() {
		// Any state other than "OFF" flips to "OFF".
		setState (state == "OFF" ? "ON" : "OFF");
		Options.SHOW_EFFECTS = state == "ON";
     
     
		string eventName = "final_menu";
		var attributes = new Dictionary<string, object>();
		attributes.Add("click_effects", state);
		Analytics.CustomEvent(eventName, attributes);
	}
    
    
}
