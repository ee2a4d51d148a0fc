/*
 * Runs the ball shop carousel. Start clones one card per entry of WorldBehaviour.Instance.balls
 * under the content child. Every frame, Update reads the SwipeControl's smoothed value to
 * position, scale and show only the cards near the rounded slot. The slot index pos is shared by
 * the layout, updateButtons, the unlock paths and selectBall, and it indexes both obj and balls
 * because Start fills obj in balls order. updateButtons chooses between the select button and one
 * unlock action based on the ball's CardTypes. Unlocking ends in showTelbetorBall, which opens the
 * ball in GameModel and redraws its card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FTRuntime;
using TMPro;

public class ShopView : MonoBehaviour
{
    public GameObject new_ball_popup;
    public Transform character, btnSelect, btnLike, btnInsta, btnVideo;
    public GameObject lblDailyReward;
    /// <summary>
    /// Read by selectBall to choose between restarting the scene and finishing the start menu
    /// animation.
    /// </summary>
    public static bool NEED_RESTART;
    const int STORE_LENGTH = 19;
    private int pos = 0;
    /// <summary>
    /// Holds one card per ball, in the same order as WorldBehaviour.Instance.balls, so one slot
    /// index addresses both arrays.
    /// </summary>
    private Transform[] obj;
    private float minXPos = 0f;
    private float maxXPos = 0.1f;
    /// <summary>
    /// Width of the whole strip: dx times the ball count. Update multiplies it by swipeSmoothFactor
    /// to get the spacing between neighbouring cards.
    /// </summary>
    private float xDist;
    private const float dx = 7.75f;

    private Transform content;
    SwipeControl swipeCtrl;
    private float swipeSmoothFactor = 0.01f;
    GameModel gameModel;

    public ParticleSystem particle;
    public TextMeshPro lblBalls;

    /// <summary>
    /// Starts at -1, so Update's countdown reaches zero only after a slot change has set it to 30.
    /// </summary>
    int rotateTimer = -1;

    void Awake()
    {
        // This listener is registered in Awake, while ENABLE_UI is registered in Start; OnDestroy
        // removes both.
        LeanTween.addListener(GameEvents.SHOW_NEW_BALL, onShowNewBall);
    }

    /// <summary>
    /// Jumps the carousel to a random ball from GameModel and re-initialises that card so it shows
    /// the ball's current state.
    /// </summary>
    void onShowNewBall(LTEvent _e)
    {
        int ballID = gameModel.getRandomCharID();
        int posAtBalls = WorldBehaviour.Instance.getPos(ballID);
        swipeCtrl.currentValue = posAtBalls;
        obj[posAtBalls].GetComponent<CharacterView>().init(ballID);
    }

    void Start()
    {
        gameModel = GameModel.GetInstance();
        content = transform.Find("content");
        int len = WorldBehaviour.Instance.totalMaterials;
        obj = new Transform[len];
        int j = 0;

        foreach(var ball in WorldBehaviour.Instance.balls)
        {
            Transform go = GameObject.Instantiate(character);
            go.parent = content;
            go.GetComponent<CharacterView>().init(ball.skin);
            go.name = "char" + j;
            obj[j] = go;
            // These starting positions are dx apart, but Update overwrites x and y each frame for
            // visible cards. Every clone starts inactive.
            Vector3 vec = new Vector3(dx * j, 0.4f, 0);
            go.localPosition = vec;
            go.gameObject.SetActive(false);
            j++;
        }
        // Example: 20 balls give maxXPos 155 and xDist 155, so the per-slot spacing in Update is
        // 155 * 0.01 = 1.55.
        maxXPos = dx * len;
        xDist = maxXPos - minXPos;
        initContent();
        swipeCtrl = gameObject.GetComponent<SwipeControl>();
        // Swipe input is taken from the full screen width and the 90% of screen height starting at
        // y 0.
        swipeCtrl.SetMouseRect(new Rect(
                   0, 0,
                   Screen.width, Screen.height * 0.9f));
        // The swipe value runs over slot indices 0 to count - 1.
        swipeCtrl.maxValue = obj.Length - 1;
        swipeCtrl.currentValue = pos - 2;
        swipeCtrl.startValue = pos;
        swipeCtrl.partWidth = Screen.width / 4f;
        swipeCtrl.Setup();

        // After Setup, currentValue is placed one slot beside startValue: the next slot when the
        // selected ball is at slot 0, otherwise the previous one.
        if (pos - 1 < 0)
        {
            swipeCtrl.currentValue = pos + 1;
        }
        else
        {
            swipeCtrl.currentValue = pos - 1;
        }
        LeanTween.addListener(GameEvents.ENABLE_UI, onEnableUI);
    }

    void OnDestroy()
    {
        LeanTween.removeListener(GameEvents.ENABLE_UI, onEnableUI);
        LeanTween.removeListener(GameEvents.SHOW_NEW_BALL, onShowNewBall);
    }

    void onEnableUI(LTEvent _event)
    {
        // The event payload must be a bool; it turns swipe input on or off.
        bool show = (bool)_event.data;
        swipeCtrl.enabled = show;
    }

    void OnEnable()
    {
        // content is still null on the first enable, which runs before Start. This refresh
        // therefore happens only on later enables, and it jumps straight to the selected ball.
        if (content != null)
        {
            initContent();
            if (swipeCtrl != null)
            {
                swipeCtrl.currentValue = pos;
            }
        }
    }

    void OnDisable()
    {
    }

    void initContent()
    {
        // getPos returns 0 for a skin it cannot find, so an unknown skin lands on the first card.
        pos = WorldBehaviour.Instance.getPos(GameModel.GetInstance().skin);
        // Both counts are shown minus one. For example, 5 owned out of 20 balls reads "4/19".
        lblBalls.text = (gameModel.getCharsCount() - 1) + "/" + (WorldBehaviour.Instance.totalMaterials - 1);
        updateButtons();
        obj[pos].GetComponent<CharacterView>().rotate = true;
    }

    void updateButtons()
    {
        // Every unlock control is hidden first, so at most one of them shows for the current slot.
        btnLike.gameObject.SetActive(false);
        btnInsta.gameObject.SetActive(false);
        btnVideo.gameObject.SetActive(false);
        lblDailyReward.SetActive(false);
        WorldBehaviour.BallStruct ball = WorldBehaviour.Instance.balls[pos];
        // A ball not yet bought hides Select and offers only the action for its card type. stat
        // and anim cards then show no button at all.
        if (pos >= 0 && gameModel.boughtchars[ball.skin] == 0)
        {
            btnSelect.gameObject.SetActive(false);

            if (ball.type == WorldBehaviour.CardTypes.facebook)
            {
                btnLike.gameObject.SetActive(true);
            }

            if (ball.type == WorldBehaviour.CardTypes.instagram)
            {
                btnInsta.gameObject.SetActive(true);
            }
            if (ball.type == WorldBehaviour.CardTypes.dailyreward)
            {
                lblDailyReward.SetActive(true);
            }
            if (ball.type == WorldBehaviour.CardTypes.forvideo)
            {
                btnVideo.gameObject.SetActive(true);
                btnVideo.GetComponent<BallForVideoButton>().init(ball);
            }
        }
        else
        {
            btnSelect.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // Rounds the smoothed swipe value to the nearest slot. A change stops the old card
        // rotating and restarts the 30-frame delay.
        int p = Mathf.RoundToInt(swipeCtrl.smoothValue);
        if (pos != p)
        {
            obj[pos].GetComponent<CharacterView>().rotate = false;
            p = Mathf.Clamp(p, 0, WorldBehaviour.Instance.totalMaterials);
            pos = p;
            updateButtons();
            rotateTimer = 30;
        }

        for (var i = 0; i < obj.Length; i++)
        {
            // Only cards within two slots of the rounded position are active and positioned; the
            // rest are switched off.
            if (Mathf.Abs(p - i) < 3)
            {
                // scroll
                var newX = minXPos + i * (xDist * swipeSmoothFactor) - swipeCtrl.smoothValue * swipeSmoothFactor * xDist;
                // newX works out to minXPos + (i - smoothValue) * xDist * 0.01, so the card at the
                // swipe value sits at minXPos. d is its distance in slots, capped at 1.5. At d 0
                // the card is at y 1.5 and full scale; at d 0.5 it is at y 1.0 and scale 0.5; at d
                // 1 or more it is at y 0.5 or less and scale 0.
                var d = Mathf.Clamp(Mathf.Abs(i - swipeCtrl.smoothValue), 0, 1.5f);
                var newY = 1.5f - d;
                SpriteUtil.setXY(obj[i], newX, newY);
                var scale = Mathf.Clamp(1.0f - d, 0, 1);
                SpriteUtil.setScaleXY(obj[i], scale, scale);
                obj[i].gameObject.SetActive(true);
            }
            else
            {
                obj[i].gameObject.SetActive(false);
            }
        }
        // Fires once, 30 frames after the last slot change, provided the slot stayed put; later
        // frames count down below zero.
        if ((rotateTimer -= 1) == 0)
        {
            obj[pos].GetComponent<CharacterView>().rotate = true;
        }
    }

    /// <summary>
    /// Makes the ball in the current slot the active skin and logs it as a "shop" analytics event
    /// with its skin number. It then saves, and either restarts the scene or ends the start menu
    /// animation depending on NEED_RESTART.
    /// </summary>
    void selectBall()
    {
        WorldBehaviour.BallStruct ball = WorldBehaviour.Instance.balls[pos];
        gameModel.skin = ball.skin;
        var result = "shop";
        var param = new Dictionary<string, object>();
        param.Add("select_ball", "ball" + ball.skin);
        UnityEngine.Analytics.Analytics.CustomEvent(result, param);

        PrefsManager.saveGame();
        if (NEED_RESTART)
        {
            GUIManager.Instance.restartScene();
        }
        else
        {
            GUIManager.Instance.finishStartMenuAnimation();
        }
    }

    void openFacebook()
    {
        // The coroutine runs on after this call returns, while the like button is hidden at once.
        StartCoroutine(OpenFacebookPage());
        btnLike.gameObject.SetActive(false);
    }

    void openInstagram()
    {
        OpenInstaPage();
        btnInsta.gameObject.SetActive(false);
    }

    private void OpenInstaPage()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
        // The slot is captured now so the unlock a second later hits the card shown when tapped,
        // even if the carousel has moved since.
        int slot = pos;
        LeanTween.delayedCall(1.0f, () => showTelbetorBall(slot));
    }

    IEnumerator OpenFacebookPage()
    {
        int slot = pos;
        // Tries the app link first. If the app lost focus or paused within the next second,
        // leftApp is set and the web page is skipped; otherwise the web page opens.
        Application.OpenURL("fb://page/PAGE-ID");

        yield return new WaitForSeconds(1f);
        if (leftApp)
        {
            // Cleared so the next attempt starts from false.
            leftApp = false;
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/examplestudio");
        }
        LeanTween.delayedCall(1.0f, () => showTelbetorBall(slot));
    }

    /// <summary>
    /// Set by the focus and pause callbacks below; true while the app is in the background.
    /// </summary>
    bool leftApp = false;

    void OnApplicationFocus(bool hasFocus)
    {
        leftApp = !hasFocus;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        leftApp = pauseStatus;
    }

    void showTelbetorBall()
    {
        // Unlocks the ball in whatever slot is current when this runs.
        showTelbetorBall(pos);
    }

    /// <summary>
    /// Unlocks the ball in the given slot, redraws its card and the buttons of the current slot.
    /// </summary>
    void showTelbetorBall(int slot)
    {
        int ballID = WorldBehaviour.Instance.balls[slot].skin;
        gameModel.openCharByID(ballID);
        obj[slot].GetComponent<CharacterView>().init(ballID);
        updateButtons();
    }

    /// <summary>
    /// Marks every ball as bought directly in boughtchars and redraws each card, after hiding its
    /// own btnOpenAll button.
    /// </summary>
    void openAll()
    {
        transform.Find("btnOpenAll").gameObject.SetActive(false);
        for (int i = 0; i < obj.Length; i++)
        {
            WorldBehaviour.BallStruct ball = WorldBehaviour.Instance.balls[i];
            gameModel.boughtchars[ball.skin] = 1;
            obj[i].GetComponent<CharacterView>().init(ball.skin);
        }
    }
}
