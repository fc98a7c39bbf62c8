/*
 * Spawns one coin each time allow_Create_Coin is true, at a random height between -3 and 3, on a
 * randomly chosen side at the prefab's horizontal distance.
 */
using UnityEngine;

public class CreateCoin : MonoBehaviour {

	//crearte
	public GameObject Coin;
	private float[] Position_Coin_Y = {-3f, 3f};
	private float Rand_Y;
	public bool allow_Create_Coin = true;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (allow_Create_Coin) {


			// Cleared first so that each request spawns only one coin.
			allow_Create_Coin = false;
			Rand_Y = Random.Range (Position_Coin_Y[0], Position_Coin_Y[1]);

			//SIDE
			int Side = Random.Range(0,2);

			if (Side == 0) {
				Coin.transform.position = new Vector3 (Mathf.Abs(Coin.transform.position.x), Rand_Y);
			} else {
				Coin.transform.position = new Vector3 (-Mathf.Abs(Coin.transform.position.x), Rand_Y);
			}

			Instantiate (Coin, Coin.transform.position, Coin.transform.rotation);
		}
	}
}
