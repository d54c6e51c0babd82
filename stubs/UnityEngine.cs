// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members the game's scripts call, plus Engine, the loop that the start drives in place of Unity's.
// Audio, OpenURL and Quit print what they would do; PlayerPrefs is kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public Transform transform => GetComponent<Transform>();

		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>Finds an active object by name, as Unity does.</summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.active && o.name == name);

		/// <summary>Calls every component's method of that name; a string value is converted to its parameter.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				foreach (MethodInfo m in c.GetType().GetMethods(Engine.Flags).Where(m => m.Name == methodName))
				{
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(value, ps[0].ParameterType, CultureInfo.InvariantCulture) };
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
				}
			if (!received)
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component { }

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name + (AudioListener.volume == 0 ? " (muted)" : ""));
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => Engine.FrameStep * timeScale;
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static int loadedLevel => Array.IndexOf(Engine.scenes, Engine.scene);

		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => Engine.pending = Engine.scenes[index];

		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	public enum KeyCode { Delete }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	/// <summary>
	/// Wraps the Java object that a call reaches; Call finds its method by name and arguments. It holds
	/// no native reference, so Dispose has nothing to release.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
		readonly object target;
		protected string className;

		public AndroidJavaObject(object target) => this.target = target;

		public T GetStatic<T>(string fieldName) => statics.TryGetValue(className + "." + fieldName, out object v) ? (T)v : default;
		public void SetStatic<T>(string fieldName, T value) => statics[className + "." + fieldName] = value;

		public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

		public T Call<T>(string methodName, params object[] args) =>
			(T)target.GetType().GetMethod(methodName, args.Select(a => a.GetType()).ToArray()).Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null) => this.className = className;
	}

	/// <summary>
	/// Not Unity's API: the engine's loop, driven by the start. build makes a named scene's objects, as
	/// its scene file would; Awake then runs on them all. A load asked for during a frame or a message
	/// happens after it.
	/// </summary>
	public static class Engine
	{
		public const float FrameStep = 1f / 60;
		public const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static string[] scenes;
		public static Action<string> build;
		public static string scene;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static KeyCode? keyDown;
		public static bool quit;
		internal static string pending;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Load(string name)
		{
			if (!scenes.Contains(name))
				throw new ArgumentException("no scene " + name);
			objects.Clear();
			started.Clear();
			scene = name;
			build(name);
			foreach (MonoBehaviour b in Behaviours())
				Run(b, "Awake");
		}

		/// <summary>One frame: Start on the behaviours not yet started, then Update on all.</summary>
		public static void Frame()
		{
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list.Where(started.Add))
				if (Run(b, "Start") is IEnumerator routine)
					routine.MoveNext();
			foreach (MonoBehaviour b in list)
				Run(b, "Update");
			keyDown = null;
			LoadPending();
		}

		/// <summary>A click, touch or message on a named object, active or not; SetActive is a button wired to the object itself.</summary>
		public static void Send(string objectName, string methodName, string value)
		{
			GameObject o = objects.Find(x => x.name == objectName) ?? throw new ArgumentException("no object " + objectName);
			if (methodName == "SetActive")
				o.SetActive(bool.Parse(value));
			else
				o.SendMessage(methodName, value);
			LoadPending();
		}

		static void LoadPending()
		{
			string name = pending;
			pending = null;
			if (name != null)
				Load(name);
		}

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		static object Run(MonoBehaviour b, string method) =>
			b.GetType().GetMethod(method, Flags, Type.EmptyTypes)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
	}
}
