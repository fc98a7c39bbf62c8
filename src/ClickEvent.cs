/*
 * Loads the scene whose name the calling UI button passes in.
 */
using UnityEngine;

public class ClickEvent : MonoBehaviour
{

	void Start ()
	{

	}

	void Update ()
	{
	
	}

	public void ClickButton (string Level)
	{
		Application.LoadLevel (Level);
	}
}
