/*
 * Manages the start menu. show clears the first-run flag, turns the background on and may open the
 * update popup. hide plays the exit tweens, then passes control up the hierarchy with
 * finishStartMenuAnimation once the background fade completes.
 */
using UnityEngine;

public class StartView : MonoBehaviour
{
    public GameObject[] buttons;
    public UpdatePopup updatePopup;

    // Use this for initialization
    void Start()
    {
        show();
    }

    void Update()
    {
    }

    public void show()
    {
        GameModel.GetInstance().firstRun = false;
        GUIManager.Instance.activeBG();
        // The popup opens only when PrefsManager.ShowUpdate() returns false and the Options flag
        // is set.
        if (!PrefsManager.ShowUpdate() && Options.SHOW_UPDATE_POPUP)
        {
            updatePopup.show();
        }
    }

    private void hideButton(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        arg1.gameObject.SetActive(false);
    }

    public void hide()
    {
        var btnStart = transform.Find("btnStart").gameObject;
        btnStart.SetActive(false);
        transform.Find("sprGameName").GetComponent<TitleBehaviour>().hide();
        for (var i = 0; i < buttons.Length; i++)
        {
            // A delay of 0.1 * |i - 1.5| makes the middle buttons drop first; with four buttons
            // the delays are 0.15, 0.05, 0.05 and 0.15 seconds. Time scale is ignored, so this
            // also runs at a time scale of 0.
            LeanTween.moveLocalY(buttons[i],
                            -5, 0.5f).setIgnoreTimeScale(true).setDelay(0.1f * Mathf.Abs(i - 1.5f)).setEase(LeanTweenType.easeInBack);

        }
        var bg = GUIManager.Instance.bg.gameObject;
        // The game starts from this fade's completion callback, 0.75s after hide.
        LeanTween.alpha(bg, 0, 0.75f).setIgnoreTimeScale(true)
             .setSprite(bg.GetComponent<tk2dSprite>())
             .setOnComplete(startgame);
    }

    void startgame()
    {
        SendMessageUpwards("finishStartMenuAnimation");
    }
}
