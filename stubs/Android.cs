// Stand-in for the engine's Android bridge (AndroidJavaClass, AndroidJavaObject), not Android: no
// Java runs. A call that returns nothing is printed with the object it is made on, which names the
// calls made on it before; a Java static field is named, not looked up.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string description;

		public AndroidJavaObject (string description)
		{
			this.description = description;
		}

		public override string ToString ()
		{
			return description;
		}

		public void Call (string method, params object[] args)
		{
			Engine.Log (description + "." + method + "(" + string.Join (", ", args) + ")");
		}

		/// <summary>
		/// The Intent's builder methods return the Intent itself, which from then on shows the call.
		/// </summary>
		public T Call<T> (string method, params object[] args)
		{
			description += "." + method + "(" + string.Join (", ", args) + ")";
			return (T)(object)this;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}

		public T GetStatic<T> (string field)
		{
			return (T)(typeof (T) == typeof (string) ? (object)(description + "." + field) : new AndroidJavaObject (description + "." + field));
		}

		public T CallStatic<T> (string method, params object[] args)
		{
			return (T)(object)new AndroidJavaObject (description + "." + method + "(" + string.Join (", ", args) + ")");
		}
	}
}
