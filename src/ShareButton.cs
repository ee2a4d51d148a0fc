/*
 * Handles the share button and its screenshot preview. After readyShowPreview, showPreview
 * captures the screen into a sprite, pops it up to quarter scale, then shrinks it into the button
 * and starts the pulse. clickShare removes the promo square, shows the preview and calls
 * GUIManager.shareScreen after 0.8 s.
 */
using FTRuntime;
using UnityEngine;

public class ShareButton : MonoBehaviour {

	public GameObject screen;
	
	private bool showScreen;
	public GameObject preview;
	public SpriteRenderer previewSprite;
	
	void Start () {
	}

	void Update () {
	
	}

	public void readyShowPreview(){
		showScreen = true;
	}
	
	public void showPreview(){
		if(showScreen) {
			screen.SetActive(true);
			
			SpriteRenderer res_screen = screen.GetComponent<SpriteRenderer>();
			Texture2D res = GUIManager.Instance.GetComponent<ScreenCapture>().showScreen();
			
			// Pivot at the bottom-left here, centered in clickShare.
			res_screen.sprite = Sprite.Create(res, new Rect(0, 0,
				res.width, res.height), Vector2.zero);
			
			SpriteUtil.setScaleXY(screen.transform, 0, 0);
			LeanTween.scale(screen, new Vector3(0.25f, 0.25f, 1f), 0.5f)
				.setOnComplete(hidePreview).setEase(LeanTweenType.easeOutBack);
		}
	}

	void hidePreview() {
		SoundManager.PlaySound(SoundManager.GameAudio.share_priletaet);
		LeanTween.scale(screen, Vector3.zero, 0.5f).setOnComplete(pulse);
		// X and Y use different eases, so the thumbnail travels in a curve.
		LeanTween.moveLocalX(screen, -0.2f, 0.5f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalY(screen, 0, 0.5f).setEase(LeanTweenType.easeInQuad);
	}

	void pulse(){
		GetComponent<PulseAnimation>().enabled = true;
	}

	private void clickShare(){
		TelbetorPromo.RemoveTelbetorSquare();
		preview.SetActive(true);
		Texture2D t = null;
		// When showPreview has already captured, this reads the capture component's Texture
		// instead of capturing again.
		if(showScreen){
			t = GUIManager.Instance.GetComponent<ScreenCapture>().Texture;
		}else{
			t = GUIManager.Instance.GetComponent<ScreenCapture>().showScreen();
		}
		previewSprite.sprite = Sprite.Create(t, new Rect(0, 0, t.width,  t.height), new Vector2(0.5f, 0.5f));
		GetComponent<PulseAnimation>().stop();
		LeanTween.delayedCall(0.8f, ()=>{
			GUIManager.Instance.shareScreen();
		});
	}

	private void closeSharingPreview() {
		preview.SetActive(false);
	}
}
