/*
 * Sets a card's fire icon by tier. stat gets the bronze sprite with an orange flame left idle,
 * anim gets the silver sprite with the flame playing, and any other type gets the gold sprite with
 * a bluish flame playing. Awake needs a child named "fire" that carries a tk2dSpriteAnimator.
 */
using UnityEngine;

public class CardIconBehaviour : MonoBehaviour
{
    private tk2dSprite sprite;
    private tk2dSpriteAnimator anim;
    // Use this for initialization
    void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
        anim = transform.Find("fire").GetComponent<tk2dSpriteAnimator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(WorldBehaviour.CardTypes type)
    {
        if (type == WorldBehaviour.CardTypes.stat)
        {
            sprite.SetSprite("firefootbronze");
            anim.Sprite.color = new Color(236/255f, 172/255f, 52/255f);
    
        }
        else if (type == WorldBehaviour.CardTypes.anim)
        {
            sprite.SetSprite("firefootsilver");
            anim.Sprite.color = new Color(236/255f, 172/255f, 52/255f);
            anim.Play();
        }
        else
        {
            sprite.SetSprite("firefootgold");
            anim.Sprite.color = new Color(150/255f, 171/255f, 1);
            anim.Play();
        }
    }

}
