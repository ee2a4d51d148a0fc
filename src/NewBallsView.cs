/*
 * Spins a reel of ball views until a chosen ball settles at the centre. showBalls creates one
 * CharacterView per material, spaced dx apart from x 3, and picks the target id. Update moves
 * every ball left by speed, wraps balls past -5 to the end of the row, and multiplies speed by
 * acc. The first time the target passes near x 5 at constant speed, its x is stored. The whole
 * view is then tweened by minus that x, and onBallStop hides the ball and notifies ancestors.
 */
using UnityEngine;

public class NewBallsView : MonoBehaviour {

    public Transform character;
    Transform[] obj;
    const float dx = 1f;
    int newBall;    

    float speed = 0.5f;
    float acc = 0.98f;
    float finishX = -1;

    // Use this for initialization
    void Start () 
    {
        showBalls();
	}

    void showBalls()
    {
        int count = WorldBehaviour.Instance.totalMaterials;
        obj = new Transform[count];
        for(int i = 0; i < count; i++)
        {
            Transform ball = Instantiate(character);
            ball.SetParent(transform);
            ball.GetComponent<CharacterView>().init(i);
            ball.name = "ball"+i;
            obj[i] = ball;

            Vector3 p = new Vector3(dx * i + 3, 0, 0);
            ball.localPosition = p;
        }
        newBall = GameModel.GetInstance().getRandomCharID();
    }

    void Update()
    {
        if (obj!= null)
        {
            if(finishX < 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    SpriteUtil.setX(obj[i], obj[i].localPosition.x - speed);
                    if (obj[i].localPosition.x < -5)
                    {
                        // Adding dx times the count keeps the row contiguous after wrapping.
                        SpriteUtil.setX(obj[i], obj[i].localPosition.x + dx * obj.Length);
                    }

                    // Stopping is only checked after acc becomes 1, so the ball is chosen at
                    // constant speed.
                    if (acc == 1 && i == newBall)
                    {
                        if (Mathf.Abs(obj[i].localPosition.x - 5f) < 0.21f)
                        {
                            finishX = obj[i].localPosition.x;
                        }
                    }
                }
                speed *= acc;

                // Starting at 0.5 and multiplying by 0.98 each frame, speed falls to 0.2 after 46
                // frames. From then on it stays constant.
                if(speed <= 0.2f && acc == 0.98f)
                {
                    acc = 1;
                }
            } else if (finishX > 0)
            {
                LeanTween.moveLocalX(gameObject, -finishX, 3).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack).setOnComplete(onBallStop);
                // Setting finishX to 0 makes neither branch run again, so the final tween starts
                // only once.
                finishX = 0;
            }

            for (int i = 0; i < obj.Length; i++)
            {
                // Scale peaks at 1.4 at the centre and drops by 0.6 per unit of distance. For
                // example, distance 1 gives 0.8, and distances past about 2.33 give 0.
                float s = Mathf.Clamp(1.4f - Mathf.Abs((obj[i].localPosition.x) + transform.localPosition.x) * 0.6f, 0, 2);
                SpriteUtil.setScaleXY(obj[i], s, s);
            }
        }
    }

    void onBallStop()
    {
        obj[newBall].GetComponent<CharacterView>().hideBall();
        SendMessageUpwards("showBallAnimation");
    }


}
