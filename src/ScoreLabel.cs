/*
 * Shows the score and follows GameModel.ScoreBinding: each change rewrites the text and pops the
 * scale from 1.3 back to 1 over 0.15 s. show drops the label in from above the top edge, but only
 * once the tutorial has been seen; showFinal hides it.
 */
using UnityEngine;
using TMPro;

public class ScoreLabel : MonoBehaviour {
	
	public TextMeshPro text;
	private GameModel gameModel;

	void Awake () {
		gameModel = GameModel.GetInstance();
		
		gameModel.ScoreBinding += changeScore;
	}

	void changeScore(int v) {
		text.text = v + string.Empty;
		transform.localScale = new Vector3(1.3f, 1.3f, 1);
		LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.15f);
	}

	void Update () {
	
	}

	void OnDestroy(){
		// Undoes the subscription made in Awake.
		GameModel.GetInstance().ScoreBinding -= changeScore;
	}

	void showFinal(){
		gameObject.SetActive(false);
	}

	public void show(){
		if(PrefsManager.tutorialShowed())
		{
			Vector3 screenTopLeft = ScreenManager.getScreenTopLeft();
			gameObject.SetActive(true);
			SpriteUtil.setY(transform, screenTopLeft.y + 2);
			// On iPhone X the label settles 0.75 below the top instead of 0.5.
			float py = ScreenManager.IsIphoneX ? 0.75f : 0.5f;
			LeanTween.moveLocalY(gameObject, screenTopLeft.y - py, 0.5f).setEase(LeanTweenType.easeOutBack);
		}
	}
}
