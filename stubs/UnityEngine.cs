// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which is
// not on these machines. It does the engine's work for the scripts: objects and components, active
// flags, messages, Awake/Start/Update, Invoke and coroutines on game time scaled by Time.timeScale,
// keys held, PlayerPrefs in memory and scene loads. Engine is the stand-in's own player loop, which
// the host drives frame by frame; the host also gives it the build settings and builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> Objects = new List<GameObject>();
		public static string[] Scenes;
		public static Action<int> Build;
		public static int loadedLevel;
		public static bool quit;
		internal static int? pending;
		static List<GameObject> kept = new List<GameObject>();
		static List<(MonoBehaviour owner, double at, Action run, string method)> timers = new List<(MonoBehaviour, double, Action, string)>();
		static double now;

		internal static void Keep(GameObject target) { kept.Add(target); }

		internal static void After(MonoBehaviour owner, float seconds, Action run, string method = null) { timers.Add((owner, now + seconds, run, method)); }

		internal static void Cancel(MonoBehaviour owner, string method) { timers.RemoveAll(t => t.owner == owner && t.method == method); }

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				After(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
		}

		internal static void Wake()
		{
			foreach (var b in Behaviours().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				b.Message("Awake");
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Objects.Where(o => o.activeSelf).SelectMany(o => o.Behaviours());
		}

		// One frame at 60 a second: a scene asked for in the last frame is loaded, then Start and
		// Update run on active objects, then the timed calls that are due.
		public static void Frame()
		{
			if (pending != null)
			{
				Objects.RemoveAll(o => !kept.Contains(o));
				timers.RemoveAll(t => !Objects.Contains(t.owner.gameObject));
				loadedLevel = pending.Value;
				pending = null;
				Console.WriteLine("Scene loaded: " + Scenes[loadedLevel]);
				Build(loadedLevel);
			}
			Wake();
			Input.NextFrame();
			// Each frame lasts exactly one sixtieth of a second times timeScale. In Unity,
			// deltaTime is the real measured frame time, scaled.
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			var live = Behaviours().ToList();
			foreach (var b in live.Where(b => !b.started))
			{
				b.started = true;
				b.Message("Start");
			}
			foreach (var b in live.Where(b => b.gameObject.activeSelf))
				b.Message("Update");
			var due = timers.Where(t => t.at <= now).OrderBy(t => t.at).ToList();
			timers.RemoveAll(due.Contains);
			foreach (var t in due)
				t.run();
		}
	}

	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) { return o != null; }

		public static void DontDestroyOnLoad(Object target) { Engine.Keep((GameObject)target); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool active { get { return activeSelf; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Activating an object wakes every behaviour that has not yet been awoken on any active
		/// object, not only on this one. No OnEnable or OnDisable is sent, whereas Unity sends
		/// them.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.Wake();
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		internal IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().ToList(); }

		/// <summary>
		/// A message that no script can receive is silently dropped here. Unity's SendMessage, by
		/// default, logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in Behaviours()) b.Message(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Transform : Component
	{
		public Vector3 eulerAngles;
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Message(string method, object value = null)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		public void Invoke(string methodName, float time) { Engine.After(this, time, () => Message(methodName), methodName); }
		public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName); }
		public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
	}

	public class Collider : Component { }
	public class Collision { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// The empty body means no sound is played, whereas Unity would start the clip.
		/// </summary>
		public void Play() { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Only these two keys exist, so any other key name is rejected by the host.
	/// </summary>
	public enum KeyCode { Space, Escape }

	public static class Input
	{
		public static HashSet<KeyCode> Held = new HashSet<KeyCode>(), Released = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return Held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void NextFrame()
		{
			up = Released;
			Released = new HashSet<KeyCode>();
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are kept only in memory and are lost when the process ends. Unity writes them to
		/// persistent storage.
		/// </summary>
		public static SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		/// <summary>
		/// The URL is printed instead of being opened in a browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator -(Vector3 v) { return new Vector3(-v.x, -v.y, -v.z); }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Scrollbar : Component
	{
		public float size;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.pending = sceneBuildIndex; }

		public static void LoadScene(string sceneName)
		{
			int index = Array.IndexOf(Engine.Scenes, sceneName);
			if (index < 0)
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build settings");
			else
				LoadScene(index);
		}
	}
}
