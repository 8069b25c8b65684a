// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which these
// machines lack: only the members that the game's scripts, the example host and the tests call. Engine runs
// what the real engine runs: the life cycle, scaled time, Invoke, coroutines and the build's scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		internal virtual void Kill () { destroyed = true; }

		/// <summary>
		/// Destroy takes effect at once in this stub: the object leaves Engine.objects and turns
		/// false within the same call, while Unity waits until the end of the current frame.
		/// </summary>
		public static void Destroy (Object o) { if (o) o.Kill (); }

		public static void DontDestroyOnLoad (Object o) { ((o as Component)?.gameObject ?? (GameObject)o).keep = true; }

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object {
		internal bool active = true, keep;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes in this stub: Awake and Start of newly shown behaviours wait for
		/// the next Engine.Frame, and OnEnable and OnDisable are never called, while Unity runs
		/// Awake and OnEnable inside SetActive.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		/// <summary>
		/// The component is only added; its Awake waits for the next frame's Wake, where Unity
		/// calls it inside AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this, name = name };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>Finds a live object by name, active or not, so that the host can tap any of them.</summary>
		public static GameObject Find (string name) { return Engine.objects.LastOrDefault (o => o.name == name); }

		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				received |= behaviour.Call (methodName, value);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		internal override void Kill () {
			base.Kill ();
			components.ForEach (c => c.destroyed = true);
			transform.children.ToList ().ForEach (t => t.gameObject.Kill ());
			transform.parent = null;
			Engine.objects.Remove (this);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent {
			get { return parentTransform; }
			// Setting the parent keeps localPosition, so the world position shifts with the new
			// parent; Unity's parent setter keeps the world position instead.
			set { parentTransform?.children.Remove (this); parentTransform = value; value?.children.Add (this); }
		}

		public Vector3 position {
			// Position is the parent's position plus the local offset, with no rotation or scale,
			// both of which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.invokes.Add ((this, methodName, Time.time + time)); }

		/// <summary>Runs the routine to its first yield at once; Engine resumes it each frame.</summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Engine.routines.Add ((this, routine));
		}

		public static void print (object message) { Debug.Log (message); }

		internal bool Call (string methodName, object value = null) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] arguments = method.GetParameters ().Length == 0 ? null : new [] { value };
			method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return true;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f, 1); } }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Mathf {
		public static int Max (int a, int b) { return Math.Max (a, b); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> keys = new Dictionary<string, object> ();

		public static int GetInt (string key) { return keys.TryGetValue (key, out object value) && value is int number ? number : 0; }
		public static void SetInt (string key, int value) { keys [key] = value; }
		public static void SetString (string key, string value) { keys [key] = value; }
		public static bool HasKey (string key) { return keys.ContainsKey (key); }
		public static void DeleteAll () { keys.Clear (); }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;

		/// <summary>No sound here: the clip is only kept.</summary>
		public void Play () { }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings {
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	/// <summary>A background scene load: progress climbs to 0.9, then waits for allowSceneActivation.</summary>
	public class AsyncOperation {
		public float progress;
		public bool allowSceneActivation = true, isDone;
		internal int scene;

		internal void Tick () {
			if (progress < 0.9f)
				progress = Math.Min (0.9f, progress + Engine.frameTime);
			else if (allowSceneActivation && !isDone) {
				progress = 1;
				isDone = true;
				Engine.pending = scene;
			}
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (string name) { Engine.pending = Engine.IndexOf (name); }

		public static AsyncOperation LoadLevelAsync (string name) {
			AsyncOperation operation = new AsyncOperation { scene = Engine.IndexOf (name) };
			Engine.loads.Add (operation);
			return operation;
		}

		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url + " (no browser here)"); }

		public static void Quit () { Engine.quit = true; }
	}

	/// <summary>The engine's loop, which the host drives: the build's scenes, frames, Invoke and coroutines.</summary>
	public static class Engine {
		public static float frameTime = 0.05f;
		public static bool quit;
		public static string sceneName;
		internal static int pending = -1;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();
		internal static List<AsyncOperation> loads = new List<AsyncOperation> ();
		static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)> ();

		public static void AddScene (int buildIndex, string name, Action build) { scenes [buildIndex] = (name, build); }

		internal static int IndexOf (string name) {
			foreach (var scene in scenes)
				if (scene.Value.name == name)
					return scene.Key;
			Debug.Log ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return -1;
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.gameObject.activeInHierarchy).ToList ();
		}

		/// <summary>Awake for each behaviour first active in the hierarchy, then Start for those not started.</summary>
		static void Wake () {
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.awoken)) {
				behaviour.awoken = true;
				behaviour.Call ("Awake");
			}
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.started)) {
				behaviour.started = true;
				behaviour.Call ("Start");
			}
		}

		public static void Frame () {
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Wake ();
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => b.started))
				if (behaviour && behaviour.gameObject.activeInHierarchy)
					behaviour.Call ("Update");
			foreach (var call in invokes.ToList ())
				if (!call.owner || Time.time >= call.time - 0.0001f) {
					invokes.Remove (call);
					if (call.owner)
						call.owner.Call (call.method);
				}
			foreach (var running in routines.ToList ()) {
				if (running.owner && running.routine.Current is AsyncOperation operation && !operation.isDone)
					continue;
				if (!running.owner || !running.routine.MoveNext ())
					routines.Remove (running);
			}
			loads.ToList ().ForEach (operation => operation.Tick ());
			if (pending >= 0)
				Load ();
		}

		public static void Run (float seconds) {
			for (float time = 0; time < seconds - 0.0001f; time += frameTime)
				Frame ();
		}

		/// <summary>Swaps in the scene: every object but those kept through loads goes, the new scene wakes.</summary>
		static void Load () {
			int index = pending;
			pending = -1;
			objects.Where (o => !o.keep && o.transform.parent == null).ToList ().ForEach (o => Object.Destroy (o));
			loads.Clear ();
			Application.loadedLevel = index;
			sceneName = scenes [index].name;
			scenes [index].build ();
			Wake ();
		}

		public static void Reset () {
			objects.ToList ().ForEach (o => Object.Destroy (o));
			invokes.Clear ();
			routines.Clear ();
			loads.Clear ();
			pending = -1;
			quit = false;
			Time.timeScale = 1;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene (string sceneName) { Application.LoadLevel (sceneName); }
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		public float value;
	}

	public class Image : Component {
		public Color color = Color.white;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}
