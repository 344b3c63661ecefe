// Stand-in for the Unity engine (UnityEngine.dll), which can't be had outside the editor and player.
// It holds only the members that the two screens call, plus Player: a plain player loop that the
// start drives frame by frame. Nothing is rendered; GUI.Label records what each frame draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString () => $"({x:0.#}, {y:0.#}, {width:0.#} x {height:0.#})";
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	/// <summary>Blank placeholders: there is no art here.</summary>
	public class Texture { }
	public class Texture2D : Texture { }
	public class Font { }

	public class GameObject {
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		readonly List<Component> components = new List<Component> ();
		public readonly string name;
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GUITexture guiTexture => GetComponent<GUITexture> ();

		public static GameObject Find (string name) => scene.Find (o => o.name == name);

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour behaviour)
				Player.behaviours.Add (behaviour);
			return component;
		}

		public T GetComponent<T> () where T : Component => (T)components.Find (c => c is T);

		/// <summary>Calls the method of that name on each behaviour of the object, as a native plug-in does.</summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					Player.Call (c, methodName, value);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public GUITexture guiTexture => gameObject.guiTexture;
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Behaviour : Component { }

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Texture texture;

		/// <summary>Screen pixels, origin bottom left: the position is a fraction of the screen, the inset is in pixels.</summary>
		public Rect GetScreenRect () => new Rect (transform.position.x * Screen.width + pixelInset.x,
			transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) => Debug.Log (message);

		public void StartCoroutine (string methodName) => Player.Resume ((IEnumerator)Player.Call (this, methodName));
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Time {
		public static float time => Player.frames * Player.frameStep;
	}

	public static class Input {
		internal static bool tapped;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) => tapped && button == 0;
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI {
		/// <summary>The texts drawn in the last frame, in order.</summary>
		public static readonly List<string> drawn = new List<string> ();
		public static void Label (Rect position, string text, GUIStyle style) => drawn.Add (text);
	}

	/// <summary>Kept in a plain file in the working directory, so values carry from one run to the next.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static List<string> Lines () => File.Exists (file) ? new List<string> (File.ReadAllLines (file)) : new List<string> ();

		public static int GetInt (string key)
		{
			string line = Lines ().Find (l => l.StartsWith (key + "="));
			return line == null ? 0 : int.Parse (line.Substring (key.Length + 1));
		}

		public static void SetInt (string key, int value)
		{
			List<string> lines = Lines ();
			lines.RemoveAll (l => l.StartsWith (key + "="));
			lines.Add (key + "=" + value);
			File.WriteAllLines (file, lines);
		}
	}

	public static class Application {
		/// <summary>What the open screen asked of the engine: scenes to load and scripts to evaluate.</summary>
		public static readonly List<string> asked = new List<string> ();

		static void Ask (string what)
		{
			Console.WriteLine (what);
			asked.Add (what);
		}

		/// <summary>No scene exists to load: the request is printed and recorded.</summary>
		public static void LoadLevel (string name) => Ask ("LoadLevel " + name);

		/// <summary>There is no browser here: the script is printed and recorded.</summary>
		public static void ExternalEval (string script) => Ask ("ExternalEval " + script);
	}

	/// <summary>
	/// Stand-in only: the player loop. Each frame runs Start once for every new behaviour, then Update,
	/// then the coroutines whose wait is over, then OnGUI, and Time.time advances by one frame step.
	/// </summary>
	public static class Player {
		internal const float frameStep = 1f / 30;
		internal static int frames;
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static readonly List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)> ();

		/// <summary>An empty scene at time 0.</summary>
		public static void Open ()
		{
			frames = 0;
			GameObject.scene.Clear ();
			behaviours.Clear ();
			started.Clear ();
			waiting.Clear ();
			GUI.drawn.Clear ();
			Application.asked.Clear ();
		}

		/// <summary>Runs one frame; a tap, when given, is the mouse button going down there in this frame.</summary>
		public static void Frame (Vector3? tap = null)
		{
			Input.tapped = tap.HasValue;
			Input.mousePosition = tap ?? Input.mousePosition;
			MonoBehaviour[] now = behaviours.ToArray ();
			foreach (MonoBehaviour b in now)
				if (started.Add (b))
					Call (b, "Start");
			foreach (MonoBehaviour b in now)
				Call (b, "Update");
			foreach (var w in waiting.ToArray ()) {
				if (w.at <= Time.time) {
					waiting.Remove (w);
					Resume (w.routine);
				}
			}
			GUI.drawn.Clear ();
			foreach (MonoBehaviour b in now)
				Call (b, "OnGUI");
			Input.tapped = false;
			frames++;
		}

		/// <summary>Calls a behaviour's method by name, private or not, as the engine does; a missing one is skipped.</summary>
		internal static object Call (object target, string name, params object[] args)
		{
			MethodInfo method = target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke (target, args);
		}

		/// <summary>Runs a coroutine to its next yield; a WaitForSeconds holds it until that time has passed.</summary>
		internal static void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ())
				waiting.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}
