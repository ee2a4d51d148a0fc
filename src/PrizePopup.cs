/*
 * Runs the prize reveal. show stores firstRun on the list and resets the particles and coin label,
 * and enabling the object makes OnEnable start the list. When the list calls showPrizeButton, the
 * prize is recorded and a button with its image drops in. openPrize pulses the button, then
 * showParticles shows and collects the reward. After the coin label flies off,
 * finishPrizeAnimation notifies the final view and hides the popup.
 */
using UnityEngine;

public class PrizePopup : MonoBehaviour
{

    public PrizeList prizeList;
    public GameObject btnPrize;
	public UnityEngine.ParticleSystem particle;
    public GameObject lblCoins;
    public GameObject bg;
    GameModel gameModel;
    public FinalView finalPopup;    
    int num = 0;
    // Use this for initialization
    void Awake()
    {
        gameModel = GameModel.GetInstance();
        // The button stays disabled until its drop tween finishes, so it can't be pressed
        // mid-animation.
        btnPrize.GetComponent<tk2dButton>().enabled = false;
    }
    void Start()
    {
    }

    void OnEnable()
    {
        prizeList.setActive();
    }

    void showPrizeButton(int prize)
    {     
        btnPrize.SetActive(true);
        SpriteUtil.setY(btnPrize.transform, -0.5f);
        SpriteUtil.setScaleXY(btnPrize.transform, 1, 1);
        PrizeManager.Instance.prize.setReward(prize);
        // num is 1-based: prize 0 shows image "1" and later plays prizes[0].
        num = prize+1;
		SpriteUtil.updateImage(btnPrize.transform, num+"");
        LeanTween.moveLocalY(btnPrize, -1.8f, 0.5f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
            {
                btnPrize.GetComponent<tk2dButton>().enabled = true;
                SoundManager.PlaySound(SoundManager.GameAudio.padenie_sverhu);
            });
        // After 0.4 s the button squashes to 1.2 by 0.8 and back once, as a landing bounce.
        LeanTween.scale(btnPrize, new Vector3(1.2f, 0.8f, 1), 0.2f).setDelay(0.4f).setLoopPingPong(1);

    }

    void prizeAnimation()
    {
        SoundManager.PlaySound(SoundManager.GameAudio.prizes[num-1]);
        LeanTween.scale(btnPrize, new Vector3(0.97f, 0.97f, 1), 0.1f).setEase(LeanTweenType.notUsed);
        LeanTween.scale(btnPrize, new Vector3(0.93f, 0.93f, 1), 0.1f).setDelay(0.1f).setEase(LeanTweenType.notUsed).setLoopPingPong(3).setOnComplete(()=>
            {
                LeanTween.scale(btnPrize, new Vector3(1.3f, 1.3f, 1), 0.1f).setOnComplete(showParticles).setEase(LeanTweenType.notUsed);
            });
    }

    void showParticles()
    {
        int coins = PrizeManager.Instance.prize.getReward();        
        SpriteUtil.updateText(lblCoins.transform, "+"+coins);
        PrizeManager.Instance.collectReward();
        SoundManager.PlaySound(SoundManager.GameAudio.vzryv_priza);
        SoundManager.PlaySound(SoundManager.GameAudio.coin_move_up);

        btnPrize.SetActive(false);
        particle.gameObject.SetActive(true);
        lblCoins.SetActive(true);        
		LeanTween.moveLocal(lblCoins, new Vector3(1.09f, 1.91f, 2), 0.5f).setEase(LeanTweenType.easeInBack).setDelay(1.5f).setOnComplete(()=>
			{
				finishPrizeAnimation();
			});
    }

    private void finishPrizeAnimation()
    {
		finalPopup.prizeClaimed();
		SoundManager.PlaySound(SoundManager.GameAudio.collect_coin);
		gameObject.SetActive(false);
    }

    void openPrize()
    {
        prizeAnimation();
        // Disabling the button right after the press keeps the reveal from being started twice.
        btnPrize.GetComponent<tk2dButton>().enabled = false;

    }

    public void show(bool firstRun)
    {
        // This must come before SetActive, because OnEnable immediately calls setActive, which
        // reads firstRun.
        prizeList.firstRun = firstRun;
        gameObject.SetActive(true);
		particle.gameObject.SetActive(false);
        SpriteUtil.setXY(lblCoins.transform, 0.34f, 0);
        lblCoins.SetActive(false);
    }
}
