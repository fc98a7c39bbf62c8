using UnityEngine;

public class Del_Spike : MonoBehaviour {

	Create_Spikes CS;

	// Use this for initialization
	void Start () {
		CS = GameObject.Find ("Player").GetComponent<Create_Spikes>();
	}
	
	// Update is called once per frame
	void Update () {
		Destroy_Spike ();
	}

	void Destroy_Spike () {
		// Counts itself out so Create_Spikes can spawn the next batch once all are gone.
		if (CS.allow_Destroy) {
			CS.Count_Num_Destroyed++;
			Destroy (gameObject);
		}
	}
}
