/*
 * Runs the ball and camera through one round, using cameraState as a small state machine.
 * startGame applies a skin, shows the ball and sets GOTO_BALL, and Update eases the camera back to
 * its recorded pose before switching to IN_GAME. While IN_GAME, rollBall spins the ball from the
 * player's speed and input, and Player calls checkCollision for each gate. A closed gate leads to
 * crash, which logs the round, stops the player and sets FINAL. FINAL pulls the camera out, then
 * returns to INIT and shows the continue screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class Avatar : MonoBehaviour
{

	/// <summary>
	/// Shown on crash and hidden by startGame, which also gives it the ball's skin material.
	/// </summary>
	public ParticleSystem burst = null;	
	/// <summary>
	/// When true, startGame keeps the current materials for one round and then clears the flag.
	/// </summary>
	[HideInInspector]
	public bool saveSkin = false;

	Player player = null;

	Transform cameraTransform = null;
	Transform sphera = null;
	Transform spheraContainer = null;

	

	/// <summary>
	/// Recorded in Start before the camera is offset, so GOTO_BALL has a pose to ease back to.
	/// </summary>
	Quaternion initCameraRotation;
	Vector3 initCameraPosition, finalCameraPosition;

	/// <summary>
	/// Starts at 0, which matches no constant, so Update only moves the camera after startGame.
	/// </summary>
	int cameraState;

	public const int INIT = 1;
	public const int GOTO_BALL = 2;
	public const int IN_GAME = 3;
	public const int FINAL = 4;
	public const int SHAKE = 5;

	Rigidbody body;
	public int State
	{
		get { return cameraState; }
	}
	/// <summary>
	/// Needs the children "camera" and "spheraContainer/Sphere". The ball stays hidden until
	/// startGame.
	/// </summary>
	void Awake()
	{
		player = transform.root.GetComponent<Player>();
		cameraTransform = transform.Find("camera");
		spheraContainer = transform.Find("spheraContainer");
		sphera = spheraContainer.Find("Sphere");
		spheraContainer.gameObject.SetActive(false);
		WorldBehaviour.Instance.avatar = transform;
		body = sphera.GetComponent<Rigidbody>();
	}

	void Start()
	{
		initCameraRotation = cameraTransform.localRotation;
		initCameraPosition = cameraTransform.localPosition;
		// Moves the camera one unit along its own z axis, so GOTO_BALL has a gap to close.
		cameraTransform.Translate(0, 0, 1);
		body.maxAngularVelocity = 15;

	}

	/// <summary>
	/// Player calls this once per pipe that has items. closed is set by the gate's collideEnter.
	/// </summary>
	public void checkCollision(PipeItem _item)
	{
		if (_item.closed)
		{
			// Kept so the analytics event can name the gate and startGame can hide it before the
			// next round.
			lastCollision = _item.transform;
			crash();
		}
		else
		{
			go();
		}
	}

	void OnTriggerEnter(Collider collider)
	{

		if (collider.gameObject.name == ItemStatic.COIN)
		{
			GameModel.GetInstance().addCrystals(1);
			GameModel.GetInstance().coinsInRound += 1;
			collider.gameObject.GetComponent<CoinCollider>().collect();
		}

		if (collider.gameObject.name == "letter")
		{
			GameModel.GetInstance().wordsManager.Collect();
			collider.gameObject.GetComponent<CoinCollider>().collect();

		}

	}

	void go()
	{
		int max = SoundManager.GameAudio.gate.Length;
		// Picks the gate sound cyclically, using the score from before this gate counts. With 3
		// clips and a score of 7, clip 1 plays.
		SoundManager.PlaySound(SoundManager.GameAudio.gate[GameModel.GetInstance().Score % max]);
		GameModel.GetInstance().addScore(1);
		GUIManager.Instance.tutorial.resetDistance();
		if (Options.SHOW_EFFECTS) {
			gateEffect.gameObject.SetActive(true);
			gateEffect.Play();
		}
	}


	void crash()
	{
		// The state leaves IN_GAME at once, so a round ends only once.
		if (cameraState == IN_GAME)
		{
			string key = "finish_game";

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("collision", lastCollision.name);
			parameters.Add("coins", GameModel.GetInstance().coinsInRound);
			parameters.Add("score", GameModel.GetInstance().Score);
			Analytics.CustomEvent(key, parameters);


			GameService.reportCoinsAchieve();
			if (PrefsManager.getVibro () == 1) {
				Handheld.Vibrate();
			}
			player.Die();
			// Turns off the avatar's own physics and trigger, so no coins or letters are collected
			// after a crash.
			GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<Collider>().enabled = false;
			cameraState = SHAKE;
			// Moves the state on from SHAKE to FINAL within the same call.
			finishShake();
			GameModel.GetInstance().Pause = true;
			// Steps back two places but never below zero. For example, 1 becomes -1 and is then
			// clamped to 0.
			GameModel.GetInstance().materialPosition-=2;
			if (GameModel.GetInstance().materialPosition < 0)
				GameModel.GetInstance().materialPosition = 0;


		}
	}

	void finishShake()
	{
		// Clears the forward offset first, so the final target is 1.5 left of and 0.5 above the
		// camera's position with z at 0.
		Vector3 v = cameraTransform.localPosition;
		v.z = 0;
		cameraTransform.localPosition = v;
		finalCameraPosition = cameraTransform.localPosition;
		finalCameraPosition.x -= 1.5f;
		finalCameraPosition.y += 0.5f;
		SoundManager.PlaySound(SoundManager.GameAudio.ball_explosion);
		cameraState = FINAL;
		burst.gameObject.SetActive(true);
		spheraContainer.gameObject.SetActive(false);
		transform.Find("Cylinder").gameObject.SetActive(false);
		SoundManager.FadeOutBgSound();
	}

	void Update()
	{
		if (player.IsFreeze)
			return;

		if (cameraState == INIT)
		{
			cameraTransform.Rotate(0.05f, 0.1f, 0.15f);
		}

		if (cameraState == GOTO_BALL)
		{
			// The blend factors apply once per frame, so each frame closes 5–6% of the remaining
			// gap. The camera snaps to the exact pose once it is within 0.01.
			cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, initCameraRotation, 0.06f);
			cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, initCameraPosition, 0.05f);
			if (Vector3.Distance(initCameraPosition, cameraTransform.localPosition) < 0.01f)
			{
				cameraState = IN_GAME;
				cameraTransform.localRotation = initCameraRotation;
				cameraTransform.localPosition = initCameraPosition;

				// In a minigame, Pause is left as it is.
				if (!GameModel.GetInstance().isMinigame)
				{
					if (PrefsManager.tutorialShowed() == true)
					{
						SoundManager.FadeInLoopSound(GameAudio.Instance.roll);
					}
					GameModel.GetInstance().Pause = false;
				}
			}
		}


		rollBall();


		if (cameraState == FINAL)
		{
			cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, finalCameraPosition, 0.05f);
			if (Vector3.Distance(finalCameraPosition, cameraTransform.localPosition) < 0.01f)
			{
				// Leaving FINAL at once makes showContinue run a single time per crash.
				cameraState = INIT;
				GUIManager.Instance.showContinue();
			}
		}
	}

	/// <summary>
	/// Z grows by velocity×2 per frame. Y moves 3 degrees per frame toward 40 while input is held
	/// and back toward 0 otherwise. After 14 held frames, 42 is clamped to 40.
	/// </summary>
	void rollBall()
	{
		if (cameraState == IN_GAME && !GameModel.GetInstance().Pause)
		{

			float yz = 3.0f;

			spheraRotationZ += player.Velocity * 2 * Time.timeScale;
			if (player.RotationInput > 0)
			{
				spheraRotationY = Mathf.Clamp(spheraRotationY + yz, 0, 40);
				spheraContainer.localRotation = Quaternion.Euler(0, spheraRotationY, -spheraRotationZ);
			}
			else
			{
				spheraRotationY = Mathf.Clamp(spheraRotationY - yz, 0, 40);
				spheraContainer.localRotation = Quaternion.Euler(0, spheraRotationY, -spheraRotationZ);
			}
		}
	}

	float spheraRotationY = 0;
	float spheraRotationZ = 0;

	public Transform lastCollision;

	public void startGame()
	{
		GameModel game = GameModel.GetInstance();

		if (!saveSkin)
		{
			WorldBehaviour.BallStruct s = WorldBehaviour.Instance.getSkin(game.skin);
			// A skin value of 0 falls back to a random skin.
			if (s.skin == 0) {
				s = WorldBehaviour.Instance.getSkin(game.getRandomSkin());
			}
			sphera.GetComponent<MeshRenderer>().material = s.material;
			burst.GetComponent <Renderer>().material = s.material;
		}
		saveSkin = false;

		burst.gameObject.SetActive(false);

		cameraState = GOTO_BALL;
		spheraContainer.gameObject.SetActive(true);
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Collider>().enabled = true;
		SoundManager.PlaySound(SoundManager.GameAudio.ball_start);
		// Hides the gate that ended the previous round.
		if (lastCollision != null)
		{
			lastCollision.gameObject.SetActive(false);
		}
		transform.Find("Cylinder").gameObject.SetActive(true);

	}

	public ParticleSystem gateEffect;

	public void handleLowFPS()
	{
	}
}
