/*
 * Hands collection off to the coin, then disables this trigger object.
 */
using UnityEngine;

public class CoinCollider : MonoBehaviour
{
	public Coin coin;

	public void collect()
	{
		
		coin.startCollect();
		gameObject.SetActive(false);

	}
}
