/*
 * Shows the coin total and, whenever GameModel.CrystalBinding reports a new value, pops to 1.2x
 * and eases back over 0.25s; unsubscribes on destroy.
 */
using TMPro;
using UnityEngine;

public class CrystalLabel : MonoBehaviour
{
	public TextMeshPro text;
	
	void Start ()
	{
		GameModel.GetInstance().CrystalBinding += changeScore;
		text.text = GameModel.GetInstance().Coins+ string.Empty;
	}
	
	void changeScore(int v)
	{
		text.text = v.ToString();
		SpriteUtil.setScaleXY(transform, 1.2f, 1.2f);
		LeanTween.scale(gameObject, Vector3.one, 0.25f);
	}

	void Update () {
		
	}

	private void OnDestroy()
	{
		GameModel.GetInstance().CrystalBinding -= changeScore;
	}
}
