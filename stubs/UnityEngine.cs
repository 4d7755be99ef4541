// Stand-in for the Unity engine: only the members that the Tennis scripts call, and FrameLoop,
// which runs a scene's frames as the engine would. It renders nothing and simulates no physics:
// the host moves the ball and reports its contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// In this stub, destruction takes effect at once, unlike Unity, which delays it until
		/// after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				GameObject.live.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			}
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => (object)a == b || Gone(a) && Gone(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		static bool Gone(Object obj) => (object)obj == null || obj.destroyed;
		public override bool Equals(object other) => other is Object obj && this == obj;
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> live = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}

		/// <summary>
		/// Unity's Find returns only active objects, but this stub returns the first live object
		/// with the name, active or not.
		/// </summary>
		public static GameObject Find(string name) => live.Find(go => go.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// In this stub, SetActive only sets the flag: FrameLoop still calls the scripts of an
		/// inactive object, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		/// <summary>Hands a message, such as a contact, to the object's scripts.</summary>
		public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => FrameLoop.Call(c, methodName, value));
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag(string tag) => gameObject.tag == tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		/// <summary>
		/// In this stub, parent is a plain field: moving a parent does not move its children, as it
		/// would in Unity.
		/// </summary>
		public Transform parent;
		public void LookAt(Vector3 target) => forward = (target - position).normalized;
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => FrameLoop.Resume(this, routine);
	}

	public class Collider : Component { public Bounds bounds; }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class TrailRenderer : Component { public bool enabled = true; }

	public class Animator : Component
	{
		public void SetTrigger(string trigger) => Console.WriteLine(name + " animation: " + trigger);
	}

	public class Collision { public Collider collider; }

	public struct Bounds { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down => new Vector3(0, -1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

	public static class Mathf { public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f); }

	/// <summary>
	/// In this stub, deltaTime is fixed at 0.02 s, whereas in Unity it varies from frame to frame.
	/// </summary>
	public static class Time { public static float deltaTime => 0.02f; }

	/// <summary>
	/// The engine's own part, no Unity API: runs the live scene's scripts in fixed frames of
	/// simulated time, calling their private methods by name as the engine does.
	/// </summary>
	public static class FrameLoop
	{
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> waiting = new();
		static int frame;

		/// <summary>Destroys the last scene, so that nothing of it is found or runs.</summary>
		public static void NewScene()
		{
			GameObject.live.ToList().ForEach(Object.Destroy);
			waiting.Clear();
			started.Clear();
		}

		public static void Run(float seconds)
		{
			for (int n = Frames(seconds); n > 0; n--)
			{
				List<MonoBehaviour> scripts = GameObject.live.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
				List<MonoBehaviour> fresh = scripts.FindAll(s => started.Add(s));
				fresh.ForEach(s => Call(s, "Awake", null));
				fresh.ForEach(s => Call(s, "Start", null));
				scripts.ForEach(s => Call(s, "Update", null));
				frame++;
				foreach (var wait in waiting.FindAll(w => w.frame <= frame))
				{
					waiting.Remove(wait);
					if (wait.owner != null)
						Resume(wait.owner, wait.routine);
				}
				scripts.ForEach(s => Call(s, "LateUpdate", null));
			}
		}

		static int Frames(float seconds) => (int)MathF.Round(seconds / Time.deltaTime);

		internal static void Call(Component script, string methodName, object value)
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] args = method?.GetParameters().Length > 0 ? new[] { value } : null;
			if (method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
				((MonoBehaviour)script).StartCoroutine(routine);
		}

		/// <summary>Runs a routine to its next yield; WaitForSeconds(n) resumes it n seconds later.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((owner, routine, frame + (routine.Current is WaitForSeconds wait ? Frames(wait.seconds) : 1)));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadSceneAsync(string sceneName) => Console.WriteLine("Loading scene " + sceneName);
	}
}
