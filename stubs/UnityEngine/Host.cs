// The host's side of the Unity stand-in (the stand-in's own API, not Unity's): scene builders per
// build index, frames with their lifecycle messages, input for the next frame, contacts reported
// in place of the physics engine, and a reset of the world between test runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static int sceneIndex = -1, pendingScene = -1;
		static int frameCount;
		static float fixedTime;

		/// <summary>Set by Application.Quit: the host's run ends.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Registers what builds the scene of a build index (engine scenes are not written).</summary>
		public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

		/// <summary>Loads a scene at once, as the first scene of a run.</summary>
		public static void Load(int buildIndex)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.persistent && go.transform.parent is null) Kill(go);
			sceneIndex = buildIndex;
			if (builders.TryGetValue(buildIndex, out Action build)) build();
			SceneManager.Loaded(SceneManager.GetActiveScene());
		}

		/// <summary>A template object kept out of the scene, for Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name) { asset = true };
			objects.Remove(go);
			return go;
		}

		public static void Press(string button) => Input.down.Add(button);
		public static void Release(string button) => Input.up.Add(button);
		public static void Key(KeyCode key) => Input.keys.Add(key);
		public static void Mouse(Vector3 screenPoint) => Input.mousePosition = screenPoint;
		public static void Touch(params Touch[] touches) => Input.touches = touches;

		/// <summary>Sends a trigger message (OnTriggerEnter2D, OnTriggerStay2D or OnTriggerExit2D) to both objects.</summary>
		public static void Trigger(Collider2D a, Collider2D b, string message = "OnTriggerEnter2D")
		{
			SendAll(a.gameObject, message, b);
			SendAll(b.gameObject, message, a);
		}

		/// <summary>Sends OnCollisionEnter2D to both objects; the normal is a's, b gets it reversed.</summary>
		public static void Collide(Collider2D a, Collider2D b, Vector2 normal)
		{
			SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b, normal));
			SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a, -normal));
		}

		/// <summary>Plays frames of the given time step until the count is reached or the game quits.</summary>
		public static void Frames(int count, float deltaTime = 0.02f)
		{
			for (int i = 0; i < count && !QuitRequested; i++) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 0.02f)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (Behaviour b in Live())
				if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "FixedUpdate");
			}
			foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frameCount && Time.time >= r.wakeAt && !Step(r)) routines.Remove(r);
			}
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
			{
				doomed.Remove(d);
				Kill(d.obj);
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				Load(index);
			}
			Input.Clear();
		}

		/// <summary>Destroys every object, kept or not, and clears what the stand-in holds.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent is null) Kill(go);
			builders.Clear();
			doomed.Clear();
			routines.Clear();
			SceneManager.Clear();
			Input.Clear();
			sceneIndex = pendingScene = -1;
			Time.time = fixedTime = 0;
			QuitRequested = false;
		}

		static List<Behaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();

		static bool Alive(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void Activate(GameObject go, bool active)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
			{
				if (active) Wake(b);
				else if (b.awoken && b.enabled) Send(b, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject, active);
		}

		/// <summary>The scripts destroy whole objects only.</summary>
		internal static void Destroy(Object obj, float delay) => doomed.Add(((GameObject)obj, Time.time + delay));

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
			foreach (Component c in go.components.ToList())
			{
				if (c is Behaviour b && b.awoken && b.enabled && go.activeInHierarchy) Send(b, "OnDisable");
				c.destroyed = true;
			}
			go.transform.parent = null;
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.frame = frameCount;
			r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}

		static void SendAll(GameObject go, string message, object argument)
		{
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) Send(m, message, argument);
		}

		/// <summary>Calls a message by name, public or private, where the script has it.</summary>
		internal static void Send(Behaviour target, string message, params object[] arguments)
		{
			(Type, string) key = (target.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
		}
	}
}
