using UnityEngine;

public class Del_Coin : MonoBehaviour
{
	CreateCoin Create_Coin;
	GetCoin Get_Coin;

	// Use this for initialization
	void Start ()
	{
		Create_Coin = GameObject.Find ("Player").GetComponent<CreateCoin> ();
		Get_Coin = GameObject.Find ("Player").GetComponent<GetCoin> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Consumes the pickup flag, lets CreateCoin spawn the next coin and removes this one.
		if (Get_Coin.Get_Coin) {
			Get_Coin.Get_Coin = false;
			Create_Coin.allow_Create_Coin = true;
			Destroy (gameObject);
		}
	}
}
