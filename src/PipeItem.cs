/*
 * Places a gate on a pipe and tracks whether the ball may pass it. Position attaches the gate and
 * registers it as the pipe's item. Rotate sets a random angle that depends on the gate type and
 * stores the result in pr. Each frame, Update turns collisionSphere by the player's rotation minus
 * the world rotation, plus pr. collideEnter and collideExit swap the materials and set closed,
 * which Avatar.checkCollision reads. OnEnable resets the gate to open.
 */
using System;
using UnityEngine;

public class PipeItem : MonoBehaviour
{
	public Transform rotater;
	public string type;
	public Transform collisionSphere;
	public Material enterMaterial;
	public Material noEnterMaterial;
	public Material enterOneColorMaterial;
	public Material noEnterOneColorMaterial;
	public MeshRenderer primitive;
	public bool closed = false;
	public Pipe pipe;

	/// <summary>
	/// This overload also stores the pipe field and re-enables the rotater's BoxCollider; the other
	/// overload does neither.
	/// </summary>
	public void Position(Pipe _pipe)
	{
		gameObject.SetActive(true);
		rotater.GetComponent<BoxCollider>().enabled = true;
		transform.SetParent(_pipe.transform, false);
		rotater.localPosition = new Vector3(0.4f, _pipe.CurveRadius);
		_pipe.item = this;
		pipe = _pipe;
	}

	public void Position(Pipe pipe, float curveRotation, float ringRotation)
	{
		transform.SetParent(pipe.transform, false);
		gameObject.SetActive(true);
		// Turns the gate to its place along the pipe's curve by the negated curveRotation.
		transform.localRotation = Quaternion.Euler(0f, 0f, -curveRotation);
		rotater.localPosition = new Vector3(0f, pipe.CurveRadius);
		rotater.localRotation = Quaternion.Euler(ringRotation, 0f, 0f);
		pipe.item = this;
	}

	public void enabledColliders()
	{
		System.Object[] primitives = GetComponentsInChildren(typeof(BoxCollider), true);
		foreach (BoxCollider item in primitives) {
			item.gameObject.SetActive(true);
		}
		collisionSphere.Find("DetectSphere").GetComponent<BallCollider>().init();
	}

	void Update()
	{
		if (type != "jewel" && type != "letter")
		{
			Player player = WorldBehaviour.Instance.player;

			float delta = (player.getRotation() - player.getWorldRotation()) + pr;
			collisionSphere.localRotation = Quaternion.Euler(0, 0, delta);
		}
	}

	void collideEnter()
	{
		// sharedMaterials returns an array, so it is edited and then assigned back. The renderer
		// needs at least two material slots.
		Material[] mats = primitive.sharedMaterials;
		mats[0] = noEnterMaterial;
		mats[1] = noEnterOneColorMaterial;
		primitive.sharedMaterials = mats;
		closed = true;
	}

	void collideExit()
	{
		Material[] mats = primitive.sharedMaterials;
		mats[0] = enterMaterial;
		mats[1] = enterOneColorMaterial;
		primitive.sharedMaterials = mats;
		closed = false;
	}

	void OnEnable()
	{
		collisionSphere.localRotation = Quaternion.Euler(0, 0, 0);
		collideExit();
	}

	public void checkDistance(Vector3 _p)
	{
		float dist = Vector3.Distance(_p, collisionSphere.Find("DetectSphere").position);
		Debug.Log(dist);
	}

	float pr;

	public void Rotate(float _r)
	{
		Player player = WorldBehaviour.Instance.player;
		float delta = player.getRotation() - player.getWorldRotation();

		Vector3 v = rotater.localRotation.eulerAngles;

		float r = 0;
		// The integer Random.Range leaves out its upper bound, so "simple" gives -20..19. Unknown
		// types get 0.
		switch (type)
		{
			case "simple":
			r = UnityEngine.Random.Range(-20, 20);
			break;
			case "twoway":
			r = 60 + UnityEngine.Random.Range(-30, 30);
			break;
			case "threeway":
			r = 60 + UnityEngine.Random.Range(-60, 60);
			break;
			case "fourway":
			r = 90 + UnityEngine.Random.Range(-45, 45);
			break;

			case "eightway":
			r = UnityEngine.Random.Range(-45, 45);
			break;
			default:
			break;
		}

		// Example: fourway with a random 10 gives r = 100. With _r = 200 and a player rotation of
		// 30, _r becomes 70, the z angle is -70 and pr is 70.
		_r = _r - (player.getRotation() + r);

		v.z = -_r;

		pr = _r;

		rotater.localRotation = Quaternion.Euler(v);
	}
}
