using UnityEngine;

public class SetCoinsMain : MonoBehaviour
{

	GUIText TextCoins;

	// Use this for initialization
	void Start ()
	{
		TextCoins = GetComponent<GUIText>();
		// Shows the coin total stored under SaveCoin, or 0 when nothing was saved.
		if (PlayerPrefs.HasKey("SaveCoin")) {
			
			TextCoins.text = PlayerPrefs.GetInt("SaveCoin").ToString()+" Coins";
		}
		else {
			TextCoins.text = "0 Coins";
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

}
