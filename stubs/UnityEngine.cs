// Stand-in for the Unity engine: only the members that the game's scripts call, plus Host, which
// plays the engine's loop (Awake, Start, Update, coroutines) one frame at a time and keeps its log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static float time;
		public static readonly List<string> log = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly List<Action> later = new List<Action>();

		public static void Say(object message) { log.Add(message.ToString()); Console.WriteLine(message); }

		// What an outside service answers on the next frame, as a device's callback would.
		public static void Later(Action answer) { later.Add(answer); }

		/// <summary>
		/// Anything Host.Later queued during the previous frame runs at the start of this one, and
		/// a coroutine resumes once Host.time reaches its wait.
		/// </summary>
		public static void Frame(float seconds)
		{
			time += seconds;
			var due = later.ToList();
			later.Clear();
			due.ForEach(a => a());
			var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live.Where(Runs).Where(b => !b.started).ToList()) { b.started = true; Call(b, "Start"); }
			foreach (var b in live.Where(Runs).ToList()) Call(b, "Update");
			foreach (var r in routines.ToList().Where(r => r.until <= time))
			{
				routines.Remove(r);
				if (r.owner && r.owner.gameObject.activeInHierarchy) Step(r.owner, r.routine);
			}
		}

		// Ends the scene: its objects are destroyed, their coroutines and pending answers dropped.
		public static void EndScene()
		{
			foreach (var g in objects.ToList()) Object.Destroy(g);
			routines.Clear();
			later.Clear();
		}

		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Call(Component c, string name, params object[] args)
		{
			var m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return;
			if (m.Invoke(c, args) is IEnumerator routine) Step((MonoBehaviour)c, routine);
		}

		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) { b.awoken = true; Call(b, "Awake"); }
			foreach (var child in g.transform.children.ToList()) Wake(child.gameObject);
		}

		internal static void Disable(GameObject g)
		{
			foreach (var c in g.components.ToList()) Call(c, "OnDisable");
			foreach (var child in g.transform.children.Where(t => t.gameObject.activeSelf).ToList()) Disable(child.gameObject);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>
		/// Destruction takes effect at once here, with OnDisable called first, whereas Unity delays
		/// Destroy until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) Host.Disable(g);
				g.destroyed = true;
				foreach (var child in g.transform.children.ToList()) Destroy(child.gameObject);
				g.transform.SetParent(null);
				g.components.ForEach(c => c.destroyed = true);
				Host.objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c.gameObject.activeInHierarchy) Host.Call(c, "OnDisable");
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		/// <summary>
		/// Activating an object runs any pending Awake but never OnEnable, which Unity would call
		/// on each enabled behaviour.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			if (!value && activeInHierarchy) Host.Disable(this);
			activeSelf = value;
			Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Methods are matched by name and parameter count on MonoBehaviours only. When nothing
		/// matches, nothing happens, whereas Unity's default option logs an error for a message
		/// with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.OfType<MonoBehaviour>().ToList()) Host.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public void StartCoroutine(IEnumerator routine) { Host.Step(this, routine); }
		public static void print(object message) { Host.Say(message); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public float alpha = 1;

		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2 { x = v.x, y = v.y }; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable here so a test can try another resolution, whereas Unity's
		/// Screen.width and Screen.height are read-only.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	// The host sets what the player's finger does.
	public static class Input
	{
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		/// <summary>
		/// Only button 0 can be held, whereas Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Application
	{
		/// <summary>
		/// This only ends the current scene, so no objects of the named level appear, whereas Unity
		/// loads that level's objects.
		/// </summary>
		public static void LoadLevel(string name) { Host.Say("LoadLevel " + name); Host.EndScene(); }
		public static void OpenURL(string url) { Host.Say("OpenURL " + url); }
		public static void Quit() { Host.Say("Quit"); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void DeleteAll() { prefs.Clear(); }
		public static int GetInt(string key) { return prefs.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out var v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Say(message); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component
	{
		public float mass = 1, explosionForce;
		/// <summary>
		/// This only adds the force to a running total; position, radius and upward lift are
		/// ignored, and nothing moves.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) { explosionForce += force; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { if (enabled) Host.Say("sound " + clip.name); }
	}

	public class AudioClip : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
