/*
 * Drives a gift chest button from the prize manager's state. The label always shows the timer
 * text. When a gift is available, the button and collider are enabled and the open-chest animation
 * replaces the idle one. Start disables the button, applies the current state once, then
 * subscribes to UPDATE_PRIZE_TIME; OnDestroy removes that subscription. show plays an entry
 * sequence (scale up, then slide parts in), and finishMove either starts the chest jump or tells
 * ancestors to finish showing buttons.
 */
using UnityEngine;
using TMPro;

public class GiftButton : MonoBehaviour {

	public TextMeshPro lblTimer;
	public Transform anim, animOpen;
	Transform button;

	// Use this for initialization
	void Start () 
	{		
		GetComponent<tk2dButton>().enabled = false;
		// Passing null is harmless because updateLabel never reads its event argument.
		updateLabel(null);
		button = transform.Find("Sprite2");
        LeanTween.addListener(GameEvents.UPDATE_PRIZE_TIME, updateLabel);
    }

    void OnDestroy()
    {
        LeanTween.removeListener(GameEvents.UPDATE_PRIZE_TIME, updateLabel);
    }
	private void updateLabel(LTEvent _event)
	{
        lblTimer.text = PrizeManager.Instance.TimerText;
        if (PrizeManager.Instance.prize.giftEnable)
		{
			GetComponent<tk2dButton>().enabled = true;
			GetComponent<Collider>().enabled = true;
			anim.gameObject.SetActive(false);
			animOpen.gameObject.SetActive(true);
			// The jump starts here only when the chest already rests at x 0, i.e. after show's
			// slide-in has ended, since show puts it at -5. Otherwise finishMove starts it once
			// the move completes.
			if (animOpen.transform.localPosition.x == 0)
			{
				animOpen.GetComponent<FTRuntime.SwfClipController>().Play(false);
				animOpen.GetComponent<JumpAnimation>().enabled = true;
			}
			if (gameObject.activeSelf)
			{
				SendMessageUpwards("hideBottomButtons");
			}
		}
		else
		{
			GetComponent<tk2dButton>().enabled = false;
			GetComponent<Collider>().enabled = false;
			anim.gameObject.SetActive(true);
			animOpen.gameObject.SetActive(false);
		}
	}

	public void show()
	{
		animOpen.GetComponent<FTRuntime.SwfClipController>().GotoAndStop(0);
		SpriteUtil.setScaleY(transform, 0);
		SpriteUtil.setX(anim, -5);
		SpriteUtil.setX(animOpen, -5);
		SpriteUtil.setX(lblTimer.transform, 7);
		LeanTween.scaleY(gameObject, 1, 0.5f).setDelay(0.5f).setOnComplete( () =>
			{
				LeanTween.moveLocalX(anim.gameObject, 0, 0.5f).setEase(LeanTweenType.easeOutBack);
				LeanTween.moveLocalX(animOpen.gameObject, 0, 0.5f).setEase(LeanTweenType.easeOutBack);
				// Only the label's tween calls finishMove, so it runs once per show even though
				// three moves start together.
				LeanTween.moveLocalX(lblTimer.gameObject, 3.12f, 0.5f).setOnComplete(finishMove).setEase(LeanTweenType.easeOutBack);
			}).setEase(LeanTweenType.easeOutBack);
		SoundManager.PlaySound(SoundManager.GameAudio.viezd_sredney_knopki);
	}

	void finishMove()
	{
		if (PrizeManager.Instance.prize.giftEnable)
		{
				animOpen.GetComponent<FTRuntime.SwfClipController>().GotoAndPlay(0);
				animOpen.GetComponent<JumpAnimation>().enabled = true;
				SoundManager.PlaySound(SoundManager.GameAudio.sunduk_prigaet);
		}
		else
		{
			SendMessageUpwards("finishShowButtons");
		}
	}
}
