/*
 * Moves the player through the pipe system. Update raises the speed, then turns pipeSystem around
 * the current pipe's curve by the distance covered. When the curve ends, it carries the overshoot
 * into the next pipe. SetupCurrentPipe adds up the pipes' relative rotations into worldRotation.
 * UpdateAvatarRotation turns the avatar around the pipe while input is held and hands each pipe's
 * item to Avatar.checkCollision once. Losing focus or pausing during IN_GAME freezes play until a
 * click.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

	/// <summary>
	/// The rate at which acceleration grows each second. Speed rises with its square root.
	/// </summary>
	public static float k = 1.5f;

	public PipeSystem pipeSystem;

	float rotationVelocity;
	float acceleration;

	Pipe currentPipe;

	float velocity;
	float rotationInput;
	float distanceTraveled;
	float deltaToRotation;
	float systemRotation;
	float worldRotation;
	float avatarRotation;

	Transform world;

	public Pipe CurrentPipe
	{
		get { return currentPipe; }
	}

	public float Velocity
	{
		get { return velocity; }
	}

	public float RotationInput
	{
		get { return rotationInput; }
	}

	public float SystemRotation
	{
		get { return systemRotation; }
	}

	public void StartGame()
	{
		distanceTraveled = 0;
		avatarRotation = 0;
		systemRotation = 0;
		worldRotation = 0;

		velocity = 5;

		currentPipe = pipeSystem.SetupFirstPipe();

		SetupCurrentPipe();
		gameObject.SetActive(true);
		acceleration = 0;
		rotationVelocity = 140;
	}

	public void resetParam()
	{
		rotationVelocity = 140;
	}

	public void Die()
	{
		// Points gravity along the avatar's angle. At 90 degrees, cos is 0 and sin is 1, so
		// gravity is (0, 0, -10).
		Physics.gravity = new Vector3(0, -10 * Mathf.Cos(Mathf.Deg2Rad * avatarRotation), -10 * Mathf.Sin(Mathf.Deg2Rad * avatarRotation));
		pipeSystem.setColliders();
		velocity = 0;
		rotationVelocity = 0;
	}

	public Transform rotater;
	public Avatar avatar;
	bool gotScreen = false;
	[HideInInspector]
	public float tutorialDistance = 0;

	void Start()
	{
		StartGame();
		prevX = Screen.width * 0.5f;
	}

	void Awake()
	{
		world = pipeSystem.transform.parent;
	}

	bool isRotate = false;

	float prevX = 0;

	public bool IsFreeze
	{
		get { return isFreeze; }
	}

	public GameObject lblPause;
	bool isPaused = false;
	bool isFreeze = false;

	/// <summary>
	/// Regaining focus clears isPaused but keeps isFreeze until Update sees a click.
	/// </summary>
	void OnApplicationFocus(bool hasFocus) {
		if (avatar.State == Avatar.IN_GAME) {
			isPaused = !hasFocus;
			if (isPaused) {
				isFreeze = true;
				SoundManager.Pause();
				lblPause.SetActive(true);
			}
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		if (avatar.State == Avatar.IN_GAME) {
			isPaused = pauseStatus;
			if (isPaused) {
				isFreeze = true;
				SoundManager.Pause();
				lblPause.SetActive(true);
			}
		}
	}

	void Update()
	{

		if (isFreeze && !isPaused && Input.GetMouseButton(0)) {
			isFreeze = false;
			SoundManager.UnPause();
			lblPause.SetActive(false);
		}

		if (GameModel.GetInstance().Pause || isFreeze)
			return;

		acceleration += Time.deltaTime * k;
		// After 10 seconds at k 1.5, acceleration is 15, giving about 5 + 3.87 = 8.87. The cap of
		// 17 is reached at acceleration 144, about 96 seconds in.
		velocity = 5 + Mathf.Sqrt(acceleration);
		velocity = Mathf.Clamp(velocity, 0, 17);

		if (GameModel.GetInstance().isMinigame)
		{
			velocity += 3;
		}

		if (!PrefsManager.tutorialShowed())
		{
			// The speed stays at its base during the tutorial.
			acceleration = 0;
			if (Tutorial.State == "go")
			{
				tutorialDistance += velocity * Time.deltaTime;
				// Once past 13 units, showHelp runs every frame until resetDistance clears the
				// distance.
				if (tutorialDistance >= 13f)
				{
					GUIManager.Instance.tutorial.showHelp();
				}
			}
			else if (Tutorial.State == "wait" || Tutorial.State == Tutorial.READ)
			{
				velocity = 0;
			}
		}





		float movement = velocity * Time.deltaTime;
		distanceTraveled += movement;
		// deltaToRotation converts distance into degrees of the pipe's curve.
		systemRotation += movement * deltaToRotation;
		if (systemRotation >= currentPipe.CurveAngle)
		{
			// Converts the overshoot back into distance and then into degrees on the new pipe.
			// With a curve angle of 30, a rotation of 31 carries 1 degree of arc over.
			movement = (systemRotation - currentPipe.CurveAngle) / deltaToRotation;
			currentPipe = pipeSystem.SetupNextPipe();
			SetupCurrentPipe();
			systemRotation = movement * deltaToRotation;
		}
		pipeSystem.transform.localRotation = Quaternion.Euler(0f, 0f, systemRotation);

		UpdateAvatarRotation();
	}


	void UpdateAvatarRotation()
	{
		rotationInput = 0;
		if (Application.isMobilePlatform)
		{
			if (Input.touchCount == 1)
			{
				rotationInput = 1;
			}
		}
		else if (Input.anyKey)
		{
			rotationInput = 1;
		}

		if (Tutorial.State == "go" || Tutorial.State == Tutorial.READ)
		{
			rotationInput = 0;
		}
		avatarRotation += rotationVelocity * Time.deltaTime * rotationInput;

		if (avatarRotation < 0f)
		{
			avatarRotation += 360f;
		}
		else if (avatarRotation >= 360f)
		{
			avatarRotation -= 360f;
		}

		rotater.localRotation = Quaternion.Euler(avatarRotation, 0f, 0f);
		// The flag is cleared first, so each pipe's item is checked once.
		if (currentPipe.withItems)
		{
			currentPipe.withItems = false;
			avatar.checkCollision(currentPipe.item);
		}
	}

	public float getRotation()
	{
		return avatarRotation;
	}

	public float getWorldRotation()
	{
		return worldRotation;
	}

	void SetupCurrentPipe()
	{
		// With a curve radius of 5, this gives 360 / 31.42 ≈ 11.46 degrees per unit of travel.
		deltaToRotation = 360f / (2f * Mathf.PI * currentPipe.CurveRadius);

		worldRotation += currentPipe.RelativeRotation;

		// A single wrap keeps the value within [0, 360) only when one relative rotation is smaller
		// than 360 in magnitude.
		if (worldRotation < 0f)
		{
			worldRotation += 360f;
		}
		else if (worldRotation >= 360f)
		{
			worldRotation -= 360f;
		}

		world.localRotation = Quaternion.Euler(worldRotation, 0f, 0f);
		// Announces the new world rotation through a GATE event.
		LeanTween.dispatchEvent(GameEvents.GATE, worldRotation);
	}

	public void resetDistance()
	{
		tutorialDistance = 0;
	}
}
