/*
 * Shows the current word for each COLLECT_LETTER event. The label jumps to x -1.1, slides to 1.9,
 * then after 1 s slides out to 4.9. The listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;
using TMPro;

public class WordsBehaviour : MonoBehaviour {
	
	public TextMeshPro label;
	private WordsManager  wm;
	
	void Start () {
		// wm is set before the listener is added, so OnCollectLetter always has it.
		wm = GameModel.GetInstance().wordsManager;
		LeanTween.addListener (GameEvents.COLLECT_LETTER, OnCollectLetter);
	
	}
	
	void OnDestroy(){
		LeanTween.removeListener(GameEvents.COLLECT_LETTER, OnCollectLetter);
	}

	private void hideLabel () {

		LeanTween.moveLocalX(label.gameObject, 4.9f, 0.5f).setEase(LeanTweenType.easeInBack).setDelay(1);
	}
	
	void OnCollectLetter(LTEvent _e) {

		SpriteUtil.setX(label.transform, -1.1f);
		label.gameObject.SetActive(true);
		label.text 	 = wm.GetWord ();

		LeanTween.moveLocalX(label.gameObject, 1.9f, 0.5f).setEase(LeanTweenType.easeOutBack).setOnComplete(hideLabel);
	}
	
	void Update () {
		
	}

}
