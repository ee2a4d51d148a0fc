/*
 * Holds references to a coin label and an arrow; Start and Update are empty.
 */
using HeyzapAds;
using UnityEngine;

public class VideoAdButton : MonoBehaviour {

	public GameObject lblCoins;
	public GameObject arrow;
	
	void Start () {
	}

	void Update () {
	}
}
