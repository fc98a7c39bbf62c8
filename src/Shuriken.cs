/*
 * Moves a spinning shuriken in a straight line from a random start on the edge of the play area,
 * and destroys it once it leaves x ±3.6 or y ±5.5. Start picks one of four cases, and Update
 * reuses that same case to choose the direction, so the two switches must stay in step.
 */
using UnityEngine;

public class Shuriken : MonoBehaviour
{

	public float Velocity_Shuriken = 3.5f;
	int random_Set_Position;
	float random_Position_Start;
	int left_right_incase1;

	void Start ()
	{
		// Integer Range excludes the upper bound, so this gives 1 to 4, and the inner draws give 1
		// or 2.
		random_Set_Position = Random.Range (1, 5);
		switch (random_Set_Position) {
		case 1:
			left_right_incase1 = Random.Range (1, 3);
			if (left_right_incase1 == 1) {
				// Cases 1 and 2 start in a top or bottom corner and move diagonally inward, each
				// axis at Velocity_Shuriken units per second.
				transform.position = new Vector2 (-3.6f, 5.5f);
			} else {
				transform.position = new Vector2 (3.6f, 5.5f);
			}
			break;
		case 2:
			left_right_incase1 = Random.Range (1, 3);
			if (left_right_incase1 == 1) {
				transform.position = new Vector2 (-3.6f, -5.5f);
			} else {
				transform.position = new Vector2 (3.6f, -5.5f);
			}
			break;
		case 3:
			// Cases 3 and 4 start at a random height on the left or right edge and move
			// horizontally across.
			random_Position_Start = Random.Range (-4.5f, 4.5f);
			transform.position = new Vector2 (-3.6f, random_Position_Start);
			break;
		case 4:
			random_Position_Start = Random.Range (-4.5f, 4.5f);
			transform.position = new Vector2 (3.6f, random_Position_Start);
			break;
		}
	}

	void Update ()
	{
		switch (random_Set_Position) {
		case 1:
			if (left_right_incase1 == 1) {
				transform.position = new Vector2 (transform.position.x + Time.deltaTime * Velocity_Shuriken, transform.position.y - Time.deltaTime * Velocity_Shuriken);
			} else {
				transform.position = new Vector2 (transform.position.x - Time.deltaTime * Velocity_Shuriken, transform.position.y - Time.deltaTime * Velocity_Shuriken);
			}
			break;

		case 2:
			if (left_right_incase1 == 1) {
				transform.position = new Vector2 (transform.position.x + Time.deltaTime * Velocity_Shuriken, transform.position.y + Time.deltaTime * Velocity_Shuriken);
			} else {
				transform.position = new Vector2 (transform.position.x - Time.deltaTime * Velocity_Shuriken, transform.position.y + Time.deltaTime * Velocity_Shuriken);
			}
			break;

		case 3:
			transform.position = new Vector2 (transform.position.x + Time.deltaTime * Velocity_Shuriken, transform.position.y);
			break;

		case 4:
			transform.position = new Vector2 (transform.position.x - Time.deltaTime * Velocity_Shuriken, transform.position.y);
			break;
		}
		Rotation_360 ();
		Destroy_Shuriken ();
	}

	void Rotation_360 ()
	{
		// Adds 8 degrees about z every frame, so the spin speed follows the frame rate.
		transform.rotation = transform.rotation * Quaternion.AngleAxis (8, Vector3.forward);
	}

	void Destroy_Shuriken ()
	{
		// The comparisons are strict, so a shuriken that starts exactly on a bound survives until
		// it has moved past one.
		if (transform.position.x < -3.6f || transform.position.x > 3.6f || transform.position.y > 5.5f || transform.position.y < -5.5f) {
			Destroy (gameObject);
		}
	}
}
