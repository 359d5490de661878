// Stand-in for the Unity engine's services (time, input, screen, application, logging, saved
// preferences, resources, scenes, cameras, animators and sprites): only what the game's scripts
// call. No renderer: lines are not drawn and animator states are only kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	/// <summary>Input of the current frame, set by the host (Host.Press, Release, Key, Mouse, Touch).</summary>
	public static class Input
	{
		internal static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
			keys.Clear();
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1920 by 1080 here, whereas in Unity these values give the current
		/// window or display size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

		/// <summary>This user's data folder; a test may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get => Directory.CreateDirectory(dataPath).FullName;
			set => dataPath = value;
		}

		/// <summary>
		/// This only sets Host.QuitRequested, which makes Host.Frames stop playing frames, whereas
		/// Unity closes the player.
		/// </summary>
		public static void Quit() => Host.QuitRequested = true;

		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0, bool depthTest = true) { }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static void SetFloat(string key, float value) => floats[key] = value;
		public static bool HasKey(string key) => floats.ContainsKey(key);
		public static void DeleteAll() => floats.Clear();
	}

	/// <summary>Finds a sprite by name among the Resources/*.png files beside the program.</summary>
	public static class Resources
	{
		/// <summary>
		/// Any type other than Sprite gives null here, whereas Unity's Resources.Load loads every
		/// asset type from a Resources folder.
		/// </summary>
		public static T Load<T>(string path) where T : Object =>
			typeof(T) == typeof(Sprite) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))
				? (T)(Object)new Sprite { name = path } : null;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played (the stand-in's own member).</summary>
		public string state;
		public void Play(string stateName) => state = stateName;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

		/// <summary>For an orthographic camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => new Scene { buildIndex = Host.sceneIndex };

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

		internal static void Loaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
		internal static void Clear() => sceneLoaded = null;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}
