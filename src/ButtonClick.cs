/*
 * Plays the assigned clip whenever the sibling tk2dButton is pressed, and unsubscribes on destroy.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    public AudioClip sound;
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += click;
    }

    private void click(tk2dButton _button)
    {
        SoundManager.PlaySound(sound);
    }
    
    private void OnDestroy()
    {
        gameObject.GetComponent<tk2dButton>().ButtonPressedEvent -= click;
    }
}
