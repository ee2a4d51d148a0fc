/*
 * Advances the particle system by unscaled time whenever Time.timeScale is below 0.01, so it keeps
 * moving while time is stopped.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour {

	private ParticleSystem ps;

	void Awake(){
		ps = GetComponent<ParticleSystem>();
	}
	
	void Update () {
		if(Time.timeScale < 0.01f) {
			ps.Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
