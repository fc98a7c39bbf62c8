/*
 * Handles the player touching anything tagged Spike or Shuriken. It sets the shared die flag that
 * stops input and scoring, removes the eyes, plays the death animation and game-over sound, and
 * spawns the score box one second later.
 */
using UnityEngine;
using System.Collections;

public class Die : MonoBehaviour
{

	Animator Anim;
	MoveMentPlayer MMP;
	public GameObject BoxScore;
	public GameObject Eye_Player_Left;
	public GameObject Eye_Player_Right;

	bool Call_box_one;

	AudioManage AudioM;

	void Start ()
	{
		Anim = GetComponent<Animator> ();
		MMP = GetComponent<MoveMentPlayer> ();
		AudioM = GameObject.Find ("AudioManager").GetComponent<AudioManage> ();
	}

	void Update ()
	{

	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag == "Spike" || collider.tag == "Shuriken") {
			if (!MMP.die) {
				MMP.die = true;
				Destroy (Eye_Player_Left);
				Destroy (Eye_Player_Right);
				Anim.SetBool ("BoolDie", true);
				AudioM.Audio.PlayOneShot (AudioM.GameOver);
				// Call_box_one keeps the score box from being spawned twice.
				if (!Call_box_one) {
					StartCoroutine (Create_Box ());
				}
				Call_box_one = true;
			}
		}
	}

	IEnumerator Create_Box ()
	{
		yield return new WaitForSeconds (1);
		Instantiate (BoxScore);
	}
}
