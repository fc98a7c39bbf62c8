/*
 * Shows the player's coin count followed by "Coins", rewriting the text only when the count
 * differs from the last one shown.
 */
using UnityEngine;

public class SetCoins : MonoBehaviour
{

	GUIText TextCoins;
	GetCoin GetCoin;
	int SaveCoins;

	void Start ()
	{
		GetCoin = GameObject.Find ("Player").GetComponent<GetCoin> ();
		TextCoins = GetComponent<GUIText> ();
	}

	void Update ()
	{
		if (SaveCoins != GetCoin.Point_Coin) {
			TextCoins.text = GetCoin.Point_Coin.ToString () + " Coins";
			SaveCoins = GetCoin.Point_Coin;
		}

	}
}
