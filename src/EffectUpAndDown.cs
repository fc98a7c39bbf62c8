/*
 * Bobs the object up and down from its starting height to max_y above it, reversing Vel at each
 * bound, until allow_run_effect is cleared.
 */
using UnityEngine;

public class EffectUpAndDown : MonoBehaviour
{
	public float default_Position_Y;
	public float Vel = 0.008f;
	public float max_y = 0.35f;
	public bool allow_run_effect = true;

	// Use this for initialization
	void Start ()
	{
		default_Position_Y = transform.position.y;
	}

	// Update is called once per frame
	void Update ()
	{
		if (allow_run_effect) {
			EffectUp_And_Down ();	
		}

	}

	void EffectUp_And_Down ()
	{
		// Vel reverses only after a bound is crossed, so each turn can overshoot by one step.
		if (transform.position.y - default_Position_Y > max_y) {
			Vel = -Vel;
		}
		if (transform.position.y < default_Position_Y) {
			Vel = -Vel;
		}
		transform.position = new Vector2 (transform.position.x, transform.position.y + Vel);
	}
}
