/*
 * Controls the end-of-round screen and the order in which its buttons appear. Child components
 * report back by message name. onCompleteMinigameShow broadcasts showMiddleButton to
 * MiddleButtons, whose finishShowButtons sends onCompleteShowMiddle back up to bring in the bottom
 * row and the start button. The prize flow subscribes to the video reward events before asking for
 * an ad, and openPrize or closePrize removes both listeners. restart reloads the active scene.
 */
using FTRuntime;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinalView : MonoBehaviour {

	public NewPrizeBehaviour newPrize;
	public GameObject prize_popup;
	public GameObject new_ball_popup;
	public Transform btnStart;
	public Image imageGIF;
	public GameObject shareLocker;
	public GameObject[] buttons;
	private int newBall;
	
	private GameModel gameModel;
	
	void Awake () {
		
		gameModel = GameModel.GetInstance();
		
		LeanTween.addListener (GameEvents.SHOW_NEW_BALL, onShowNewBall);
		
	}

	void OnDestroy(){
		// Pairs with the registration in Awake, so the listener lasts only as long as this object.
		LeanTween.removeListener (GameEvents.SHOW_NEW_BALL, onShowNewBall);
	}
	
	private void onShowNewBall(LTEvent _e) {
		BroadcastMessage("showNewBallButton");
		hideBottomButtons();
	}
	
	void Start () {
		GUIManager.Instance.showBG(null);
		hideBottomButtons();
	}
	
	#region Button
	/// <summary>
	/// Parks every bottom button at y -5 and inactive, and the start button at zero scale and
	/// inactive, so onCompleteShowMiddle can animate them in from there.
	/// </summary>
	private void hideBottomButtons() {
		foreach(GameObject obj in buttons){
			SpriteUtil.setY(obj.transform, -5);
			obj.SetActive(false);
		}

		SpriteUtil.setScaleXY(btnStart, 0, 0);
		btnStart.gameObject.SetActive(false);
		
	}
	

	void showNewBall() {
		// Moves this view to x 100 while the popup is up; closeNewBallPopup puts it back to 0.
		SpriteUtil.setX(transform, 100);
		new_ball_popup.GetComponent<NewBallPopup>().ShowRandom();
	}

	void closeNewBallPopup(){
		SpriteUtil.setX(transform, 0);
		new_ball_popup.gameObject.SetActive(false);
		BroadcastMessage("hideMiddleButton");
		onCompleteShowMiddle();
	}
	
	void onCompleteMinigameShow() {
		BroadcastMessage("showMiddleButton");
	}
	
	/// <summary>
	/// Reached from MiddleButtons, from closeNewBallPopup, from the prize paths and from a delayed
	/// call. It parks everything first, so each call replays the entrance. The start button scales
	/// in and spins from -180 after 1 s, and its back-button handler is re-enabled only when the
	/// spin ends.
	/// </summary>
	void onCompleteShowMiddle() {

		hideBottomButtons();
		btnStart.gameObject.SetActive(true);
		LeanTween.scale(btnStart.gameObject, Vector2.one, 0.25f).setDelay(1f)
			.setOnStart(()=>{SoundManager.PlaySound(SoundManager.GameAudio.replay_priletaet);});
		LeanTween.rotateZ(btnStart.gameObject, 0, 0.5f).setDelay(1f)
			.setFrom(-180).setEase(LeanTweenType.easeOutBack).setOnComplete(()=>
		{
			btnStart.GetComponent<AndroidBackButton>().disabled = false;
		});

		foreach(GameObject obj in buttons)
		{
			// Every button gets the same target y and delay, so they arrive together;
			// animateButton then plays each one's clip.
			float toy = -1.79f;
			float delay = 0.5f;
			
			obj.SetActive(true);
			LeanTween.moveLocalY(obj, toy, 0.5f).setDelay(delay).setEase(LeanTweenType.easeOutBack)
				.setOnCompleteParam(obj).setOnComplete(animateButton);
		}
		
		SpriteUtil.enableUI(true);
	}

	void animateButton(object obj){
		GameObject o = (GameObject)obj;
		// Expects each button to have a child named "clip" with a SwfClipController.
		Transform t = o.transform.Find("clip");
		t.GetComponent<FTRuntime.SwfClipController>().Play(false);
	}
	
	#endregion
	
	#region Prize
	
	private void openPrize() {
		// Passes null, which makes PrizePopup.show receive true; the event path passes false.
		openPrize(null);
	}
	
	private void closePrize(LTEvent _event) {
		// Only the prize video's status cancels it and restores the buttons.
		if((INCOMPLETE_STATUS)_event.data == INCOMPLETE_STATUS.PRIZE) {
			LeanTween.removeListener(GameEvents.VIDEO_REWARD_PRIZE, openPrize);
			LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, closePrize);
			SpriteUtil.enableUI(true);
			onCompleteShowMiddle();
		}
	}
	
	private void openPrize(LTEvent _event) {
		SpriteUtil.enableUI(true);
		LeanTween.removeListener(GameEvents.VIDEO_REWARD_PRIZE, openPrize);
		LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, closePrize);
		BroadcastMessage("hidePrizeButton");
		prize_popup.GetComponent<PrizePopup>().show(_event == null);
	}
	
	/// <summary>
	/// Hides the buttons and locks the UI before the ad. Only openPrize or closePrize unlocks the
	/// UI again, so both listeners are added before showPrizeReward.
	/// </summary>
	public void getNewPrize() {
		hideBottomButtons();
		BroadcastMessage("closeNewPrize");
		SpriteUtil.enableUI(false);
		
		Analytics.CustomEvent("video_rewards", new System.Collections.Generic.Dictionary<string, object>
		                      {
			{ "new_prize", "click" }
		});
		
		LeanTween.addListener (GameEvents.VIDEO_REWARD_PRIZE, openPrize);
		LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, closePrize);
		
		gameModel.heyzapManager.showPrizeReward();
	}
	
	public void prizeClaimed() {
		PrizeManager.Instance.prize.addReward();
		// A newly available character takes precedence. Otherwise, if newPrize.show returns false,
		// the bottom row appears at once; if it returns true, the row appears after 1 s.
		if(gameModel.newCharAvailable()) {
			BroadcastMessage("showNewBallButton");
		} else {
			Debug.Log("prize claimed");
			if(!newPrize.show()) {
				Debug.Log("show btn");
				onCompleteShowMiddle();
			}else {
				LeanTween.delayedCall(1, onCompleteShowMiddle);
				Debug.Log("show new prize");
			}
		}
	}
	
	#endregion
	
	void restart(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
	
	public void hide() {
		restart();
	}
	
	void openShop(){
		// Sets the static ShopView.NEED_RESTART flag before the shop opens.
		ShopView.NEED_RESTART = true;
		GUIManager.Instance.openShop();
	}
	
	private void clickShare() {
		// The locker and the UI lock are not reset in this method.
		shareLocker.SetActive(true);
		SpriteUtil.enableUI(false);
		
		Analytics.CustomEvent("final_menu", new System.Collections.Generic.Dictionary<string, object>
		                      {
			{ "click_share", 1f }
		});
	}

	private void openTrio()
	{
		Application.OpenURL("market://details?id=com.telbetor.trio");
		Analytics.CustomEvent("final_menu", new System.Collections.Generic.Dictionary<string, object>
		                      {
			{ "click_trio", 1f }
		});
	}

}
