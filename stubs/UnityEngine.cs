// Stand-in for the Unity engine, not Unity itself: the members that src/ calls, and the Engine class
// through which host/ does the engine's part (scenes, frames, input, physics). No rendering,
// sprites or layout. What a user would see or hear is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The frame loop: Start once before a behaviour's first Update, physics and triggers, Update,
	/// coroutines, then the frame's destroys (OnDestroy) and scene load.
	/// </summary>
	public static class Engine
	{
		public static TextWriter Output = Console.Out;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static Dictionary<string, Object> ResourceObjects = new Dictionary<string, Object> ();
		public static List<GameObject> Roots = new List<GameObject> ();
		public static string SceneName;
		public static double time;
		internal static string levelToLoad;
		internal static List<GameObject> toDestroy = new List<GameObject> ();
		static List<(MonoBehaviour owner, IEnumerator routine, double resume)> routines = new List<(MonoBehaviour, IEnumerator, double)> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();

		public static void Log (object message)
		{
			Output.WriteLine (message.ToString ().Replace ("\n", "\\n"));
		}

		public static IEnumerable<GameObject> All ()
		{
			return Roots.SelectMany (Tree);
		}

		static IEnumerable<GameObject> Tree (GameObject g)
		{
			return new[] { g }.Concat (g.children.SelectMany (Tree));
		}

		public static void Load (string name)
		{
			foreach (GameObject g in Roots.ToList ()) {
				Remove (g);
			}
			routines.Clear ();
			contacts.Clear ();
			levelToLoad = null;
			SceneName = name;
			Scenes [name] ();
			Log ("Scene loaded: " + name);
		}

		static void Remove (GameObject g)
		{
			foreach (GameObject child in g.children.ToList ()) {
				Remove (child);
			}
			g.components.OfType<MonoBehaviour> ().ToList ().ForEach (b => Send (b, "OnDestroy"));
			g.destroyed = true;
			g.components.ForEach (c => c.destroyed = true);
			(g.parent == null ? Roots : g.parent.children).Remove (g);
		}

		public static void Tap (float x, float y)
		{
			Input.mouseDown = true;
			Input.mousePosition = new Vector3 (x, y);
			Frame ();
		}

		public static void Frame ()
		{
			// Every frame lasts exactly 1/60 s here, unlike Unity, where deltaTime is the measured
			// length of the previous frame.
			Time.deltaTime = 1 / 60f;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started).ToList ()) {
				b.started = true;
				Send (b, "Start");
			}
			Physics ();
			foreach (MonoBehaviour b in Behaviours ().Where (b => b.started).ToList ()) {
				Send (b, "Update");
			}
			foreach (var r in routines.Where (r => time >= r.resume).ToList ()) {
				routines.Remove (r);
				Run (r.owner, r.routine);
			}
			toDestroy.Distinct ().Where (g => !g.destroyed).ToList ().ForEach (Remove);
			toDestroy.Clear ();
			if (levelToLoad != null) {
				Load (levelToLoad);
			}
			Input.mouseDown = false;
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return All ().SelectMany (g => g.components.OfType<MonoBehaviour> ());
		}

		static void Send (MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal static void Run (MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.destroyed && routine.MoveNext ()) {
				// Every yield must be a WaitForSeconds: yield return null fails on reading seconds
				// and any other value fails on this cast, unlike Unity, where null waits one
				// frame.
				routines.Add ((owner, routine, time + ((WaitForSeconds)routine.Current).seconds));
			}
		}

		/// <summary>
		/// Simulated bodies fall and move; two overlapping boxes, one of them on a simulated body,
		/// call OnTriggerEnter2D on both objects once per new contact.
		/// </summary>
		static void Physics ()
		{
			List<GameObject> all = All ().ToList ();
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in all.Select (g => g.GetComponent<Rigidbody2D> ()).Where (r => r != null && r.simulated)) {
				// Gravity is a fixed 9.81 units per second squared downward, with no gravity
				// scale, mass or drag, unlike Unity's Rigidbody2D, which applies the project
				// gravity times the body's gravityScale.
				body.velocity = new Vector2 (body.velocity.x, body.velocity.y - 9.81f * dt);
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3 (p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
			}
			List<Collider2D> colliders = all.Select (g => g.GetComponent<Collider2D> ()).Where (c => c != null).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					// Any such overlap sends OnTriggerEnter2D, and no exit or stay message is ever
					// sent, unlike Unity, which sends trigger messages only for colliders marked
					// isTrigger and otherwise resolves a collision.
					if ((Simulated (a) || Simulated (b)) && Overlap (a, b) && now.Add ((a, b)) && !contacts.Contains ((a, b))) {
						a.gameObject.components.OfType<MonoBehaviour> ().ToList ().ForEach (m => Send (m, "OnTriggerEnter2D", b));
						b.gameObject.components.OfType<MonoBehaviour> ().ToList ().ForEach (m => Send (m, "OnTriggerEnter2D", a));
					}
				}
			}
			contacts = now;
		}

		static bool Simulated (Collider2D c)
		{
			Rigidbody2D body = c.GetComponent<Rigidbody2D> ();
			return body != null && body.simulated;
		}

		static bool Overlap (Collider2D a, Collider2D b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Math.Abs (pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs (pa.y - pb.y) * 2 < a.size.y + b.size.y;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// Like the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (Alive (a), Alive (b));
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		static Object Alive (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed ? null : o;
		}

		/// <summary>
		/// Copies the object with its components' fields and its children; fields that pointed inside
		/// the original then point at the copies.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			var map = new Dictionary<Object, Object> ();
			// Only a GameObject can be copied: a component passed here fails on this cast, unlike
			// Unity, which copies the component's GameObject and returns the copied component.
			GameObject copy = Copy ((GameObject)original, map, null);
			copy.name += "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ()) {
				for (Type t = c.GetType (); t != typeof (Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object mapped)) {
							f.SetValue (c, mapped);
						}
					}
				}
			}
			Engine.Roots.Add (copy);
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy (GameObject g, Dictionary<Object, Object> map, GameObject parent)
		{
			var copy = new GameObject (g.name, parent) { tag = g.tag };
			map [g] = copy;
			copy.components = g.components.Select (c => (Component)(map [c] = (Component)c.MemberwiseClone ())).ToList ();
			g.children.ForEach (child => Copy (child, map, copy));
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			// Destroying a component does nothing here, unlike Unity, which removes that component
			// at the end of the frame.
			if (obj is GameObject g) {
				Engine.toDestroy.Add (g);
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public List<Component> components = new List<Component> ();
		public List<GameObject> children = new List<GameObject> ();
		public GameObject parent;

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			parent?.children.Add (this);
			AddComponent<Transform> ();
		}

		public Transform transform => GetComponent<Transform> ();

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Engine.All ().FirstOrDefault (g => g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Run (this, routine);
		}

		public static void print (object message)
		{
			Engine.Log (message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool simulated = true;
	}

	/// <summary>
	/// An axis-aligned box of this size, centred on the object.
	/// </summary>
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip)
		{
			Engine.Log ("AudioSource.PlayOneShot " + clip.name);
		}
	}

	public class CanvasGroup : Component
	{
		float value = 1;

		public float alpha {
			get { return value; }
			set { this.value = Math.Clamp (value, 0, 1); }
		}
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 forward = new Vector3 (0, 0, 1);

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion { w = 1 };

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360, length = Math.Sqrt (axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float s = (float)(Math.Sin (half) / length);
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos (half) };
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion {
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
			};
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// A mouse press lasts one frame; there are no touches.
	/// </summary>
	public static class Input
	{
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount => 0;

		public static bool GetMouseButtonDown (int button)
		{
			return mouseDown && button == 0;
		}

		public static Touch GetTouch (int index)
		{
			throw new ArgumentException ("Index out of bounds.");
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		/// <summary>
		/// Excludes max.
		/// </summary>
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}

		/// <summary>
		/// Includes both ends.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (max - min) * (float)(generator.Next () / (double)(int.MaxValue - 1));
		}

		public static int RandomRange (int min, int max)
		{
			return Range (min, max);
		}
	}

	public static class Mathf
	{
		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Log (message);
		}
	}

	public static class Screen
	{
		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Engine.Log ("Screen.SetResolution " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
		}
	}

	public static class Application
	{
		public static string productName = "", companyName = "";

		/// <summary>
		/// Replaces the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
		}

		public static void OpenURL (string url)
		{
			Engine.Log ("Application.OpenURL " + url);
		}
	}

	/// <summary>
	/// Kept in memory for the whole run of the program.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static bool HasKey (string key)
		{
			return ints.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return ints.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			// A path with no registered object throws KeyNotFoundException here, unlike Unity,
			// where Resources.Load returns null.
			return Engine.ResourceObjects [path];
		}
	}
}
