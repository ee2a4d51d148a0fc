/*
 * Tracks which named colliders overlap this trigger, sending collideEnter on each entry and
 * collideExit once none remain inside; both messages pass whether this obstacle's number equals
 * the current score.
 */
using System.Collections.Generic;
using UnityEngine;


public class BallCollider : MonoBehaviour
{
	void Awake()
	{
	}

	void onEnable()
	{
	}
	
	Dictionary<string, bool> colliders;

	public static int OBSTACLE_NUMBER = 0;
	int obstacleNumber;

	public void init()
	{
		colliders = new Dictionary<string, bool>();
		// Takes the shared counter and then increments it, so the first init gets 0 and the next
		// gets 1; init must run before any trigger callback, as colliders is created only here.
		obstacleNumber = OBSTACLE_NUMBER++;
	}
	// Update is called once per frame
	void Update()
	{
	}

	void OnTriggerEnter(Collider collider)
	{
		SendMessageUpwards("collideEnter", obstacleNumber == GameModel.GetInstance().Score);
		var name = collider.gameObject.name;
		if (colliders.ContainsKey(name))
		{
			colliders[name] = true;
		}
		else
		{
			colliders.Add(name, true);
		}
	}

	void OnTriggerExit(Collider collider)
	{
		var name = collider.gameObject.name;
		if (colliders.ContainsKey(name))
		{
			colliders[name] = false;
		}

		var exit = true;

		foreach (var element in colliders)
		{
			if (element.Value)
			{
				exit = false;
			}
			
		}

		if (exit)
			SendMessageUpwards("collideExit", obstacleNumber == GameModel.GetInstance().Score);
	}
}
