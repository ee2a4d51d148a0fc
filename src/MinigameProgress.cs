/*
 * Fills a star-shaped meter toward a minigame, out of 200 points of accumulated score. show adds
 * the round's score and sets a target frame from 0 to 100. Update then steps the star clip toward
 * that frame over about 30 frames, and showButtons either pulses the start button when the meter
 * is full or asks the parent for the middle buttons. clickStar clears the score, flags a minigame
 * and restarts the scene.
 */
using UnityEngine;
using FTRuntime;

public class MinigameProgress : MonoBehaviour {

	private GameModel game;

	public GameObject btnStart;
	public SwfClip starAnim;
	public SwfClipController shineAnim;

	private int scale;
	private string state;
	private int scaleStep = 0;

	private const string PROGRESS_UP	= "show";
	private const string PROGRESS_CLEAR	= "clear";
	
	void Awake(){
		game = GameModel.GetInstance();
	}
	
	public void show() {
		// Score is added only while below 200. Example: 150 stored + 80 scored = 230, which clamps
		// to scale 100; from frame 75 the step is ceil(25/30) = 1.
		if(game.scoreForMinigame < 200) {
			game.scoreForMinigame += game.Score;
			PrefsManager.saveGame();
			scale = Mathf.RoundToInt(Mathf.Clamp(game.scoreForMinigame / 200f, 0, 1) * 100);
			state = PROGRESS_UP;
			// A step of 0 means the clip is already at the target; Update then finishes on its
			// next frame.
			scaleStep = Mathf.CeilToInt((scale - starAnim.currentFrame) / 30f);

			if (game.scoreForMinigame >= 200) {
				SoundManager.PlaySound (SoundManager.GameAudio.zapolnenie_zvezdy);
			}
		}
	}

	private void clickStar() {
		game.scoreForMinigame = 0;
		game.isMinigame = true;
		SendMessageUpwards("restart");
	}

	private void showButtons() {
		if(game.scoreForMinigame >= 200) {
			pulseButton ();
		}else{
			SendMessageUpwards("onCompleteMinigameShow", true);
		}
	}

	void pulseButton(){
		btnStart.SetActive (true);
		
		Transform b = btnStart.transform.Find ("Sprite0");
		SpriteUtil.setScaleXY (b, 0, 0);
		LeanTween.scale (b.gameObject, Vector3.one, 0.5f).setDelay (0.5f).setEase (LeanTweenType.easeOutBack)
			.setOnComplete(()=>{GetComponent<PulseAnimation> ().enabled = true;});
		SendMessageUpwards ("onCompleteMinigameShow", false);
		
		
		playShine ();
	}

	/// <summary>
	/// Replays the shine and schedules itself again every second.
	/// </summary>
	void playShine(){
		shineAnim.Play (true);
		LeanTween.delayedCall (1f, playShine);
	}
	
	void setProgress(int l) {
		starAnim.currentFrame = l;
	}
	
	/// <summary>
	/// Restores the saved fill on load; a meter already full pulses the button without waiting for
	/// show.
	/// </summary>
	void Start(){
		int percent = Mathf.RoundToInt (Mathf.Clamp(game.scoreForMinigame / 200f, 0, 1) * 100);
		setProgress (percent);
		if (percent >= 100) {
			pulseButton();
		}
	}
	
	void Update () {
		if(state == PROGRESS_UP) {
			if(scaleStep == 0) {
				state = string.Empty;
				showButtons();
			}
			
			if(starAnim.currentFrame < scale) {
				setProgress(starAnim.currentFrame + scaleStep);
				// Snaps to the target once within one frame of it, so the last step cannot
				// overshoot.
				if(starAnim.currentFrame + 1 >= scale) {
					setProgress(scale);
					state = string.Empty;
					
					showButtons();
				}
			}
		}
	}
}
