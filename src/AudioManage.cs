using UnityEngine;

public class AudioManage : MonoBehaviour {

	//create
	public AudioSource Audio;
	public AudioClip Jump;
	public AudioClip GameOver;
	public AudioClip HitWall;


	// Use this for initialization
	void Start () {
		// Replaces any AudioSource set in the Inspector with this object's own.
		Audio = GetComponent <AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
