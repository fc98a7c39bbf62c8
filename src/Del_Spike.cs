using UnityEngine;

public class Del_Spike : MonoBehaviour {

	Create_Spikes MMP;

	// Use this for initialization
	void Start () {
		MMP = GameObject.Find ("Player").GetComponent<Create_Spikes>();
	}
	
	// Update is called once per frame
	void Update () {
		Destroy_Spike ();
	}

	void Destroy_Spike () {
		// Counts itself out so Create_Spikes can spawn the next batch once all are gone.
		if (MMP.allow_Destroy) {
			MMP.Count_Num_Destroyed++;
			Destroy (gameObject);
		}
	}
}
