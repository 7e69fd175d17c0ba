// Stand-in for the Unity engine, which is not rebuilt here: just the members that src/ calls, and
// Engine, a small frame driver of this stand-in's own that the example uses to run a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object tests false.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Here the object tests false at once, and its components stay in its list. Unity delays
		/// destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject g) foreach (Component c in g.components) c.destroyed = true;
		}

		/// <summary>
		/// Copies only the name, tag, position and rotation, and no components. Unity's Instantiate
		/// clones the whole object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy { get { return active; } }
		public void SetActive(bool value) { active = value; }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the method of that name, private ones included, on each behaviour of this object.
		public void SendMessage(string methodName, object value)
		{
			// A behaviour without the method is skipped silently. By default, Unity's SendMessage
			// logs an error when no receiver exists.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
		}

		public static GameObject Find(string name) { return Engine.Live.FirstOrDefault(g => g.active && g.name == name); }
		/// <summary>
		/// Any tag string just matches or gives an empty array. Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live.Where(g => g.active && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Quaternion rotation { get { return new Quaternion { euler = eulerAngles }; } set { eulerAngles = value.euler; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Routine> routines = new List<Routine>();

		// Runs to the first yield now; WaitForSeconds resumes it that much game time later.
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			routines.Add(r);
			Engine.Step(this, r);
		}

		// Invokes are not coroutines and stay.
		public void StopAllCoroutines() { routines.RemoveAll(r => r.body != null); }

		public void Invoke(string methodName, float time)
		{
			routines.Add(new Routine { method = methodName, due = Engine.time + time });
		}

		public static void print(object message) { Console.Error.WriteLine(message); }
	}

	internal class Routine
	{
		public IEnumerator body;
		public string method;
		public double due;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// A rotation, kept here as its Euler angles.
	public struct Quaternion
	{
		internal Vector3 euler;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationState
	{
		public float speed = 1f;
		public float length;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		// The clip now playing, or null.
		public string playing;

		/// <summary>
		/// An unknown name creates an empty state here. Unity's indexer gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play(string name) { playing = name; }
		public void Blend(string name) { playing = name; }
		public void Stop() { playing = null; }
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process. Unity's PlayerPrefs keeps them between
		/// sessions.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Resources
	{
		// The art is missing: a blank object named after the path's last part, outside the scene.
		public static Object Load(string path)
		{
			GameObject placeholder = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			Engine.scene.Remove(placeholder);
			return placeholder;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyDown(string name) { return Engine.keyDown == name; }
		public static bool GetKeyUp(string name) { return Engine.keyUp == name; }
	}

	/// <summary>
	/// The stand-in's frame driver: holds the scene and runs frames of game time.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static double time;
		public static string keyDown, keyUp;

		public static IEnumerable<GameObject> Live { get { return scene.Where(g => !g.destroyed); } }

		public static void Clear()
		{
			scene.Clear();
			time = 0;
		}

		// Awake then Start once for new behaviours, Update on enabled ones of active objects, the
		// coroutines and Invokes that are due, and last the destroyed objects leave the scene.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			List<MonoBehaviour> behaviours = Live.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken).ToList()) { b.awoken = true; Call(b, "Awake", null); }
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled).ToList()) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled && b.gameObject.active)) Call(b, "Update", null);
			foreach (MonoBehaviour b in Live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				foreach (Routine r in b.routines.Where(r => r.due <= time).ToList())
					if (b && b.routines.Contains(r)) Step(b, r);
			scene.RemoveAll(g => g.destroyed);
		}

		internal static void Step(MonoBehaviour b, Routine r)
		{
			if (r.body == null) { b.routines.Remove(r); Call(b, r.method, null); return; }
			if (!r.body.MoveNext()) { b.routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.due = time + (wait == null ? 0 : wait.seconds);
		}

		internal static void Call(MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}
