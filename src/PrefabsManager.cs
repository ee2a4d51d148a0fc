/*
 * Pools pipe pieces. getBlock reuses an inactive pooled instance of the requested type, or clones
 * the matching prefab and adds it to the shared queue. A piece becomes reusable once it is
 * deactivated, and nothing is ever dequeued, so the pool grows to the peak number of pieces active
 * at once. Instance finds the scene's single manager lazily.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrefabsManager : MonoBehaviour
{

	public Transform jewel;
	public Transform letter;
	public Transform twoWay;
	public Transform threeWay;
	public Transform fourWay;
	public Transform simpleWay;
	public Transform eightWay;

	private static PrefabsManager instance;
	private Queue<Transform> blocksQueue;
	
	public static PrefabsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<PrefabsManager>();
			}
			return instance;
		}
	}
	
	void Awake()
	{
		blocksQueue = new Queue<Transform>();
	}
	
	
	/// <summary>
	/// Overload that ignores type: the first inactive entry of any kind, else a new clone of obj.
	/// </summary>
	Transform findInCache(Transform obj, Queue<Transform> cache)
	{
		Transform t = null;
		foreach (Transform b in cache)
		{
			// The implicit bool check skips entries Unity has already destroyed.
			if (b && !b.gameObject.activeSelf)
			{
				t = b;
				break;
			}
		}
		
		if (t == null)
		{
			// The new clone is enqueued but left active, so it is not handed out again until
			// deactivated.
			t = Instantiate(obj);
			cache.Enqueue(t);
		}
		
		return t;
	}
	
	Transform findInCache(string _type, Queue<Transform> cache)
	{
		Transform t = null;
		foreach (Transform b in cache)
		{
			// The type comes from each instance's PipeItem, and only inactive instances match.
			if (b && !b.gameObject.activeSelf && b.GetComponent<PipeItem>().type == _type)
			{
				t = b;
				break;
			}
		}
		
		if (t == null)
		{
			// An unknown type name maps to null, so no prefab exists to clone.
			Transform obj = getPrefabByType(_type);
			t = Instantiate(obj);
			cache.Enqueue(t);
		}
		
		return t;
	}
	
	Transform getPrefabByType(string _type)
	{
		switch (_type)
		{
			case "jewel":
				return jewel;
			case "twoway":
				return twoWay;
			case "threeway":
				return threeWay;
			case "fourway":
				return fourWay;
			case "simple":
				return simpleWay;
			case "eightway":
				return eightWay;
			case "letter":
				return letter;
		}
		return null;
	}
	
	public PipeItem getBlock(string _type)
	{
		return findInCache(_type, blocksQueue).GetComponent<PipeItem>();
	}
}
