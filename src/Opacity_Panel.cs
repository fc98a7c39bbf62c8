using UnityEngine;

public class Opacity_Panel : MonoBehaviour
{
	CanvasGroup FadePanel;
	float i = 1;
	public bool allow_Fade_Panel;

	// Use this for initialization
	void Start ()
	{
		FadePanel = GetComponent<CanvasGroup> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (allow_Fade_Panel) {
			Fade_Panel ();
		}
	}

	void Fade_Panel ()
	{
		// Alpha falls 2 per second from 1 and stops once i passes -1, about one second later.
		i -= Time.deltaTime*2;
		if (i < -1) {
			allow_Fade_Panel = false;
			return;
		}
		FadePanel.alpha = i;
	}
}
