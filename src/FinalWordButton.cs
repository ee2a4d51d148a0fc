/*
 * Shows the current word and, only when it is completed, enables the button and the lit coins;
 * otherwise it shows the dimmed coins. All of this is read once in Start.
 */
using TMPro;
using UnityEngine;

public class FinalWordButton : MonoBehaviour
{
    public GameObject coins;
    public GameObject coins_off;
    public TextMeshPro label;

	void Start () 
    {
        WordsManager wordsManager = GameModel.GetInstance().wordsManager;
        label.text = wordsManager.GetWord();
        GetComponent<tk2dButton>().enabled = wordsManager.WordCompleted;
        coins.SetActive(wordsManager.WordCompleted);
        coins_off.SetActive(!wordsManager.WordCompleted);

        Debug.Log(wordsManager.WordCompleted);
	}

	void Update () 
    {
		
	}
}
