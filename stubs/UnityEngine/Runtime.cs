// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, Resources,
// PlayerPrefs, Debug). The host sets time, input and the platform through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// Frames are 0.02 s times timeScale.
	public static class Time
	{
		/// <summary>
		/// Static imitations of Unity's runtime services whose values the host drives through
		/// Engine: frame times, axes, touches and mouse flags, the platform and a pending scene
		/// load.
		/// </summary>
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return Engine.frame; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static readonly List<Touch> touches = new List<Touch> ();
		internal static bool mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Count; } }

		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0; }
		public static Touch GetTouch (int index) { return touches[index]; }
		/// <summary>
		/// Both mouse queries ignore the button argument and report one shared flag, unlike Unity,
		/// which tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return mouseDown; }
		public static bool GetMouseButtonUp (int button) { return mouseUp; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform { LinuxEditor, Android }

	public class AsyncOperation
	{
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		internal static AsyncOperation loading;

		public static RuntimePlatform platform { get; internal set; }

		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }

		/// Done at the end of a later frame; see Engine.Step.
		public static AsyncOperation LoadLevelAsync (int index) { return loading = new AsyncOperation { scene = index }; }
	}

	public static class Resources
	{
		/// The host's prefab of that path, or null when there is none.
		public static Object Load (string path)
		{
			return Engine.prefabs.TryGetValue (path, out Func<GameObject> definition)
				? new GameObject (path.Substring (path.LastIndexOf ('/') + 1), false) { definition = definition } : null;
		}

		public static void UnloadUnusedAssets () {}
	}

	/// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> store = new SortedDictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) { return store.TryGetValue (key, out object v) ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { store[key] = value; }
		public static string GetString (string key, string defaultValue) { return store.TryGetValue (key, out object v) ? (string)v : defaultValue; }
		public static void SetString (string key, string value) { store[key] = value; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}
}
