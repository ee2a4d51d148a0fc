/*
 * Drives the PrizeCell reel. setActive gets the prize index from PrizeManager, resets the speed
 * and stop counter, and initialises each cell with its coin value, flagging the prize cell. Update
 * lowers smoothValue by 0.001 per frame from 0.246 until it is no longer above -0.01. It then
 * counts stopTimer down, and after that it zeroes the speed and shows the prize cell. Every cell
 * is moved each frame by smoothValue.
 */
using UnityEngine;

public class PrizeList : MonoBehaviour
{
    
    public Transform[] prizecell;
    int prize;
    float smoothValue = 0.246f;
    int stopTimer = 10;
    [HideInInspector]
    public bool firstRun = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float f = -0.05f;
        if (smoothValue > -0.01f && stopTimer == 10)
        {
            smoothValue = Mathf.Clamp(smoothValue - 0.001f, f, 1);
                       
        }
        else
        {
            // The post-decrement equals 0 on the eleventh frame after easing ends. stopTimer then
            // keeps going negative, so showPrize runs only once.
            if (stopTimer-- == 0)
            {
                smoothValue = 0;
                showPrize();
            }
        }
        if (smoothValue >= f)
        {
            for (int i = 0; i < prizecell.Length; i++)
            {
                PrizeCell p = prizecell[i].GetComponent<PrizeCell>();
                p.move(smoothValue);
            }
        }
    }

    void showPrize()
    {
        prizecell[prize].GetComponent<PrizeCell>().show();
    }

    public void setActive()
    {
        gameObject.SetActive(true);
        prize = PrizeManager.Instance.prize.getPrizeNumber(firstRun);
        smoothValue = 0.246f;
        stopTimer = 10;
        for (int i = 0; i < prizecell.Length; i++)
        {
            PrizeCell p = prizecell[i].GetComponent<PrizeCell>();
            p.init(Options.PRIZE_COINS_VALUE[i], 4, i);
            p.isPrize = (i == prize);
        }
        // Swapping positions with cell 6 makes the prize cell start where cell 6 was placed,
        // whichever index it has.
        Vector3 v = prizecell[6].localPosition;
        prizecell[6].localPosition = prizecell[prize].localPosition;
        prizecell[prize].localPosition = v;

    }

    void finishCellAnimation()
    {       
        gameObject.SetActive(false);
        SendMessageUpwards("showPrizeButton", prize);
    }
}
