/*
 * Shows the newly won ball: show applies the skin material for the given id and drops it from y 3
 * to 1.57, while Update keeps spinning it.
 */
using UnityEngine;

public class NewBallBehaviour : MonoBehaviour {

	public GameObject ball;
	public ParticleSystem particles;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		ball.transform.Rotate(0, 0.4f, 0);	
	}


	public void show(int newBall)
	{
		gameObject.SetActive(true);

        ball.GetComponent<MeshRenderer>().material = WorldBehaviour.Instance.getSkin(newBall).material;
		SpriteUtil.setY(ball.transform, 3);
		LeanTween.moveLocalY(ball, 1.57f, 1).setEase(LeanTweenType.easeOutExpo);
	}
}
