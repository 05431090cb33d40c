// Unity engine stand-in: not the engine, only the members that the scripts call, run the way the
// scripts expect of Unity, plus the few that the example (the host) and the tests drive it with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			// The copy keeps the original's name, where Unity appends "(Clone)".
			GameObject copy = new GameObject(original.name);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in original.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			Application.Send("Awake", copy.components);
			return copy;
		}

		// takes effect at the end of the frame
		public static void Destroy(GameObject obj) {
			Application.doomed.Add(obj);
		}
	}

	public class GameObject : Object {
		// the active level's objects; a prefab is kept out of it
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		public bool activeSelf = true;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject(string name, bool prefab = false) {
			this.name = name;
			if (!prefab) {
				scene.Add(this);
			}
		}

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value) {
			// Only the flag changes, where Unity also sends OnEnable or OnDisable.
			activeSelf = value;
		}

	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		static Quaternion Axis(float degrees, float ax, float ay, float az) {
			float h = degrees * (float)Math.PI / 360, s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		// turns about z, then x, then y
		public static Quaternion Euler(Vector3 e) {
			return Axis(e.y, 0, 1, 0) * Axis(e.x, 1, 0, 0) * Axis(e.z, 0, 0, 1);
		}

		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				Func<float, float> deg = r => (r * 180 / (float)Math.PI + 360) % 360;
				return new Vector3(deg(ex), deg(ey), deg(ez));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Physics {
		// the only collider is the flat ground at y = 0
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			float t = -ray.origin.y / ray.direction.y;
			hit = new RaycastHit { point = ray.origin + ray.direction * t };
			return t >= 0 && t <= distance;
		}
	}

	public class Camera : Component {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;

		// y counts up from the bottom of the screen
		public Ray ScreenPointToRay(Vector3 p) {
			float vx = (p.x / Screen.width - rect.x) / rect.width * 2 - 1;
			float vy = (p.y / Screen.height - rect.y) / rect.height * 2 - 1;
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float aspect = rect.width * Screen.width / (rect.height * Screen.height);
			Vector3 d = transform.rotation * new Vector3(vx * tan * aspect, vy * tan, 1);
			return new Ray { origin = transform.position, direction = d / d.magnitude };
		}
	}

	public class AudioSource : Component {
		public void Play() {
			// Logs the object's name instead of playing a sound.
			Debug.Log("sound: " + gameObject.name);
		}
	}

	public static class Time {
		static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime;
		public static int frameCount;

		internal static void Pass(float seconds) {
			deltaTime = seconds;
			now += seconds;
			frameCount++;
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Mathf {
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		/// <summary>
		/// NextDouble stays below 1, so max is never returned, where Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public class GUIStyle {
	}

	public class GUILayoutOption {
	}

	public static class GUI {
		// the labels drawn in this frame
		public static List<string> labels = new List<string>();
		/// <summary>
		/// Records the text only and ignores position and style, where Unity draws the label.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	public static class GUILayout {
		/// <summary>
		/// These layout calls do nothing, and Height and Width ignore their size, where Unity
		/// arranges the controls.
		/// </summary>
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Label(string text) { GUI.labels.Add(text); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory only, where Unity keeps preferences between runs.
		/// </summary>
		public static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Debug {
		public static TextWriter output = Console.Out;
		public static void Log(object message) { output.WriteLine(message); }
	}

	public static class Input {
		/// <summary>
		/// Always false, where Unity reports the named virtual button.
		/// </summary>
		public static bool GetButton(string name) { return false; }
	}

	public static class Application {
		// the host builds a level by name; the engine runs its frames
		public static Action<string> builder;
		public static bool quit;
		internal static List<GameObject> doomed = new List<GameObject>();
		static string load;

		public static void LoadLevel(string name) { load = name; }
		public static void Quit() { quit = true; }

		// every object of the scene goes, then the host builds the level, then Awake runs;
		// a load asked for before is dropped
		public static void Open(string level) {
			load = null;
			foreach (GameObject g in GameObject.scene.ToList()) {
				Remove(g);
			}
			builder(level);
			foreach (GameObject g in GameObject.scene.ToList()) {
				Send("Awake", g.components);
			}
		}

		static void Remove(GameObject g) {
			if (GameObject.scene.Remove(g)) {
				Send("OnDestroy", g.components);
			}
		}

		static List<Component> Live() {
			return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();
		}

		// calls the message on each component that has it, private or public
		internal static void Send(string message, IEnumerable<Component> to) {
			foreach (Component c in to.ToList()) {
				MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				m?.Invoke(c, null);
			}
		}

		public static void Frame(float deltaTime) {
			Time.Pass(deltaTime);
			GUI.labels.Clear();
			List<Component> fresh = Live().Where(c => !c.started).ToList();
			fresh.ForEach(c => c.started = true);
			Send("Start", fresh);
			Send("Update", Live());
			Send("OnGUI", Live());
			doomed.ToList().ForEach(Remove);
			doomed.Clear();
			if (load != null && !quit) {
				Open(load);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component, where Unity adds it.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
