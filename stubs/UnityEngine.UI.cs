// Stand-in for Unity's UI (UnityEngine.UI), not Unity itself: the label that src/ calls, and the
// button through which host/ presses the scenes' buttons. No rendering or layout.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = new Color (1, 1, 1, 1);
	}

	/// <summary>
	/// onClick as the Inspector sets it: one public method of a component, with an optional string
	/// argument.
	/// </summary>
	public class Button : Component
	{
		public Component target;
		public string method;
		public string argument;

		public void Click ()
		{
			target.GetType ().GetMethod (method).Invoke (target, argument == null ? null : new object[] { argument });
		}
	}
}
