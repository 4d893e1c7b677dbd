// Stand-in for the Unity host (UnityEngine): the frame loop that calls the scripts' messages, coroutines,
// scene loading (Application), Input set by the host, Time, Debug, PlayerPrefs (in memory), Resources
// (blank placeholders) and Handheld. The start registers each scene's builder with Application.AddLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;

		/// <summary>Calls a script's message by name, as Unity does, whether it is public or not.</summary>
		internal static void Call (Component component, string name, params object[] args)
		{
			var key = (component.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && !component.destroyed)
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		internal static void Wake (Component component)
		{
			if (building || !(component is Behaviour behaviour)) return;
			if (!component.awoken)
			{
				component.awoken = true;
				Call(component, "Awake");
			}
			if (behaviour.enabled) Call(component, "OnEnable");
		}

		internal static void Switch (GameObject gameObject, bool on)
		{
			if (!gameObject.activeInHierarchy) return;
			foreach (var component in gameObject.components.ToArray())
				if (on) Wake(component);
				else if (component.awoken) Call(component, "OnDisable");
			foreach (var child in gameObject.transform.children.ToArray()) Switch(child.gameObject, on);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			if (body.MoveNext()) routines.Add((owner, body));
		}

		static bool Ready (object wait) => wait is WaitForSeconds seconds ? Time.time >= seconds.until : !(wait is AsyncOperation operation) || operation.isDone;

		/// <summary>Each active, enabled, awake script gets Start once, then the given message.</summary>
		static void Each (string message)
		{
			foreach (var gameObject in objects.ToArray())
				foreach (var component in gameObject.components.ToArray())
				{
					if (!(component is Behaviour behaviour) || !behaviour.enabled || !component.awoken || !gameObject.activeInHierarchy) continue;
					if (!component.started)
					{
						component.started = true;
						Call(component, "Start");
					}
					else if (message != null) Call(component, message);
				}
		}

		internal static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Each(null);
			Each("Update");
			foreach (var routine in routines.ToArray())
				if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (Ready(routine.body.Current) && !routine.body.MoveNext()) routines.Remove(routine);
			Each(null);
			Each("LateUpdate");
			Physics.Contacts();
			Application.Step();
			foreach (var obj in doomed.ToArray()) Remove(obj);
			doomed.Clear();
			Input.keysUp.Clear();
			Input.mouseButtonsDown.Clear();
			Input.mouseButtonsUp.Clear();
			Application.LoadPending();
		}

		internal static void Remove (Object obj)
		{
			// Neither branch sends OnDestroy, whereas Unity calls it on each script it destroys.
			if (obj.destroyed) return;
			if (obj is Component component)
			{
				if (component.awoken && component.gameObject.activeInHierarchy) Call(component, "OnDisable");
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			var gameObject = (GameObject)obj;
			gameObject.SetActive(false);
			foreach (var child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
			gameObject.transform.parent?.children.Remove(gameObject.transform);
			foreach (var part in gameObject.components) part.destroyed = true;
			gameObject.destroyed = true;
			objects.Remove(gameObject);
		}

		internal static void Build (Action build)
		{
			foreach (var root in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) Remove(root);
			int first = objects.Count;
			building = true;
			build?.Invoke();
			building = false;
			foreach (var root in objects.Skip(first).Where(o => o.transform.parent == null).ToArray()) Switch(root, true);
		}
	}

	public static class Application
	{
		static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static string pending;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; } = -1;
		/// <summary>Recorded for the host: whether Quit was called, and the last address opened.</summary>
		public static bool quitCalled;
		public static string openedURL;

		/// <summary>Host side: registers a scene by name; build creates its objects, as a scene file would.</summary>
		public static void AddLevel (string name, Action build)
		{
			levels.RemoveAll(level => level.name == name);
			levels.Add((name, build));
		}

		/// <summary>Host side: runs frames of the game.</summary>
		public static void RunFrames (int count, float deltaTime = 0.02f)
		{
			for (int i = 0; i < count; i++) Host.Frame(deltaTime);
		}

		/// <summary>Takes effect at the end of the frame; an unknown name loads an empty scene.</summary>
		public static void LoadLevel (string name) => pending = name;
		public static void LoadLevel (int index) => LoadLevel(levels[index].name);

		/// <summary>progress rises over a few frames; then the scene loads.</summary>
		public static AsyncOperation LoadLevelAsync (string name)
		{
			var operation = new AsyncOperation { level = name };
			loading.Add(operation);
			return operation;
		}

		internal static void Step ()
		{
			foreach (var operation in loading.ToArray())
				if (operation.progress < 0.9f) operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
				else
				{
					loading.Remove(operation);
					operation.progress = 1;
					operation.isDone = true;
					LoadLevel(operation.level);
				}
		}

		internal static void LoadPending ()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			loadedLevel = levels.FindIndex(level => level.name == name);
			// For a name that is not in the build, Unity instead reports an error and keeps the
			// current scene.
			if (loadedLevel < 0) Debug.Log("Scene " + name + " has nothing to build: empty scene");
			Host.Build(loadedLevel < 0 ? null : levels[loadedLevel].build);
			loadedLevelName = name;
		}

		public static void Quit ()
		{
			// The call is only recorded, whereas a built Unity player closes.
			quitCalled = true;
			Debug.Log("Application.Quit");
		}

		public static void OpenURL (string url)
		{
			// The address is only recorded and logged, whereas Unity opens it in the system's
			// browser.
			openedURL = url;
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal string level;
	}

	public class WaitForSeconds
	{
		internal readonly float until;
		/// <summary>
		/// The end time is fixed when the object is made, whereas Unity counts from the yield, so a
		/// kept instance here never waits again after its first end.
		/// </summary>
		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android }
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>The host sets these; keys and mouse buttons are cleared after each frame.</summary>
	public static class Input
	{
		public static readonly List<KeyCode> keysUp = new List<KeyCode>();
		public static readonly List<int> mouseButtonsDown = new List<int>(), mouseButtonsUp = new List<int>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static bool GetKeyUp (KeyCode key) => keysUp.Contains(key);
		public static bool GetMouseButtonDown (int button) => mouseButtonsDown.Contains(button);
		public static bool GetMouseButtonUp (int button) => mouseButtonsUp.Contains(button);
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine(message);
		public static void LogError (object message) => Console.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public static float GetFloat (string key, float defaultValue = 0) => floats.TryGetValue(key, out float value) ? value : defaultValue;
		public static void SetFloat (string key, float value) => floats[key] = value;
		public static void DeleteAll () => floats.Clear();
	}

	public static class Resources
	{
		/// <summary>No assets here: a blank, inactive GameObject named after the path's last part.</summary>
		public static Object Load (string path)
		{
			var placeholder = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			placeholder.SetActive(false);
			return placeholder;
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// This only logs, whereas Unity vibrates the device on handheld platforms.
		/// </summary>
		public static void Vibrate () => Debug.Log("Handheld.Vibrate");
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
