// Stand-in for the Unity engine: objects, their hierarchy and the frame loop that runs the game's
// behaviours. It renders nothing; the host (the example or the tests) builds the scene in code and
// runs frames with Engine.Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		public static void Destroy(GameObject obj, float t = 0f)
		{
			// With no delay, the object and its children are destroyed at once, so they drop out
			// of Find and test false straight away. Unity finishes destroying them at the end of
			// the frame.
			if (t > 0f)
				Engine.timers.Add((null, null, Time.now + t, () => Destroy(obj)));
			else if (obj)
				obj.Kill();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = GameObject.Copy(source, null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(source.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
			foreach (Type type in components)
				AddComponent(type);
		}

		public bool activeInHierarchy
		{
			get { return inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Refresh();
		}

		public Component AddComponent(Type type)
		{
			return Attach((Component)Activator.CreateInstance(type));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Active ones only, as Unity's default.
		public T[] GetComponentsInChildren<T>()
		{
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no method answers is ignored here, and Component.SendMessage drops
			// its options. Unity's default RequireReceiver logs an error when nothing receives the
			// message.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}

		public static GameObject Find(string name)
		{
			// This matches the bare name only, unlike Unity, where a name containing slashes is
			// read as a path through the hierarchy.
			return all.FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy);
		}

		// A prefab or other asset: outside the scene, so nothing of it runs until it is instantiated.
		internal static GameObject Asset(string name)
		{
			GameObject asset = new GameObject(name);
			all.Remove(asset);
			asset.inScene = false;
			return asset;
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Refresh();
			return component;
		}

		internal void Refresh()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Refresh();
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Refresh();
		}

		internal void Kill()
		{
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Kill();
			all.Remove(this);
			inScene = false;
			destroyed = true;
			foreach (Component component in components)
			{
				component.destroyed = true;
				(component as MonoBehaviour)?.Refresh();
				if (component is MonoBehaviour behaviour && behaviour.awoken)
					behaviour.Call("OnDestroy");
				Engine.timers.RemoveAll(timer => timer.owner == component);
			}
			transform.parent?.children.Remove(transform);
		}

		// Built inactive, so that no copied behaviour wakes before the whole copy stands.
		internal static GameObject Copy(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = false };
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Where(component => !(component is Transform)))
				copy.Attach(component.Clone());
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform).activeSelf = child.gameObject.activeSelf;
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal Component Clone()
		{
			Component copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour behaviour)
				behaviour.awoken = behaviour.started = behaviour.live = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform up;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return up; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 oldPosition = position;
			Quaternion oldRotation = rotation;
			up?.children.Remove(this);
			up = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
			{
				position = oldPosition;
				rotation = oldRotation;
			}
			gameObject.Refresh();
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
			return up == null ? inParent : up.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((up == null ? point : up.InverseTransformPoint(point)) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public Vector3 position
		{
			get { return up == null ? localPosition : up.TransformPoint(localPosition); }
			set { localPosition = up == null ? value : up.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation)
		{
			position += TransformDirection(translation);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class Behaviour : Component
	{
		private bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				on = value;
				(this as MonoBehaviour)?.Refresh();
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored here, unlike Unity, which adds the required component when
		/// the script is added.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		// Awake the first time its object is active; OnEnable and OnDisable as it goes live or not.
		internal void Refresh()
		{
			bool active = gameObject.activeInHierarchy;
			if (active && !awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (live != (active && enabled))
			{
				live = !live;
				Call(live ? "OnEnable" : "OnDisable");
			}
		}

		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add((this, methodName, Time.now + time, () => Call(methodName)));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(timer => timer.owner == this && timer.name == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			// Each yield must be a WaitForSeconds, since a null or other yield fails the cast
			// here. Unity resumes after one frame on null and returns a Coroutine, which this stub
			// does not.
			if (routine.MoveNext())
				Engine.timers.Add((this, null, Time.now + ((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine)));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// The host's entry: runs frames of 0.02 s. Each frame: Start for behaviours that have not had
	/// it, FixedUpdate (not while time stands still), Update, due Invokes and coroutines, then
	/// OnAnimatorMove and OnAnimatorIK beside an enabled Animator, and LateUpdate.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<(Component owner, string name, double at, Action act)> timers = new List<(Component, string, double, Action)>();

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / 0.02); frames > 0; frames--)
			{
				Time.frameCount++;
				Time.deltaTime = 0.02f * Time.timeScale;
				Time.now += 0.02 * Time.timeScale;
				Each(null);
				if (Time.timeScale > 0f)
					Each("FixedUpdate");
				Each("Update");
				for (var due = Due(); due.act != null; due = Due())
				{
					timers.Remove(due);
					due.act();
				}
				Each("OnAnimatorMove", true);
				Each("OnAnimatorIK", true);
				Each("LateUpdate");
			}
		}

		static (Component owner, string name, double at, Action act) Due()
		{
			return timers.Where(timer => timer.at <= Time.now + 1e-6).OrderBy(timer => timer.at).FirstOrDefault();
		}

		static void Each(string message, bool animated = false)
		{
			foreach (MonoBehaviour behaviour in GameObject.all.ToList().SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList())
			{
				if (behaviour.live && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
				if (message != null && behaviour.live && (!animated || behaviour.GetComponent<Animator>() is Animator animator && animator.enabled))
					behaviour.Call(message);
			}
		}
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";

		// Ends the scene: no scene file is read, the host builds the next one.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			// The root objects are destroyed at once and every pending Invoke and coroutine is
			// dropped, whereas Unity completes a level load only after the current frame.
			foreach (GameObject obj in GameObject.all.Where(obj => obj.transform.parent == null).ToList())
				Object.Destroy(obj);
			Engine.timers.Clear();
		}
	}

	public static class Resources
	{
		// Reads the Resources folder beside the build's output: a .png is a Sprite, a .wav an
		// AudioClip and a .prefab a GameObject.
		public static Object Load(string path, Type systemTypeInstance = null)
		{
			// A missing Resources folder throws here, while Unity's Load returns null for anything
			// it cannot find.
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			string kind = Path.GetExtension(file);
			Object found = kind == ".png" ? new Sprite() : kind == ".wav" ? new AudioClip() : kind == ".prefab" ? GameObject.Asset(path) : null;
			if (found != null)
				found.name = path;
			return systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which saves them to disk between
		/// runs.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int number ? number : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object value) && value is float number ? number : 0f; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
