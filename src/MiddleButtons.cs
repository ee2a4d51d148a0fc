/*
 * Picks one middle button for the final screen each time showMiddleButton arrives, and animates it
 * in. The static counters survive scene reloads and all advance on every call. showButtons checks
 * them in priority order: video reward, new ball, prize, final word, promo square, next ball, and
 * finally the trio button and the review request. Most paths end in finishShowButtons, which sends
 * onCompleteShowMiddle up to FinalView. The video and word buttons fly off and then play the coin
 * animation.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class MiddleButtons : MonoBehaviour {

	public GameObject btnPrize;
	public GameObject btnVideo;
	public GameObject btnNewBall;
	public GameObject btnNextBall;
	public GameObject btnFinalWord;
	public GameObject btnTrio;
	public ShareButton btnShare; 

	public CoinAnimation animation;
	
	/// <summary>
	/// Static, so each counter keeps counting across rounds; a counter goes back to 0 only when its
	/// own button is shown.
	/// </summary>
	static int prizeButtonCount = 0;
	static int videoButtonCount;
	static int nextballButtonCount;
	static int sharePreviewCount;
	static int telbetorPromoCount;
	static int lettersCount;
	static int trioCount;

	private GameModel gameModel;
	
	void Awake(){
		gameModel = GameModel.GetInstance();
	}
	
	void Start () {
		SpriteUtil.updateText(btnVideo.transform.Find("label"), "+" + gameModel.heyzapManager.REWARD_CRYSTALS);

	}

	void showMiddleButton()
	{
		showButtons();
	}
	
	void hideMiddleButton()
	{
		gameObject.SetActive(false);
	}
	
	void hidePrizeButton()
	{
		btnPrize.SetActive(false);
	}

	/// <summary>
	/// Collapses the button's Y scale to 0, moves its clip to x -5 and its optional label to x 5,
	/// then after 0.5 s grows it and slides both to 0. onComplete fires when the clip lands. A
	/// child named "clip" is required.
	/// </summary>
	void showButton(GameObject btn, System.Action onComplete){
		btn.SetActive(true);
		Transform t = btn.transform;
		SpriteUtil.setScaleY(t, 0);
		SpriteUtil.setX(t.Find("clip"), -5);
		
		Transform tLabel = t.Find("label");
		if(tLabel != null)
		{
			SpriteUtil.setX(tLabel, 5);
		}
		
		LeanTween.scaleY(btn, 1, 0.5f).setDelay(0.5f).setOnComplete(()=>{
			LeanTween.moveLocalX(t.Find("clip").gameObject, 0, 0.5f)
				.setOnComplete(onComplete).setEase(LeanTweenType.easeOutBack);
			if(tLabel != null)
			{
				LeanTween.moveLocalX(tLabel.gameObject, 0, 0.5f).setEase(LeanTweenType.easeOutBack);
			}
		}).setEase(LeanTweenType.easeOutBack);
		
		SoundManager.PlaySound(SoundManager.GameAudio.viezd_sredney_knopki);
	}

	void showNewBallButton(){
		showButton(btnNewBall, finishShowBallButton);
	}
	
	void showButtons()
	{
		// Every counter advances before the checks, so branches that are not taken keep
		// accumulating.
		videoButtonCount++;
		prizeButtonCount++;
		telbetorPromoCount++;
		nextballButtonCount++;
		sharePreviewCount++;
		lettersCount++;
		trioCount++;
		int playing = PrefsManager.getPlayingGame();
		
		// The button shows once a reward is ready and the counter has reached 2 again. The call
		// after it is shown leaves the counter at 1, so at least one other round passes between
		// showings.
		if(gameModel.heyzapManager.hasReward() && videoButtonCount >= 2) {
			Analytics.CustomEvent("video_rewards", new System.Collections.Generic.Dictionary<string, object>
			                      {
				{ "coins", "show" }
			});
			showButton(btnVideo, finishShowButtons);
			videoButtonCount = 0;
		}
		else if(gameModel.newCharAvailable()){
			showNewBallButton();
		}
		else if ((PrizeManager.Instance.prize.giftEnable || prizeButtonCount > 5) && playing > 1) {
			btnPrize.SetActive(true);
			btnPrize.GetComponent<GiftButton>().show();
			prizeButtonCount = 0;
		}
		else if (lettersCount >= 5 || gameModel.wordsManager.WordCompleted) {
			lettersCount = 0;
			showButton(btnFinalWord, finishShowButtons);
		}
		else if(telbetorPromoCount >= 5) {
			// Finishes first, then places the promo square at 30% of the screen width and 15% of
			// the height, in pixels. On iPhone X it uses 15% of the width instead.
			finishShowButtons();
			telbetorPromoCount = 0;
			float x = Screen.width * 0.3f;
			float y = Screen.height * 0.15f;
			if(ScreenManager.IsIphoneX){
				x = Screen.width * 0.15f;
			}
			TelbetorPromo.ShowTelbetorSquare(x,y);
		}
		else {
			// Requires the second call since the last next-ball button, more than one coin this
			// round, and a free random. The label reads coins/COST.
			if(nextballButtonCount >= 2 && gameModel.coinsInRound > 1 &&
			   gameModel.hasFreeRandom())
			{
				
				nextballButtonCount = 0;
				SpriteUtil.updateText(btnNextBall.transform.Find("label"), gameModel.Coins + "/" + ItemStatic.COST);
				showButton(btnNextBall, finishShowButtons);
			}
			else
			{
				Debug.Log(trioCount >= 6 || Options.SHOW_TRIO);
				// Shown on every sixth call or when Options.SHOW_TRIO is set, sliding from x -3 to
				// -0.35. btnTrio is not in the group that finishShowButtons lifts.
				if(trioCount >= 6 || Options.SHOW_TRIO)
				{
					trioCount = 0;
					SpriteUtil.setX(btnTrio.transform, -3);
					btnTrio.SetActive(true);
					LeanTween.moveLocalX(btnTrio, -0.35f, 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack);
				}
				
				
				finishShowButtons();
				
				// The stored value is the game count that must be exceeded before the next
				// request. After a request at game 10, the next one waits until game 61.
				if(playing <= PrefsManager.getReviewCount())
				{
					return;
				}
				PrefsManager.saveReviewCount(PrefsManager.getPlayingGame() + 50);
				
				Debug.Log("show review");
				NativeReviewRequest.RequestReview();
			}
		}
	}
	
	void finishShowBallButton()
	{
		btnNewBall.transform.Find("clip").GetComponent<FTRuntime.SwfClipController>().Play(false);
		btnNewBall.transform.Find("clip").GetComponent<JumpAnimation>().enabled = true;
	}
	
	void finishShowButtons()
	{
		SendMessageUpwards("onCompleteShowMiddle");
		// Of these five buttons, only the active ones rise to y 0.8 after 0.5 s.
		GameObject[] objs = {btnNewBall, btnNextBall, btnPrize, btnVideo, btnFinalWord};
		foreach(GameObject obj in objs){
			if(obj.activeSelf){
				LeanTween.moveLocalY(obj, 0.8f, 0.25f)
					.setDelay(0.5f);
			}
		}
	}
	
	public void showVideoAd() {
		// Both listeners are added before the ad starts, and whichever handler fires first removes
		// both.
		LeanTween.addListener(GameEvents.VIDEO_REWARD, showMoney);
		LeanTween.addListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
		
		Analytics.CustomEvent("video_rewards", new System.Collections.Generic.Dictionary<string, object>
		                      {
			{ "coins", "click" }
		});
		
		gameModel.heyzapManager.showReward();
		SpriteUtil.disableUIForSec();
	}

	private void skipMoney(LTEvent _event) {
		// Only the coins video's status closes this button; others leave the listeners waiting.
		if((INCOMPLETE_STATUS)_event.data == INCOMPLETE_STATUS.COINS) {
			LeanTween.removeListener(GameEvents.VIDEO_REWARD, showMoney);
			LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
			SpriteUtil.enableUI(true);
			btnVideo.SetActive(false);
		}
	}

	private void showMoney(LTEvent _event) {
		LeanTween.removeListener(GameEvents.VIDEO_REWARD, showMoney);
		LeanTween.removeListener(GameEvents.VIDEO_REWARD_INCOMPLETE, skipMoney);
		// Slides the button out to x 10 and only then plays a coin animation for REWARD_CRYSTALS.
		LeanTween.moveLocalX(btnVideo, 10, 0.5f).setOnComplete(()=>{
			animation.show(gameModel.heyzapManager.REWARD_CRYSTALS);
		});
	}

	private void collectWord(){
	
		// Does nothing unless the word is complete. It advances to the next letters before the
		// button flies out, then shows a fixed 50-coin animation.
		if(gameModel.wordsManager.WordCompleted) {
			
			gameModel.wordsManager.SetNextLetters();
			
			LeanTween.moveLocalX(btnFinalWord, 10 , 0.5f).setOnComplete(()=>{
				animation.show(50);
			});
		}
	}
}
