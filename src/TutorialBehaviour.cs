/*
 * Moves the tutorial through string states in Tutorial.State. showHelp sets READ, then "wait" a
 * second later. While in "wait", WorldBehaviour.collideExit calls hideHelp on the first obstacle,
 * which sets "go". hideTutorial sets "finish", after which the help methods change nothing.
 */
using UnityEngine;

public class TutorialBehaviour : MonoBehaviour
{

    public GameObject message, finalMessage;
    public Player player;

    void Start()
    {

    }

    void Update()
    {
    }

    void finishRead()
    {
        if (Tutorial.State != "finish")
        {
            Tutorial.State = "wait";
        }
    }

    public void showHelp()
    {
        if (Tutorial.State != "finish")
        {
            Tutorial.State = Tutorial.READ;
            LeanTween.delayedCall(1.0f, finishRead);
            message.SetActive(true);
        }
    }

    public void hideHelp()
    {
        if (Tutorial.State != "finish")
        {
            Tutorial.State = "go";

            player.tutorialDistance = -1000;
            message.SetActive(false);
            // The closing message is shown only once BallCollider.OBSTACLE_NUMBER is above 3.
            if (BallCollider.OBSTACLE_NUMBER > 3)
            {
                finalMessage.SetActive(true);
            }
        }
    }

    public void hideTutorial()
    {
        Tutorial.State = "finish";
        GameModel.GetInstance().resetScore();
        // The prefs write, deactivation and sound fade happen only while the object is active. A
        // second call therefore just resets the score and shows the label.
        if (gameObject.activeSelf)
        {
            PrefsManager.finishTutorial();
            gameObject.SetActive(false);
            SoundManager.FadeInLoopSound(GameAudio.Instance.roll);
        }
        GUIManager.Instance.lblScore.GetComponent<ScoreLabel>().show();
    }

    public void resetDistance()
    {
        player.resetDistance();
    }

    public void show(bool b)
    {
        gameObject.SetActive(b);
    }
}
