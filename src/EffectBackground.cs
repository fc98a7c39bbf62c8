using UnityEngine;
using System.Collections;

public class EffectBackground : MonoBehaviour {

	bool allow_shuriken = true;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// The flag clears before the coroutine's first yield, so one shuriken spawns every three
		// seconds.
		if (allow_shuriken) {
			StartCoroutine (Effect_Shuriken());
		}
	}

	IEnumerator Effect_Shuriken(){
		allow_shuriken = false;
		Instantiate (Resources.Load ("Shuriken"));
		yield return new WaitForSeconds (3);
		allow_shuriken = true;	
	}
}
