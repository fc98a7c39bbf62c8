/*
 * Spawns a batch of shurikens whenever the sibling Create_Spikes is at or past the start level and
 * allows it, then clears that permission.
 */
using UnityEngine;

public class Create_Shuriken : MonoBehaviour {

	private Create_Spikes CS;
	public int Level_Start_Create_Shuriken = 6;
	public GameObject Shuriken;

	private int Count_Create_Shuriken;
	private int level_Save;
	// Use this for initialization
	void Start () {
		CS = GetComponent <Create_Spikes> ();
	}
	
	// Update is called once per frame
	void Update () {
	
		if (CS.Level_Spike >= Level_Start_Create_Shuriken && CS.allow_Create_shuriken) {

			Create_Shuri ();
		}
	}

	private void Create_Shuri(){

		// The count rises only when the level changes, and reaching 3 resets it to 1, so batches
		// go 1, 2, 1, 2.
		if (CS.Level_Spike != level_Save) {
			Count_Create_Shuriken++;
		}

		level_Save = CS.Level_Spike;

		if (Count_Create_Shuriken == 3) {
			Count_Create_Shuriken = 1;
		}

		for (int i = 1; i <= Count_Create_Shuriken; i++) {
			Instantiate (Shuriken);
		}
		
		print (level_Save);
		CS.allow_Create_shuriken = false;
	}
}
