// Stand-in for the Unity engine, the host of these scripts, which is not rebuilt: only the members
// that the scripts call. Frames run at a fixed time step; physics, rendering, path finding and
// sound are not simulated, so nothing moves by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 up = new Vector3 (0, 1, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2})", x, y); }
	}

	public static class Time
	{
		// A power of two, so that the times add up exactly.
		public static float time, deltaTime = 0.0625f;
		public static int frameCount;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only GameObjects can be passed here; a component throws on the cast, where Unity would
		/// remove just that component.
		/// </summary>
		public static void Destroy (Object obj) { Engine.destroyed.Add ((GameObject)obj); }

		public static Object FindObjectOfType (Type type)
		{
			return GameObject.Active ().SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
		}

		public override string ToString () { return name; }
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject> ();
		public List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static IEnumerable<GameObject> Active () { return all.Where (g => g.activeInHierarchy).ToList (); }
		public static GameObject Find (string name) { return Active ().FirstOrDefault (g => g.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Active ().Where (g => g.tag == tag).ToArray (); }

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		/// <summary>
		/// Only the flag changes: Awake waits for the next Frame here, whereas Unity calls Awake
		/// and OnEnable as soon as an object first becomes active.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public bool CompareTag (string tag) { return this.tag == tag; }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T GetComponentInChildren<T> () where T : Component
		{
			// Inactive children are searched too, unlike Unity's default, which skips them.
			return GetComponent<T> () ?? all.Where (g => g.transform.parent == transform)
				.Select (g => g.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		public T GetComponentInParent<T> () where T : Component
		{
			return GetComponent<T> () ?? transform.parent?.GetComponentInParent<T> ();
		}

		// Calls the method of that name on every script of the object.
		public void SendMessage (string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				script.Call (methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool CompareTag (string tag) { return gameObject.CompareTag (tag); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }
		public T GetComponentInParent<T> () where T : Component { return gameObject.GetComponentInParent<T> (); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>
		/// position is a plain world position: children do not follow their parent here, unlike
		/// Unity.
		/// </summary>
		public Transform parent;

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			double a = angle * Math.PI / 180, cos = Math.Cos (a), sin = Math.Sin (a);
			Vector3 v = position - point, k = axis;
			double along = (k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos);
			position = point + new Vector3 (
				(float)(v.x * cos + (k.y * v.z - k.z * v.y) * sin + k.x * along),
				(float)(v.y * cos + (k.z * v.x - k.x * v.z) * sin + k.y * along),
				(float)(v.z * cos + (k.x * v.y - k.y * v.x) * sin + k.z * along));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class Material
	{
		public Vector2 mainTextureOffset;
		public override string ToString () { return mainTextureOffset.ToString (); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer { }

	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public class Camera : Behaviour { }

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		/// <summary>
		/// Only stores the target and returns true even for a disabled agent, which Unity rejects
		/// with an error; the agent never moves.
		/// </summary>
		public bool SetDestination (Vector3 target) { destination = target; return true; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true, since no sound plays or ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		internal object Call (string methodName, params object[] args)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke (this, method.GetParameters ().Length == 0 ? null : args);
		}

		public void StartCoroutine (string methodName, object value = null)
		{
			var routine = new Engine.Routine { owner = this, name = methodName, steps = (IEnumerator)Call (methodName, value) };
			Engine.routines.Add (routine);
			routine.Step ();
		}

		public void StopCoroutine (string methodName)
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName);
		}
	}

	// Makes the C# class of that full name, from stubs/, in place of the Java one.
	public class AndroidJavaObject
	{
		object instance;
		public AndroidJavaObject (string className) { instance = Activator.CreateInstance (Type.GetType (className)); }
		public void Call (string methodName, params object[] args) { Call<object> (methodName, args); }
		public T Call<T> (string methodName, params object[] args) { return (T)instance.GetType ().GetMethod (methodName).Invoke (instance, args); }
	}

	// The host's part: runs the frames.
	public static class Engine
	{
		public class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			float until;
			int frame;

			public bool Due { get { return frame < Time.frameCount && Time.time >= until; } }

			public void Step ()
			{
				if (!steps.MoveNext ()) {
					routines.Remove (this);
					return;
				}
				var wait = steps.Current as WaitForSeconds;
				until = Time.time + (wait == null ? 0 : wait.seconds);
				frame = Time.frameCount;
			}
		}

		public static List<Routine> routines = new List<Routine> ();
		public static List<GameObject> destroyed = new List<GameObject> ();

		public static void Clear ()
		{
			GameObject.all.Clear ();
			routines.Clear ();
			destroyed.Clear ();
			Time.time = 0;
			Time.frameCount = 0;
		}

		static List<MonoBehaviour> Scripts () { return GameObject.Active ().SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList (); }

		public static void Frame ()
		{
			foreach (var script in Scripts ().Where (s => !s.awake)) {
				script.awake = true;
				script.Call ("Awake");
			}
			foreach (var script in Scripts ().Where (s => s.enabled && !s.started)) {
				script.started = true;
				script.Call ("Start");
			}
			foreach (var script in Scripts ().Where (s => s.enabled))
				script.Call ("Update");
			foreach (var routine in routines.ToList ())
				if (routines.Contains (routine) && routine.Due)
					routine.Step ();
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (var g in destroyed)
				Remove (g);
			destroyed.Clear ();
		}

		static void Remove (GameObject g)
		{
			GameObject.all.Remove (g);
			routines.RemoveAll (r => r.owner.gameObject == g);
			foreach (var child in GameObject.all.Where (c => c.transform.parent == g.transform).ToList ())
				Remove (child);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
