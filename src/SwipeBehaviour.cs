/*
 * Scrolls the content child vertically by touch or mouse drag. A press inside the object's
 * BoxCollider2D starts a drag in which content's y follows the pointer. On release, the content
 * either tweens back inside minYPos..maxYPos or keeps a fling speed that Update decays each frame.
 * Other components on the same GameObject receive moveSwipe on each drag frame and swipeEnd with
 * the swipe vector on release.
 */
using UnityEngine;

public class SwipeBehaviour : MonoBehaviour
{
    private Transform content;
    /// <summary>
    /// DetectSwipe is skipped while this is true; onComplete clears it.
    /// </summary>
    private bool move = false;
    public Camera cam;
    public float minSwipeLength = 10f;
    Vector2 touchDelta;
    bool startTouch = false;
    Rect bounds;
    public float pageWidth = 0;
    /// <summary>
    /// Counts the frames the current drag has lasted and is used to turn swipe length into a fling
    /// speed.
    /// </summary>
    int timer = 0;
    public float minYPos, maxYPos;
    float smoothSpeed = 0f;
    float swipeSmoothFactor = 0.075f;

    // Use this for initialization
    void Start()
    {
        content = transform.Find("content");
    }

    void onComplete()
    {
        move = false;
    }

    // Update is called once per frame
    void Update()
    {
        // For a fling, the speed is added to y, the result is clamped to the limits, and the speed
        // eases toward zero by 7.5% per frame until it drops under 0.01.
        if (Mathf.Abs(smoothSpeed) > 0.01f)
        {
            var y = content.localPosition.y + smoothSpeed;
            SpriteUtil.setY(content, Mathf.Clamp(y, minYPos, maxYPos));
            smoothSpeed = Mathf.Lerp(smoothSpeed, 0f, swipeSmoothFactor);
        }

        if (!move)
        {
            DetectSwipe();
        }
    }

    private Vector2 firstPressPos, secondPressPos, currentSwipe;
    private Vector3 contentPosition;

    void hitBounds(Vector2 position)
    {
        startTouch = false;
        // Bounds are built once, on first use, from the collider's offset and size in world units.
        // A width of 0 means they are not built yet.
        if (bounds.width == 0)
        {
            BoxCollider2D b = GetComponent<BoxCollider2D>();
            var boundsPos = transform.TransformPoint(b.offset);
            bounds = new Rect(boundsPos.x - b.size.x / 2, boundsPos.y - b.size.y / 2, b.size.x, b.size.y);
        }
        // Only a press inside the bounds starts a drag, and content's position at that moment is
        // the base that moveContent offsets from.
        if (bounds.Contains(cam.ScreenToWorldPoint(position)))
        {
            startTouch = true;
            contentPosition = content.transform.localPosition;
        }
        timer = 0;
    }

    void moveContent()
    {
        Vector3 first = cam.ScreenToWorldPoint(firstPressPos);
        Vector3 second = cam.ScreenToWorldPoint(secondPressPos);

        // Content moves by the pointer's world-space offset from the press. For example, dragging
        // 2 units up raises y by 2 from its value at the press.
        var newY = contentPosition.y - (first.y - second.y);
        Vector3 v3 = content.transform.localPosition;
        v3.y = newY;
        content.transform.localPosition = v3;
        SendMessage("moveSwipe");
        timer++;
    }

    void moveContentTo(float pos)
    {
        // Duration is distance divided by 10, so being 3 units out of range takes 0.3s.
        var time = Mathf.Abs((content.localPosition.y - pos) / 10);
        LeanTween.moveLocalY(content.gameObject, pos, time).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutSine);
    }

    void checkSwipeDirection()
    {
        SendMessage("swipeEnd", currentSwipe);
        startTouch = false;
        if (content.localPosition.y < minYPos)
        {
            moveContentTo(minYPos);
        }
        else if (content.localPosition.y > maxYPos)
        {
            moveContentTo(maxYPos);
        }
        else
        {
            // Example: a 300-pixel swipe over 10 drag frames gives 0.3 units per frame. The
            // release frame also runs moveContent, so timer is at least 1 here.
            smoothSpeed = (currentSwipe.y / timer) * 0.01f;
        }
    }

    public void DetectSwipe()
    {
        // Only the first touch is tracked; the mouse path runs only when there are no touches.
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
                hitBounds(firstPressPos);
            }
            // This runs on the press frame too, so timer is already 1 after the first frame of a
            // drag.
            if (startTouch)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                moveContent();
            }
            if (t.phase == TouchPhase.Ended)
            {
                if (startTouch)
                {
                    secondPressPos = new Vector2(t.position.x, t.position.y);
                    currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                    checkSwipeDirection();
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                hitBounds(firstPressPos);
            }
            if (startTouch)
            {
                // The mouse path sets currentSwipe only on release.
                secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                moveContent();
            }
            if (Input.GetMouseButtonUp(0) && startTouch)
            {
                secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                checkSwipeDirection();
            }
        }
    }
}
