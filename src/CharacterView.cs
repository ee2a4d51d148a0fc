/*
 * One tile in the character picker. init(n) looks up skin n and, when it is owned, shows the
 * sphere and its card art, either a static sprite or a Swf clip shifted by the skin's offset. An
 * unbought skin gets a grey locked look, and for skins sold for money, press and release hooks
 * open a video ad popup. Skin 0 is the random pick with an animated colour background, and Update
 * spins the sphere and plays or stops the clip.
 */
using UnityEngine;
using TMPro;

public class CharacterView : MonoBehaviour
{
	public Material rndMaterial;
    public Renderer sphera;
    public FTRuntime.SwfClipController clip;
    public LocalizedLabel lblName;
    public TextMeshPro lblCost;
    public tk2dSprite sprGrey;
    public GameObject bggrey;
	public GameObject bg;
	public GameObject rndBg;
	public tk2dSprite sprStaticImage;
    private int idx;
    public int Idx { get { return idx; } }
    private GameModel gameModel;
    public bool rotate = false;

    private Vector3 pointerpos;
    
	public void init(int n)
	{
        idx = n;

	    WorldBehaviour.BallStruct ballStruct = WorldBehaviour.Instance.getSkin(n);
		sphera.material = ballStruct.material;
	    gameModel = GameModel.GetInstance();
	    if (ballStruct.skin != 0)
	        lblName.setKey(string.Empty);
	    else
	    {
	        // Only skin 0 gets a name key, built from n - 1; every other skin gets a blank label.
	        lblName.setKey("char" + (n - 1).ToString());
	    }
	    lblCost.text = ItemStatic.COST + string.Empty;

	    sprStaticImage.gameObject.SetActive(false);
        clip.gameObject.SetActive(false);

		// Locked when a real skin (id above 0) has 0 in boughtchars; skin 0 is never locked.
		if (ballStruct.skin > 0 && gameModel.boughtchars[ballStruct.skin] == 0)
        {
            bg.SetActive(false);
            sphera.gameObject.SetActive(false);
            clip.gameObject.SetActive(false);
            bggrey.SetActive(true);
            if (ballStruct.forMoney)
            {
	            // Handlers are added only for money skins, but OnDestroy removes them every time;
	            // removing a delegate that was never added does nothing in C#.
	            bggrey.GetComponent<tk2dButton>().ButtonDownEvent += onButtonDown;
	            bggrey.GetComponent<tk2dButton>().ButtonUpEvent += onButtonUp;
            }
            
	        if (ballStruct.isStatic)
	        {
	        	sprStaticImage.gameObject.SetActive(true);
	        	sprStaticImage.SetSprite("card" + ballStruct.skin + "_off");
		        FixPosition(sprStaticImage.transform,ballStruct.offset);
		        sprGrey.GetComponent<Renderer>().enabled = false;
			}
	        else
			{
		        sprGrey.SetSprite(ballStruct.greyImg);
			}
            // Skins not sold for money hide the whole price tag through its parent.
            if (!ballStruct.forMoney)
                lblCost.transform.parent.gameObject.SetActive(false);
        }
        else
        {
	        bggrey.SetActive(false);
            sphera.gameObject.SetActive(true);
            bg.SetActive(true);
            if (ballStruct.skin > 0)
            {
	            if (ballStruct.isStatic)
	            {
		            sprStaticImage.gameObject.SetActive(true);
		            sprStaticImage.SetSprite("card" + ballStruct.skin);
		            FixPosition(sprStaticImage.transform,ballStruct.offset);
	            }
	            else
	            {
		            clip.gameObject.SetActive(true);
		            clip.clip.clip = ballStruct.card;
		            FixPosition(clip.transform, ballStruct.offset);
	            }
				
	            bg.GetComponent<tk2dSprite>().color = ballStruct.color;
            }
        }

        // Runs after both branches, so for skin 0 it overrides whatever clip state they set.
        if (ballStruct.skin == 0)
        {
	        bg.GetComponent<ColorAnimation>().enabled = true;
            clip.gameObject.SetActive(false);
            SpriteUtil.setY(lblName.transform, -4.45f);
            rndBg.SetActive(true);
        }

    }

	/// <summary>
	/// Adds the offset to local x and y and leaves z alone: (0, 1, 0) with offset (0.2, -0.5)
	/// becomes (0.2, 0.5, 0).
	/// </summary>
	void FixPosition(Transform t, Vector2 offset)
	{
		Vector3 pos = t.localPosition;
		pos.x += offset.x;
		pos.y += offset.y;
		t.localPosition = pos;
	}

    void OnDestroy()
    {
        bggrey.GetComponent<tk2dButton>().ButtonDownEvent -= onButtonDown;
        bggrey.GetComponent<tk2dButton>().ButtonUpEvent -= onButtonUp;
    }
    
    private void onButtonUp(tk2dButton source)
    {
        float dist = Vector3.Distance(pointerpos, Input.mousePosition);
        // A release counts as a tap only if the pointer has not moved at all since the press, so a
        // drag over a locked tile does not open the popup.
        if (dist == 0)
            GUIManager.Instance.showVideoAdPopup();
    }
    
    private void onButtonDown(tk2dButton source)
    {
        pointerpos = Input.mousePosition;
    }
  
	void Update ()
	{
        // Index 0 always spins; other tiles spin only when rotate is set and boughtchars[idx] is
        // 1.
        if (idx == 0 || (rotate && gameModel.boughtchars[idx] == 1))
	    {
	        // Turns 1 degree around Y per frame, so the spin speed follows the frame rate.
	        sphera.transform.Rotate(0, 1, 0);
            if (idx > 0 && !clip.isPlaying)
                clip.Play();
        }
        else
	    {
	        if (clip.isPlaying)
	            clip.Stop();
        }
	}

	public void hideBall()
	{
		sphera.gameObject.SetActive(false);
		bggrey.SetActive(false);
        clip.gameObject.SetActive(false);
	}
}
