/*
 * Reward burst. show sets "+amount", plays the burst sound, then after 1.5s moves the coin label
 * from a fixed start to the upper right over 0.5s. Only when that tween completes are crystals
 * added, the UI re-enabled, the object hidden and AnimationComplete raised.
 */
using System;
using System.Timers;
using TMPro;
using UnityEngine;

public class CoinAnimation : MonoBehaviour
{
    public event Action AnimationComplete;
    public ParticleSystem particle;

    public GameObject lblCoins;
    public TextMeshPro coinsText;

    void Start()
    { 
    }

    void setCoinsAmount(int n)
    {
        coinsText.text = "+" + n;
    }

    void Update()
    {
    }

    public void show(int _amount)
    {
        setCoinsAmount(_amount);
        SoundManager.PlaySound(SoundManager.GameAudio.vzryv_priza);
        gameObject.SetActive(true);
        // Resetting the start position lets show run again after an earlier run left the label at
        // its target.
        lblCoins.transform.localPosition = new Vector3(0.34f, 0, -4);
        LeanTween.moveLocal(lblCoins, new Vector3(1.3f,1.1f, -4), 0.5f).setEase(LeanTweenType.easeInBack).setDelay(1.5f).setOnComplete(() =>
        {
            SoundManager.PlaySound(SoundManager.GameAudio.collect_coin);
            SpriteUtil.enableUI(true);
            gameObject.SetActive(false);
            GameModel.GetInstance().addCrystals(_amount);
            // Guards against raising the event with no subscribers, which would throw.
            if(AnimationComplete != null)
            {
                AnimationComplete();
            }
        });
    }
}
