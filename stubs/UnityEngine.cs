// Stand-in for the engine (UnityEngine 4.x): only the members the game's scripts call, and a frame
// loop that the host (example/) drives. Nothing is drawn; Debug.Log and print write to standard output.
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
		public virtual string name { get; set; }
		/// <summary>
		/// Only a null reference is false here; in Unity, a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
		public static Object Instantiate(Object original) { return ((GameObject)original).Copy(null); }
		/// <summary>
		/// A component throws an InvalidCastException here; Unity keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, destroyed;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); scene.Add(this); }
		public GameObject gameObject { get { return this; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public T AddComponent<T>() where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Matches the whole name only; Unity's Find also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		internal bool Kept() { return kept || (transform.parent != null && transform.parent.gameObject.Kept()); }
		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree())); }
		internal GameObject Copy(Transform parent)
		{
			GameObject g = new GameObject(name) { tag = tag, active = active };
			// Components are cloned field by field, so a field pointing at an object inside the
			// original still points there in the copy; Unity's Instantiate points such references
			// at the copy's own objects.
			g.components = components.Select(c => c.Clone(g)).ToList();
			g.transform = g.GetComponent<Transform>();
			g.transform.parent = parent;
			foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		internal virtual Component Clone(GameObject owner) { Component c = (Component)MemberwiseClone(); c.gameObject = owner; return c; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition, eulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { if (parentTransform != null) parentTransform.children.Remove(this); parentTransform = value; if (value != null) value.children.Add(this); }
		}
		public Vector3 position
		{
			// Parent rotation and scale are ignored here; Unity applies both.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		/// <summary>
		/// Angles add without wrapping here, where Unity keeps eulerAngles within 0 to 360.
		/// </summary>
		public void Rotate(float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }
		public void Rotate(Vector3 angles) { Rotate(angles.x, angles.y, angles.z); }
		internal override Component Clone(GameObject owner)
		{
			Transform t = (Transform)base.Clone(owner);
			t.children = new List<Transform>();
			t.parentTransform = null;
			return t;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(string methodName) { Engine.Run(this, (IEnumerator)Engine.Send(this, methodName)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Repeat(this, methodName, time, repeatRate); }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour { public string text = ""; }
	public class TextMesh : Component { public string text = ""; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { public string text; }
	public class BoxCollider : Component { public Vector3 size = new Vector3(1, 1, 1); }

	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
		// Screen pixels map one to one onto world x and y.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z)); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Ray(Vector3 origin) { this.origin = origin; }
	}

	public struct RaycastHit { public Transform transform; }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// Tests the ray's x and y against each box in scene order and returns the first hit,
			// where Unity returns the nearest hit along the ray.
			GameObject g = GameObject.scene.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<BoxCollider>() != null && Holds(o, ray.origin));
			hit = new RaycastHit { transform = g == null ? null : g.transform };
			return g != null;
		}
		static bool Holds(GameObject o, Vector3 p)
		{
			Vector3 c = o.transform.position, s = o.GetComponent<BoxCollider>().size;
			return Math.Abs(p.x - c.x) <= s.x / 2 && Math.Abs(p.y - c.y) <= s.y / 2;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum KeyCode { None, Escape }

	public static class Screen { public static int width = 480, height = 800; }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down, held;
		internal static KeyCode key;
		/// <summary>
		/// The button number is ignored here; Unity tracks each button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class Mathf { public static float Abs(float f) { return Math.Abs(f); } }

	public static class Time { public static float time, deltaTime; }

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>
		/// max is never returned here, while Unity's float Range includes it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Debug.Log("LoadLevel " + name); Engine.pending = name ?? ""; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) ? v as string ?? "" : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			// Reads .xml and .png files from a Resources folder beside the program, then the
			// host's registered prefabs; Unity loads assets built into the game.
			if (File.Exists(file + ".xml")) return new TextAsset { name = path, text = File.ReadAllText(file + ".xml") };
			if (File.Exists(file + ".png")) return new Texture2D { name = path };
			GameObject prefab;
			return prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public class AndroidJavaObject : System.IDisposable
	{
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		string className;
		public AndroidJavaClass(string className) { this.className = className; }
		/// <summary>
		/// Only logs; no Java method is called.
		/// </summary>
		public void CallStatic(string methodName) { Debug.Log(className + "." + methodName + "()"); }
	}

	// The host's side: frames, scene loading and coroutines, as the engine runs them.
	internal static class Engine
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pending;
		static int frame;
		static List<Timer> timers = new List<Timer>();

		class Timer { public MonoBehaviour owner; public IEnumerator routine; public string method; public float at, rate; public int frame; }

		internal static void Reset()
		{
			GameObject.scene.Clear();
			timers.Clear();
			pending = null;
			Time.time = 0;
			Application.loadedLevelName = "";
		}

		internal static void Frame(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			// Awake runs at the start of the next frame here; Unity calls it as soon as an active
			// object or component is created.
			foreach (MonoBehaviour b in live) if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			foreach (MonoBehaviour b in live) if (!b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in live) if (b.gameObject.activeInHierarchy && !b.gameObject.destroyed) Send(b, "Update");
			foreach (Timer t in timers.ToList())
			{
				if (t.owner.gameObject.destroyed) timers.Remove(t);
				else if (t.frame < frame && Time.time >= t.at)
				{
					if (t.routine != null) { if (!Step(t)) timers.Remove(t); }
					else { t.at += t.rate; t.frame = frame; Send(t.owner, t.method); }
				}
			}
			Input.down = false;
			Input.key = KeyCode.None;
			if (pending != null) Load();
		}

		static void Load()
		{
			string name = pending;
			pending = null;
			if (name == null || !scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in GameObject.scene.Where(g => !g.Kept()).ToList())
			{
				// Only OnDisable is sent; Unity also sends OnDestroy.
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) Send(b, "OnDisable");
				g.destroyed = true;
				GameObject.scene.Remove(g);
			}
			Application.loadedLevelName = name;
			scenes[name]();
		}

		// Messages are found by name, private ones too; an exception is logged, as the engine does.
		internal static object Send(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { return m == null ? null : m.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			Timer t = new Timer { owner = owner, routine = routine };
			if (routine != null && Step(t)) timers.Add(t);
		}

		internal static void Repeat(MonoBehaviour owner, string method, float time, float rate)
		{
			timers.Add(new Timer { owner = owner, method = method, at = Time.time + time, rate = rate, frame = frame });
		}

		static bool Step(Timer t)
		{
			t.frame = frame;
			try { if (!t.routine.MoveNext()) return false; }
			catch (Exception e) { Debug.LogError(e); return false; }
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.at = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}
}
