using UnityEngine;

public class SetResolution : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Forces 480x800 fullscreen, then moves straight on to the GamePlay scene.
		Screen.SetResolution (480, 800, true);
		Application.LoadLevel("GamePlay");
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
