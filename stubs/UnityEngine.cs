// Stand-in for the Unity engine, which cannot run here: only the members that src/ and the
// example call. Engine.Frame is the host's call that runs one frame as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The host's builder, which makes the named scene's objects when a level is loaded.
		/// </summary>
		public static Action<string> Builder;

		public static readonly List<GameObject> Objects = new List<GameObject> ();

		internal static string pending;

		static double time;

		static int frame;

		static readonly List<(IEnumerator routine, double due, int frame)> routines = new List<(IEnumerator, double, int)> ();

		public static void Frame (float seconds)
		{
			frame++;
			if (pending != null) {
				Objects.Clear ();
				routines.Clear ();
				string name = pending;
				pending = null;
				Builder (name);
			}
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour script in Live ().Where (s => !s.started)) {
				script.started = true;
				Call (script, "Start");
			}
			foreach (MonoBehaviour script in Live ())
				Call (script, "Update");
			foreach (var r in routines.ToArray ()) {
				if (r.frame < frame && r.due <= time) {
					routines.Remove (r);
					Step (r.routine);
				}
			}
		}

		static MonoBehaviour[] Live ()
		{
			return Objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (s => s.enabled).ToArray ();
		}

		/// <summary>
		/// Calls the script's method of that name, public or not, if it has one; an exception it
		/// throws is printed and the frame goes on.
		/// </summary>
		internal static bool Call (MonoBehaviour script, string method, object value = null)
		{
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try {
				m.Invoke (script, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		internal static void Step (IEnumerator routine)
		{
			try {
				if (!routine.MoveNext ())
					return;
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
				return;
			}
			routines.Add ((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}
	}

	public class Object
	{
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			// Makes a new object holding only a Transform and named after the original; Unity's
			// Instantiate copies the original's components and children.
			GameObject clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string name;

		public bool activeSelf { get; private set; } = true;

		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public void SetActive (bool value)
		{
			// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool found = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ())
				found |= Engine.Call (script, methodName, value);
			// Here a missing receiver is a plain log line, where Unity's default options log it as
			// an error.
			if (!found)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the routine at once up to its first yield; Engine.Frame resumes it.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Step (routine);
		}

		public void Invoke (string methodName, float time)
		{
			StartCoroutine (Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Call (this, methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		/// <summary>
		/// Turns to face the target: a yaw about y, then a pitch about x.
		/// </summary>
		public void LookAt (Transform target)
		{
			double x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
			double yaw = Math.Atan2 (x, z) / 2, pitch = -Math.Atan2 (y, Math.Sqrt (x * x + z * z)) / 2;
			rotation = new Quaternion ((float)(Math.Cos (yaw) * Math.Sin (pitch)), (float)(Math.Sin (yaw) * Math.Cos (pitch)), (float)(-Math.Sin (yaw) * Math.Sin (pitch)), (float)(Math.Cos (yaw) * Math.Cos (pitch)));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float x = target.x - current.x, y = target.y - current.y, z = target.z - current.z;
			float distance = (float)Math.Sqrt (x * x + y * y + z * z);
			if (distance <= maxDistanceDelta)
				return target;
			float k = maxDistanceDelta / distance;
			return new Vector3 (current.x + x * k, current.y + y * k, current.z + z * k);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public class Collider : Component
	{
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		/// <summary>
		/// What the host has put the wheel on, or null.
		/// </summary>
		public Collider ground;

		public bool GetGroundHit (out WheelHit hit)
		{
			// The hit comes from the ground the host assigned, not from a physics test as in
			// Unity.
			hit = new WheelHit { collider = ground };
			return gameObject.activeSelf && ground != null && ground.gameObject.activeSelf;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Animator : Behaviour
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		public static event Action quitting;

		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Engine.pending = name;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Opening " + url);
		}

		public static void Quit ()
		{
			// Runs the quitting handlers but leaves the process running, where Unity's built
			// player closes.
			Console.WriteLine ("Quitting");
			quitting?.Invoke ();
		}
	}

	/// <summary>
	/// Kept in memory; a missing key gives 0 from GetInt and "" from GetString.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out object value) && value is int i ? i : 0;
		}

		public static void SetString (string key, string value)
		{
			values[key] = value;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out object value) && value is string s ? s : "";
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
