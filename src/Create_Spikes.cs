/*
 * Places batches of spikes at distinct random heights on the side the player is moving toward,
 * whenever the movement script reports a wall hit and allows a batch. It shares flags with the
 * spike objects: setting allow_Destroy makes every existing spike remove itself and bump
 * Count_Num_Destroyed. A new batch is placed only when that count is -1 (the first batch) or
 * equals Level_Spike.
 */
using UnityEngine;

public class Create_Spikes : MonoBehaviour
{

	MoveMentPlayer MMP;
	public GameObject Spike;
	public int Level_Spike = 2;

	public bool allow_Destroy;
	public int Count_Num_Destroyed = -1;

	bool First_Spike;

	int Icount_Level;

	int Rand_Spike_Y;
	float[] Save_Position_Spike_Y;
	int Icount_Save;

	/// <summary>
	/// These are the eleven heights a spike can take; each batch's record of used heights is given
	/// this same length.
	/// </summary>
	float[] Position_Spike_Y = {4.584f,3.674f,2.768f,1.858f,0.948f,0.033f,-0.877f,-1.787f,-2.700f,-3.61f,-4.52f};

	public bool allow_Create_shuriken;

	void Start ()
	{
		MMP = GetComponent<MoveMentPlayer> ();
		Create_Spike ();
	}

	void Update ()
	{
		if (MMP.Hit_Wall && !MMP.die) {
			Create_Spike ();
		}
	}



	void Create_Spike ()
	{
		if (!MMP.State_Left_Right) {
			Set_Pos_Spike (-Mathf.Abs (Spike.transform.position.x), 1);
		} else {
			Set_Pos_Spike (Mathf.Abs (Spike.transform.position.x), -1);	
		}
	}

	void Set_Pos_Spike (float positionX, float Scale_X)
	{
		if (MMP.Allow_Spike_Create) {
			if (First_Spike) {
				allow_Destroy = true;
			}
			// A count of -1 marks the first batch; after that, a new batch waits until every spike
			// of the previous batch has counted its own removal.
			if (Count_Num_Destroyed == -1 || Count_Num_Destroyed == Level_Spike) {
				
				allow_Destroy = false;
				Icount_Save = 0;
				Save_Position_Spike_Y = new float[Position_Spike_Y.Length];
				Up_Level ();
				// Heights are drawn until Level_Spike distinct ones are placed; a repeated height
				// undoes the step with i-- and draws again.
				for (int i = 1; i <= Level_Spike; i++) {
					Rand_Spike_Y = Random.Range (0, Position_Spike_Y.Length);
					if (Check_Sprite_Trung_Nhau ()) {
						i--;
					} else {
						
						Save_Position_Spike_Y [Icount_Save] = Position_Spike_Y [Rand_Spike_Y];
						Icount_Save++;
						Spike.transform.position = new Vector2 (positionX, Position_Spike_Y [Rand_Spike_Y]);
						Spike.transform.localScale = new Vector2 (Scale_X, 1);
						Instantiate (Spike, Spike.transform.position, Spike.transform.rotation);
					}
				}
				allow_Create_shuriken = true;
				MMP.Allow_Spike_Create = false;
				First_Spike = true;
				Count_Num_Destroyed = 0;
			}
		}
	}

	/// <summary>
	/// Counts batches and grows the batch size by one after Level_Spike batches, wrapping from 7
	/// back to 2. Starting at 2, the first batch has 2 spikes, the second already has 3, and size 3
	/// then holds for three batches.
	/// </summary>
	void Up_Level ()
	{
		Icount_Level++;
		if (Icount_Level == Level_Spike) {
			Icount_Level = 0;
			if (Level_Spike == 7) {
				Level_Spike = 2;
			} else {
				Level_Spike++;
			}
		}
	}

	/// <summary>
	/// Returns true when the height just drawn is already among the Icount_Save heights placed in
	/// this batch.
	/// </summary>
	bool Check_Sprite_Trung_Nhau ()
	{
		if (Icount_Save == 0) {
			return false;
		} else {
			for (int i = 0; i < Icount_Save; i++) {
				if (Position_Spike_Y [Rand_Spike_Y] == Save_Position_Spike_Y [i]) {
					return true;
				}
			}
		}
		return false;
	}
}
