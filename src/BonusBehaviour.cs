/*
 * Drives one day tile in the daily-bonus strip. Start fills in the localized day label and the
 * coin amount taken from DailyBonusManager.REWARD. initBonus is called by name from
 * DailyBonusBehaviour.show with the index of today's bonus, and each tile decides from that
 * whether it is past, current or future. Each tile then grows in from zero scale, starting a
 * little later than the tile before it.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using UnityEngine.UI;
using TMPro;

public class BonusBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Zero-based index into DailyBonusManager.REWARD; the label shows it plus one, so index 0
	/// reads as day 1.
	/// </summary>
	public int		dayNum;
	public 	GameObject sprOn;
	public 	GameObject sprOff;
	public 	GameObject sprCheck;
	public 	GameObject sprOver;
	public 	GameObject sprBall;
	public 	GameObject sprCoins;
	public 	TextMeshPro 		lblDay;
	public 	TextMeshPro		lblAmount;
	private DailyBonusManager dailyBonus;
	
	void Start () {
		
		dailyBonus 		= GameModel.GetInstance().dailyBonus;
		
		setFont(GameModel.GetInstance().locale.CurrentLocale);
		
		lblDay.text 	= GameModel.GetInstance().locale.textByKey("day") + " " + (dayNum + 1);
		lblAmount.text 	= "" + DailyBonusManager.REWARD[dayNum];
	}
	
	void setFont(string _loc) {
		
		// Only the exact strings "japanese" and "chinese" select the ideographic font, and any
		// other value falls to font_abc. Only lblDay gets a font here.
		if(_loc == "japanese" || _loc == "chinese"){
			lblDay.font = GUIManager.Instance.font_ierogliph;
		}
		else {
			lblDay.font 	= GUIManager.Instance.font_abc;
		}
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Example with b = 2: tiles 0 and 1 show their check and over sprites, tile 2 pulses sprOn
	/// with a white label, and tiles 3 and up show none of these.
	/// </summary>
	void initBonus(int b) {
		sprOn.SetActive(b == dayNum);
		sprCheck.SetActive(b > dayNum);
		sprOver.SetActive(b > dayNum);
		if(b == dayNum){
			LeanTween.alpha(sprOn, 0.5f, 0.5f).setLoopPingPong().setSprite(sprOn.GetComponent<tk2dSprite>());
			lblDay.color = Color.white;
		}
		// Tile index 5 shows the ball instead of coins only while a ball is available, which
		// matches the branch in DailyBonusBehaviour.collectBonus.
		if(dayNum == 5 && GameModel.GetInstance().dailyBonus.ballAvailable()) {
			sprCoins.SetActive(false);
			sprBall.SetActive(true);
		}
		else {
			sprCoins.SetActive(true);
			sprBall.SetActive(false);
		}
		
		SpriteUtil.setScaleXY(transform, 0, 0);
		
		// Tiles start 0.2 s apart after DailyBonusManager.DELAY, so tile 3 starts at DELAY + 0.6.
		LeanTween.scale(gameObject, new Vector3(1.7f, 1.7f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack)
			.setDelay(dayNum * 0.2f + DailyBonusManager.DELAY);
	}
}
