/*
 * Drives the player. Each frame it turns a click or new touch into a jump, pushes the body
 * sideways at Vel_X, and flips direction when the player passes x = ±2.64. Its flags are shared:
 * Hit_Wall and Allow_Spike_Create drive spike placement, the score display consumes
 * allow_increase_Score, and die, set on death, stops input. The first tap starts play by enabling
 * physics, spawning the score, stopping the bobbing effect, fading the panel and removing the
 * background shuriken.
 */
using UnityEngine;

public class MoveMentPlayer : MonoBehaviour
{
	Rigidbody2D myBody;
	public float jumpForce_Y = 7;
	private int RandState_Left_Right;
	public float Vel_X = 3;
	public bool State_Left_Right;
	public GameObject Eye_Player_Left;
	public GameObject Eye_Player_Right;

	public bool Hit_Wall;
	public bool Allow_Spike_Create;
	public bool allow_increase_Score;
	public bool check_allow_increase_Score;
	public bool die = false;
	public bool allow_movement;
	AudioManage AudioM;
	Opacity_Panel Fade_panel;
	public GameObject Button_Infor, Button_Share, Button_Rate;
	Vector2 Position_Touch;

	void Start ()
	{
		myBody = GetComponent<Rigidbody2D> ();
		AudioM = GameObject.Find ("AudioManager").GetComponent<AudioManage> ();
		Fade_panel = GameObject.Find ("canvas").GetComponent<Opacity_Panel> ();
		// The starting direction is chosen at random; 0 means leftward, which also turns the eyes
		// to face left.
		RandState_Left_Right = Random.RandomRange (0, 2);
		Debug.Log (RandState_Left_Right);
		if (RandState_Left_Right == 0) {
			State_Left_Right = false;
			Set_State_Left_Right_eye (-1);
		} else {
			State_Left_Right = true;
		}
			
	}

	void Set_State_Left_Right_eye (float State)
	{
		if (Eye_Player_Left != null && Eye_Player_Right != null) {
			Eye_Player_Left.transform.localScale = new Vector2 (State * Mathf.Abs (Eye_Player_Left.transform.localScale.x), Eye_Player_Left.transform.localScale.y);

			Eye_Player_Right.transform.localScale = new Vector2 (State * Mathf.Abs (Eye_Player_Right.transform.localScale.x), Eye_Player_Right.transform.localScale.y);
		}
	}

	void Update ()
	{
		Get_Input_KeyBoard_and_AddVel_Y ();
		AddVel_X_Follow_State ();
		Switch_State_When_Hit_Wall ();
	
	}

	void Get_Input_KeyBoard_and_AddVel_Y ()
	{
		if (!die) {
			// && binds tighter than ||, so either a click or a touch in its Began phase counts.
			// The touch is only read when one exists.
			if (Input.GetMouseButtonDown (0) || Input.touchCount > 0 && Get_Touch_and_Position ()) {
				Rect RTButton_info;

				// A tap inside this fixed screen-pixel rectangle is left to the UI buttons and
				// causes no jump.
				RTButton_info = new Rect (28, 268, 60, 222);
				if (RTButton_info.Contains (Input.mousePosition) || RTButton_info.Contains (Position_Touch)) {
					return;
				}
				if (!allow_movement) {
					allow_movement = true;
					myBody.simulated = true;
					GetComponent<EffectUpAndDown> ().allow_run_effect = false;
					Fade_panel.allow_Fade_Panel = true;
					Instantiate (Resources.Load ("Score"));
					Destroy (GameObject.Find ("Effect_Background_Shuriken"));
					Destroy (GameObject.Find ("Shuriken(Clone)"));
				}
				myBody.velocity = new Vector2 (myBody.velocity.x, jumpForce_Y);
				AudioM.Audio.PlayOneShot (AudioM.Jump);

			}
		}
	}

	public bool Get_Touch_and_Position ()
	{
		Touch Mytouch = Input.GetTouch (0);
		Position_Touch = Mytouch.position;
		if (Mytouch.phase == TouchPhase.Began) {

			return true;
		}
		return false;
	}

	void AddVel_X_Follow_State ()
	{
		if (State_Left_Right) {
			myBody.velocity = new Vector2 (Vel_X, myBody.velocity.y);
		} else {
			myBody.velocity = new Vector2 (-Vel_X, myBody.velocity.y);
		}	
		// Hit_Wall clears once the player is back inside the walls. This re-arms wall detection
		// and lets one spike batch be placed at the next wall hit. The first return only arms
		// scoring; each later one awards a point.
		if (Hit_Wall) {
			if (transform.position.x < 2.64f && transform.position.x > -2.64f) {
				if (check_allow_increase_Score) {
					allow_increase_Score = true;
				}
				check_allow_increase_Score = true;
				Hit_Wall = false;
				Allow_Spike_Create = true;
			}
		}
	}

	/// <summary>
	/// Hit_Wall guards the flip, so direction changes once per wall contact and not on every frame
	/// spent past the limit.
	/// </summary>
	void Switch_State_When_Hit_Wall ()
	{
		if (!Hit_Wall) {
			if (transform.position.x >= 2.64f || transform.position.x <= -2.64f) {
				Hit_Wall = true;
				if (!die) {
					AudioM.Audio.PlayOneShot (AudioM.HitWall);
				}
				if (!State_Left_Right) {
					State_Left_Right = true;
					Set_State_Left_Right_eye (1);
				} else {
					State_Left_Right = false;
					Set_State_Left_Right_eye (-1);
				}
					
			}
		}
	}
}
