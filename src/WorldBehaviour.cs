/*
 * Holds the ball catalogue the shop reads and maps skin numbers to slots; it also spawns obstacles
 * and jewels along pipes. Instance finds the scene's WorldBehaviour on first access and caches it.
 * collideEnter and collideExit set the background volume around the first obstacle. The exit also
 * hides the tutorial help when Tutorial.State is "wait".
 */
using FTRuntime;
using UnityEngine;
using System.Collections.Generic;

public class WorldBehaviour : MonoBehaviour
{

    public BallStruct[] balls;
    private static WorldBehaviour instance;
    public Transform avatar;
    public Player player;
    private string prevItemType;
    private int coinTimer = 3;

    public static WorldBehaviour Instance
    {
        get
        {
            // If no WorldBehaviour exists, the lookup repeats on every access and returns null.
            if (instance == null)
            {
                instance = FindObjectOfType<WorldBehaviour>();
            }
            return instance;
        }
    }

    public enum CardTypes
    {
        stat = 0,
        anim = 1,
        forvideo = 2,
        facebook = 3,
        instagram = 4,
        dailyreward = 5
    }

    [System.Serializable]
    public struct BallStruct
    {
        public int skin;
        public Material material;
        public Color color;
        public SwfClipAsset card;
        public string greyImg;
        public Vector2 offset;
        public CardTypes type;

        /// <summary>
        /// Static and animated cards count as for money; getSkinListForRandom filters on this.
        /// </summary>
        public bool forMoney
        {
            get
            {
                return type == CardTypes.stat || type == CardTypes.anim;
            }
        }

        public bool isStatic
        {
            get
            {
                return type == CardTypes.stat;
            }
        }
    }

    public int totalMaterials
    {
        get
        {
            return balls.Length;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    void collideExit(bool firstObstacle)
    {
        if (firstObstacle)
        {
            if (Tutorial.State == "wait")
            {
                // The help hides 0.2s after leaving the first obstacle.
                LeanTween.delayedCall(0.2f, () =>
                {
                    GUIManager.Instance.tutorial.hideHelp();
                });
            }

            GameAudio.Instance.bgVolume = 1;
        }
    }

    void collideEnter(bool firstObstacle)
    {
        if (firstObstacle)
        {
            GameAudio.Instance.bgVolume = -1;
        }
    }

    public void generateItems(Pipe pipe)
    {
        // A type is always drawn from TYPES first. Once Score is over 12 it is replaced by a draw
        // from TYPES_AFTER_12, and while the tutorial has not been shown "twoway" overrides both.
        string type = ItemStatic.TYPES[UnityEngine.Random.Range(0, ItemStatic.TYPES.Length)];
        if (GameModel.GetInstance().Score > 12)
        {
            type = ItemStatic.TYPES_AFTER_12[UnityEngine.Random.Range(0, ItemStatic.TYPES_AFTER_12.Length)];
        }
        if (!PrefsManager.tutorialShowed())
        {
            type = "twoway";
        }

        PipeItem item = PrefabsManager.Instance.getBlock(type);

        item.enabledColliders();
        item.Position(pipe);
        prevItemType = type;
    }

    public void generateJewel(Pipe pipe)
    {
        // coinTimer starts at 3, so the first spawn happens on the third call. After that, normal
        // mode resets it to 1 (a spawn every call) and minigame mode resets it to 2 (a spawn every
        // second call).
        if ((coinTimer -= 1) == 0)
        {
            coinTimer = 1;
            int jewelCount = 1;
            float angleAdd = 0;
            float divisor = 1;
            if (!GameModel.GetInstance().isMinigame)
            {
                var type = GameModel.GetInstance().wordsManager.GetItemType();
                PipeItem item = PrefabsManager.Instance.getBlock(type);
                float segmentAngle = 360f / pipe.pipeSegmentCount;
                // Normal mode places one item, of the type chosen by wordsManager, at
                // CurveSegmentCount (divisor 1) and angle 0.
                item.Position(pipe, pipe.CurveSegmentCount / divisor, segmentAngle * angleAdd);
            }
            else
            {
                coinTimer = 2;
                jewelCount = 5;
                angleAdd = 7.2f;
                divisor = 5;
                // Places three rows of four jewels, since j runs from 1 to 4. The rows sit at 1/5,
                // 2/5 and 3/5 of CurveSegmentCount, at angles of j * 7.2 segment widths. For
                // example, 20 segments give 18 degrees each, so the angles are 129.6, 259.2, 388.8
                // and 518.4 degrees.
                for (int i = 1; i <= 3; i++)
                {
                    for (int j = 1; j < jewelCount; j++)
                    {
                        PipeItem item = PrefabsManager.Instance.getBlock("jewel");
                        float segmentAngle = 360f / pipe.pipeSegmentCount;
                        item.Position(pipe, pipe.CurveSegmentCount * i / divisor, segmentAngle * j * angleAdd);
                    }
                }
            }
        }
    }

    public BallStruct getSkin(int n)
    {
        for (int i = 0; i < balls.Length; i++)
        {
            if (balls[i].skin == n)
            {
                return balls[i];
            }
        }
        // A missing skin logs an error and falls back to the first ball.
        Debug.LogError("Skin number " + n + " missing!");
        return balls[0];
    }

    public int getPos(int skin)
    {
        for (var i = 0; i < balls.Length; i++)
        {
            if (balls[i].skin == skin)
            {
                return i;
            }
        }
        // A skin that is not found returns 0, the same result as a match in the first slot.
        return 0;
    }

    public List<int> getSkinListForRandom()
    {
        var result = new List<int>();
        for (var i = 0; i < balls.Length; i++)
        {
            if (balls[i].forMoney)
            {
                result.Add(balls[i].skin);
            }
        }
        // The for-money skins are shuffled, so callers get them in random order.
        ArrayUtil.shuffleList(result);
        return result;
    }

    public int getDailyBall()
    {
        for (int i = 0; i < balls.Length; i++)
        {
            if (balls[i].type == CardTypes.dailyreward)
            {
                return balls[i].skin;
            }
        }
        // Without a dailyreward card, this returns skin number 1, which is a skin and not a slot
        // index.
        return 1;
    }
}
