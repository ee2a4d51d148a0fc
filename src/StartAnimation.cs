/*
 * Slides the shop, settings and start buttons back to their resting places after pushing them off,
 * while the title plays its own intro.
 */
using UnityEngine;

public class StartAnimation : MonoBehaviour
{

    public GameObject bg, btnSettings, btnShop, btnStart;
    public TitleBehaviour title;
    float shopY, setY, startX;
    void Start()
    {
    }

    public void showAnimation()
    {
        // Resting positions must be read before the Translate calls below, which move the buttons
        // 4 units down or 5 units left.
        shopY = btnShop.transform.localPosition.y;
        setY = btnSettings.transform.localPosition.y;
        startX = btnStart.transform.localPosition.x;
        btnShop.transform.Translate(0, -4, 0);
        btnSettings.transform.Translate(0, -4, 0);
        btnStart.transform.Translate(-5, 0, 0);
        title.showTitle();
        var baseDelay = 0.5f;
        float needDelay = 0.5f;
        // With needDelay 0.5, the buttons start at 1.0s, 1.125s and 1.5s, each taking 0.5s with an
        // overshooting ease.
        LeanTween.moveLocalY(btnShop, shopY, 0.5f).setDelay(baseDelay * 1 + needDelay).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalY(btnSettings, setY, 0.5f).setDelay(baseDelay * 1.25f + needDelay).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveLocalX(btnStart, startX, 0.5f).setDelay(baseDelay * 2 + needDelay).setEase(LeanTweenType.easeOutBack);
    }

    void Update()
    {
    }
}
