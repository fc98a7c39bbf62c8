/*
 * Pulses a text's alpha between about 0.2 and 0.6, stepping by frame time and turning back at each
 * bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class FafeInFafeOut : MonoBehaviour
{
	Text TapToPlay;
	float i ;
	bool fadeout = true;
	bool allow_fade = true;

	void Start ()
	{
		TapToPlay = GetComponent<Text> ();
	}

	void Update ()
	{
		if (allow_fade) {
			FafeInOut ();
		}
	}

	void FafeInOut ()
	{
		if (fadeout) {
			if (i >= 0.6f) {
				fadeout = false;
			}
			i = i + Time.deltaTime;
		} else {
			if (i <= 0.2f) {
				fadeout = true;
			}
			i = i - Time.deltaTime;
		}
		// The counter is the alpha itself, and it starts at 0.
		TapToPlay.color = new Color (TapToPlay.color.r, TapToPlay.color.g, TapToPlay.color.b, i);
	}
}
