/*
 * A coin or letter pickup: once startCollect reparents it to the avatar, Update eases it toward
 * the avatar's origin and collects it when it is within 0.2 units. It is then destroyed, after the
 * burst effect when effects are shown, and a sound plays.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{

	public bool IsLetter;

	public Transform main;
	public ParticleSystem burst;
	public TMPro.TextMeshPro letter;

	private bool readyToCollect = false;

	private bool collected;


	// Use this for initialization
	void Start()
	{
		setLetter();
	}

	void OnEnable()
	{
		setLetter();
	}


	private void setLetter()
	{
		if (IsLetter)
		{
			letter.text = GameModel.GetInstance().wordsManager.GetNextLetter();

		}
	}


	// Update is called once per frame
	void Update()
	{
		if (!collected)
		{
			if(!IsLetter)
				transform.Rotate(0f,10f,0f);
			if (readyToCollect)
			{
				// Moves 10% of the remaining distance each frame, so 1.0 becomes 0.9 and then
				// 0.81; the pickup moves fast at first and slows near the avatar.
				transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, 0.1f);
				if (Vector3.Distance(transform.localPosition, Vector3.zero) < 0.2f)
				{
					collect();
				}
			}
		}
	}

	public void startCollect()
	{
		if (!readyToCollect)
		{
			readyToCollect = true;
			transform.SetParent(WorldBehaviour.Instance.avatar);
		}
	}


	public void collect()
	{
		collected = true;
		if(IsLetter)
			letter.gameObject.SetActive(false);
		if (Options.SHOW_EFFECTS)
		{
			burst.gameObject.SetActive(true);
			GetComponent<MeshRenderer>().enabled = false;
			LeanTween.delayedCall(burst.duration, () =>
			{
				Destroy(main.gameObject);
				Destroy(gameObject);
			});
		}
		else
		{
			Destroy(main.gameObject);
			Destroy(gameObject);
		}
		SoundManager.PlaySound(SoundManager.GameAudio.collect_coin);
	}

}
