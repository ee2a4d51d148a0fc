/*
 * Fades in the title letters and animates them. Each letter fades from alpha 0 over 0.5 s after
 * 0.2 s, ignoring time scale, and then plays. Whenever the last letter's animation completes, a
 * random letter plays its default clip name plus "full". hide fades every letter out.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class TitleBehaviour : MonoBehaviour {

	public tk2dUISpriteAnimator[] letters;
	
	void Start () {
		showTitle();
	}

	public void showTitle(){
		
		// Only the last letter's completion triggers the random pick. Random.Range with ints
		// excludes its upper bound, so any index from 0 to Length - 1, including the last letter,
		// can be picked.
		letters[letters.Length - 1].AnimationCompleted += randomRotation;
		for (int i = 0; i < letters.Length; i++) {
			// Declared inside the loop so each completion lambda captures its own letter.
			tk2dUISpriteAnimator s = letters[i];
			tk2dBaseSprite spr = s.Sprite;
			spr.color = new Color(1, 1, 1, 0);
			LeanTween.alpha(spr.gameObject, 1f, 0.5f).setDelay(0.2f)
				.setIgnoreTimeScale(true).setSprite(spr.GetComponent<tk2dSprite>()).setOnComplete(()=>{s.Play();});
		}
	}
	
	private void randomRotation(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2){
		tk2dUISpriteAnimator r = letters[Random.Range(0, letters.Length)];
		r.Play(r.DefaultClip.name + "full");
	}
	
	void Update () {
	
	}

	public void hide() {
		for (int i = 0; i < letters.Length; i++) {
			GameObject l = letters[i].gameObject;
			LeanTween.alpha(l, 0f, 0.5f)
				.setIgnoreTimeScale(true).setSprite(l.GetComponent<tk2dSprite>());
		}
	}
}
