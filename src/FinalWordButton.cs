using TMPro;
using UnityEngine;

public class FinalWordButton : MonoBehaviour
{
    public GameObject coins;
    public GameObject coins_off;
    public TextMeshPro label;

	void Start () 
    {
        WordsManager wordsMambager = GameModel.GetInstance().wordsManager;
        label.text = wordsMambager.GetWord();
        // The button is clickable and coins look lit only once the word is completed.
        GetComponent<tk2dButton>().enabled = wordsMambager.WordCompleted;
        coins.SetActive(wordsMambager.WordCompleted);
        coins_off.SetActive(!wordsMambager.WordCompleted);

        Debug.Log(wordsMambager.WordCompleted);
	}

	void Update () 
    {
		
	}
}
