/*
 * Counts the coins the player touches and raises Get_Coin, which the coin clears before destroying
 * itself.
 */
using UnityEngine;

public class GetCoin : MonoBehaviour
{
	public bool Get_Coin;
	public int Point_Coin;

	void Start ()
	{

	}

	void Update ()
	{

	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag == "Coin") {
			Get_Coin = true;
			Point_Coin++;
		}
	}
}
