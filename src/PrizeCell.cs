/*
 * One cell in the prize reel. init resets the cell to its Awake position, sets a 1-based icon, a
 * black tint and the coin label, and places it at x = pos * 2 + d. move shifts it left, wraps it,
 * and derives height and scale from its distance to the centre. show starts Update's fade to
 * white, which sends finishCellAnimation upwards when done. checkPrize reports whether this is the
 * prize cell and it sits within 0.05 of the centre.
 */
using UnityEngine;
using TMPro;

public class PrizeCell : MonoBehaviour
{

    public tk2dSprite icon;
    public TextMeshPro label;
    public tk2dSprite back;
    float iconY;
    int coins;
    public bool isPrize = false;
    float labelY;
    Vector3 localPos;
    int position;
    bool changeColor = false;
    void Awake()
    {
        localPos = transform.localPosition;
    }
    // Use this for initialization
    void Start()
    {
        iconY = icon.transform.localPosition.y;
        labelY = label.transform.localPosition.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (changeColor)
        {
            icon.color = Color.Lerp(icon.color, Color.white, 0.1f);
            // Comparing the formatted strings ends the fade once the colour rounds to white. With
            // 10% steps from black, that takes roughly 70 frames rather than waiting for exact
            // equality.
            if (icon.color.ToString() == Color.white.ToString()){
                SendMessageUpwards("finishCellAnimation");
                changeColor = false;
            }
        }
    }

    public void init( int _value, float d, int _pos)
    {
        transform.localPosition = localPos;
        coins = _value;
        icon.SetSprite("" + (_pos + 1));
        icon.color = Color.black;
        label.gameObject.SetActive(true);
        label.text = "" + coins;
        // With d = 4, as PrizeList passes, cell 0 starts at x 4 and cell 3 at x 10.
        SpriteUtil.setXY(transform, _pos * 2 + d, 0);
        position = _pos;        
    }

    public void changeBG(bool b)
    {
        back.SetSprite(b ? "bar2" : "bar1");
        // Selecting the "bar2" background lowers the icon and label by 0.02 from the heights read
        // in Start.
        float off = 0.02f;
        if (b)
        {
            SpriteUtil.setY(icon.transform, iconY - off);
            SpriteUtil.setY(label.transform, labelY - off);
        }
        else
        {
            SpriteUtil.setY(icon.transform, iconY);
            SpriteUtil.setY(label.transform, labelY);
        }
    }

    public void show()
    {
        changeColor = true;
        label.transform.parent.gameObject.SetActive(false);
        SpriteUtil.setX(transform, 0);
        SpriteUtil.setScaleXY(transform, 1, 1);        
    }

    void showButton()
    {
        LeanTween.moveLocalY(gameObject, -5, 0.35f).setDelay(0.5f).setEase(LeanTweenType.easeInCirc);
        SendMessageUpwards("finishCellAnimation");            
    }

    public bool checkPrize()
    {
        float distance = transform.localPosition.x;
        if (Mathf.Abs(distance) <= 0.05f && isPrize)
        {
            return true;
        }
        return false;
    }

    public void move(float speed)
    {
        float distance = transform.localPosition.x - speed;
        if (distance < -5)
        {
            // A cell leaving past -5 reappears 14 units to the right, near x 9.
            distance += 14;
        }
        // Distance 0 gives height 0.5 and scale 1. Distance 2 gives y 0.6, height 0.1 and scale
        // 0.6. Distance 5 or more gives height -0.5 and scale 0.
        float y = Mathf.Clamp(1 - Mathf.Abs(distance * 0.2f), 0, 1.5f);
        float h = y - 0.5f;
        SpriteUtil.setXY(transform, distance, h);
        float s = Mathf.Clamp(y, 0, 1);
        SpriteUtil.setScaleXY(transform, s, s);

    }
}
