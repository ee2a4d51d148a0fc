/*
 * Presents a newly obtained ball card. ShowRandom and ShowDaily choose the ball id (the daily one
 * is also opened in the model) and point the continue button at the popup that should get its
 * message, then call show. show sets up either static sprites or an animated clip, drops the card
 * in, and sets the background colour. Static sprites cross-fade from grey to colour, and Update
 * lerps the card tint once changeColor is set. An animated clip is placed at its scene position
 * plus the skin offset. floating then starts the bobbing loop, plays the clip, shows the ball and
 * reveals the button.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class NewBallPopup : MonoBehaviour {


	public Transform btnNewBall;
	public GameObject card;
	public GameObject key;
	public NewBallBehaviour ball;
    public SpriteRenderer bgAnim;

    private GameModel gameModel;
    private int newBallID;
    private Transform anim;
	private Transform staticCard;
	private Transform staticCardOff;
	WorldBehaviour.BallStruct ballStruct;
	bool changeColor = false;
	Vector3 animPos;
	Color bgColor;

	void Awake(){
		// Captured once in Awake, before any show moves the card, so skin offsets are always added
		// to the scene position instead of piling up across shows.
		animPos = card.transform.Find("card").localPosition;
		bgColor = bgAnim.color;
	}
	public void ShowRandom()
    {
        gameObject.SetActive(true);
		gameModel = GameModel.GetInstance();
        newBallID = gameModel.getRandomCharID();	
        btnNewBall.GetComponent<tk2dButton>().messageName = "closeNewBallPopup";
        btnNewBall.GetComponent<tk2dButton>().targetObject = GUIManager.Instance.final_popup.gameObject;
        show();    
    }

    public void ShowDaily()
    {
        gameObject.SetActive(true);
        gameModel = GameModel.GetInstance();
        newBallID = WorldBehaviour.Instance.getDailyBall();
        gameModel.openCharByID(newBallID);        
        btnNewBall.GetComponent<tk2dButton>().messageName = "close";
        btnNewBall.GetComponent<tk2dButton>().targetObject = GUIManager.Instance.dailybonus_popup.gameObject;
        show();
    }

    private void show()
    {
        anim = card.transform.Find("card");
        staticCard = card.transform.Find("staticcard");
        staticCardOff = card.transform.Find("staticcardgrey");
		tk2dSprite cardS = staticCard.GetComponent<tk2dSprite>();
		tk2dSprite cardOffS = staticCardOff.GetComponent<tk2dSprite>();

        Analytics.CustomEvent("final_menu", new System.Collections.Generic.Dictionary<string, object>
        {
                    {"new_ball", "ball" + newBallID }
        });
       
       ballStruct = WorldBehaviour.Instance.getSkin(newBallID);

		if (ballStruct.isStatic)
		{
			anim.gameObject.SetActive(false);
			staticCard.gameObject.SetActive(true);
			staticCardOff.gameObject.SetActive(true);
			cardS.SetSprite("card"+ ballStruct.skin);
			cardS.color = new Color(1,1,1,0);
			cardOffS.SetSprite("card"+ ballStruct.skin+"_off");
			cardOffS.color = new Color(1,1,1,1);
			card.GetComponent<tk2dSprite>().color = Color.gray;
			// c1 and c2 are the endpoints that Update lerps between once changeColor turns on
			// after the 2-second delay.
			c1 = Color.gray;
			c2 = ballStruct.color;
			float delay = 2;
			LeanTween.alpha(staticCard.gameObject, 1, 1.5f).setDelay(delay + 0.5f).setSprite(cardS);
			LeanTween.alpha(staticCardOff.gameObject, 0, 1.5f).setDelay(delay + 0.5f).setSprite(cardOffS);
			LeanTween.delayedCall(delay, ()=>
				{
				changeColor = true;
				Debug.Log("start");
				});
        
		} else{
        
		anim.gameObject.SetActive(true);
		anim.GetComponent<FTRuntime.SwfClip>().clip = ballStruct.card;
        Vector3 localPos = animPos;
        // Animated cards are shifted by a per-skin offset from the card's place in the scene.
        localPos.x += ballStruct.offset.x;
        localPos.y += ballStruct.offset.y;
        anim.localPosition = localPos;
		staticCard.gameObject.SetActive(false);
		staticCardOff.gameObject.SetActive(false);

        card.GetComponent<tk2dSprite>().color = ballStruct.color;
		}

        // Stops tweens left from an earlier show, including the endless ping-pong started by
        // floating, before the card is repositioned.
        LeanTween.cancel(card);
        SpriteUtil.setY(card.transform, 12.09f);
		// The card falls from y 12.09 to -0.12 over 1.8 s after 0.2 s. floating then ping-pongs it
		// between -0.12 and 0.
		LeanTween.moveLocalY(card, -0.12f, 1.8f).setOnComplete(floating).setDelay(0.2f).setEase(LeanTweenType.easeOutExpo);

        // These skin ids get a green background; all others the scene's colour.
        bgAnim.color = bgColor;
        int[] brightSkins = {20, 2, 12, 14, 16, 1, 28, 24, 27 };
        foreach (int s in brightSkins)
        {
            if (s == ballStruct.skin)
            {
                bgAnim.color = ColorUtil.hexToColor("4fd445");
            }
        }

        SoundManager.PlaySound(SoundManager.GameAudio.new_card);
    }
    
    void floating()
    {
        LeanTween.moveLocalY(card, 0, 1.3f).setEase(LeanTweenType.notUsed).setLoopPingPong();       
        anim.GetComponent<FTRuntime.SwfClipController>().Play(false);
        ball.show(newBallID);
        btnNewBall.gameObject.SetActive(true);
    }

    private float dt;
    Color c1, c2;
	void Update(){
		if (changeColor){
			// dt grows by frame time, so the tint goes from grey to the skin colour in about one
			// second. It is reset to 0 for the next show.
			dt +=Time.deltaTime*1f;
			card.GetComponent<tk2dSprite>().color = Color.Lerp(c1, c2, dt);
			if (dt >=1){
				dt = 0;
				changeColor = false;
			}

		}
	}

}
