/*
 * Shows the score and adds one point each time the movement script raises allow_increase_Score. It
 * clears the flag so each wall return counts once, and adds no points after death.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	MoveMentPlayer MMP;
	GUIText Text;
	public int iScore;

	void Start ()
	{
		MMP = GameObject.Find ("Player").GetComponent<MoveMentPlayer> ();
		Text = GetComponent<GUIText> ();
		Text.text = iScore.ToString ();
	}

	void Update ()
	{
		if (MMP.allow_increase_Score && !MMP.die) {
			iScore++;
			Text.text = iScore.ToString ();
			MMP.allow_increase_Score = false;
		}
	}
}
