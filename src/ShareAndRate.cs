/*
 * Backs the share and rate buttons. Both share methods build a message from the product name, a
 * hashtag and a store link, one of them adding the current score. They pass it to Share, which
 * opens the Android share chooser through Unity's Java bridge. Rate opens the store page.
 */
using UnityEngine;

public class ShareAndRate : MonoBehaviour
{

	public void Share_Text_Link_with_Score ()
	{
		// Finds the score on the object by the name Unity gives the spawned Score instance.
		Score MS = GameObject.Find ("Score(Clone)").GetComponent<Score> ();
		string shareText = "I got " + MS.iScore + " " + "Scores in " + Application.productName + " !" + "\n" + "#SpikeCat"+" "+"https://play.google.com/store/apps/details?id=com.VelroDex.SpikesCat";
		Share (shareText, string.Empty, string.Empty, "Share Using");
	}

	public void Share_Text_Link ()
	{
		string shareText = "Play " + Application.productName + " !" + "\n" + "#SpikeCat"+" "+"https://play.google.com/store/apps/details?id=com.VelroDex.SpikesCat";
		Share (shareText, string.Empty, string.Empty, "Share Using");
	}

	/// <summary>
	/// Builds an ACTION_SEND intent of type text/plain with the subject and text extras. It wraps
	/// the intent in a chooser titled with the subject and starts it from Unity's current activity.
	/// </summary>
	public void Share (string shareText, string imagePath, string url, string subject = "")
	{
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");

		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), shareText);

		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");

		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, subject);
		currentActivity.Call ("startActivity", chooser);
	}

	public void Rate ()
	{
		Application.OpenURL ("market://details?id=com.VelroDex.SpikesCat");
	}
}
