/*
 * Runs the daily-bonus popup. show activates the popup, passes today's index to every tile through
 * initBonus, and schedules the particles, the arrows and the collect button to appear after
 * DailyBonusManager.DELAY. collectBonus either opens the new-ball popup on bonus index 5, or plays
 * the coin animation, whose completion runs close and dispatches COLLECT_DAILY_BONUS.
 */
using UnityEngine;

public class DailyBonusBehaviour : MonoBehaviour {
	
	public NewBallPopup newballPopup;
	public CoinAnimation coinAnim;
	public GameObject bonuses;
	public GameObject btnCollect;
	public GameObject sunAnim;
	public GameObject particles;
	public GameObject arrows;
	
	private int currentBonus;
	
	// Use this for initialization
	void Awake () {
		arrows.SetActive(false);
	}
	
	void Update () {
		
	}

	public void show(int i) {
		// Records the button's laid-out Y first and drops it to -3.5, then tweens it back to that
		// Y at DELAY + 1, as the arrows appear.
		float py = btnCollect.transform.localPosition.y;
		SpriteUtil.setY(btnCollect.transform, -3.5f);
		
		gameObject.SetActive(true);
		// This comes after SetActive(true) because Unity does not send messages to inactive
		// objects.
		BroadcastMessage("initBonus", i);
		currentBonus = i;
		LeanTween.delayedCall(DailyBonusManager.DELAY, ()=>{ particles.SetActive(true);});
		LeanTween.delayedCall(DailyBonusManager.DELAY + 1, ()=>{ arrows.SetActive(true);});
		LeanTween.moveLocalY(btnCollect, py, 0.5f).setEase(LeanTweenType.easeOutBack)
			.setDelay(DailyBonusManager.DELAY + 1);
		
		SoundManager.PlaySound(SoundManager.GameAudio.daily_bonus);
	}
	
	private void close() {
		gameObject.SetActive(false);
		newballPopup.gameObject.SetActive(false);
		LeanTween.dispatchEvent(GameEvents.COLLECT_DAILY_BONUS);
	}
	
	/// <summary>
	/// Both branches hide the strip, sun and button. Only the coin branch hooks close.
	/// </summary>
	private void collectBonus() {
		if(GameModel.GetInstance().dailyBonus.ballAvailable() && currentBonus == 5) {
			newballPopup.ShowDaily();
		}
		else {
			coinAnim.gameObject.SetActive(true);
			coinAnim.AnimationComplete += close;
			coinAnim.show(DailyBonusManager.REWARD[currentBonus]);
		}
		
		bonuses.SetActive(false);
		sunAnim.SetActive(false);
		btnCollect.SetActive(false);
	}
}
