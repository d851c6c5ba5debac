// Stand-in for the Unity 4 engine, the host: the members the scripts call and a plain run of the host's part.
// Nothing is drawn or heard: sounds, loads and placed or removed objects are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		/// <summary>
		/// The cast throws for a component, which Unity accepts, keeping that component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }
		/// <summary>
		/// Destroy acts at once here, taking the object out of the scene before the call returns,
		/// while Unity destroys it only after the current frame's updates.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject) Engine.Say("removed " + o.name);
			o.Gone();
		}
		internal void Gone() {
			destroyed = true;
			if (this is GameObject g) { Engine.scene.Remove(g); g.components.ForEach(c => c.destroyed = true); }
			else if (this is Component c) c.gameObject.components.Remove(c);
		}
		// An active copy: new components, public fields copied, references to the original pointed at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Child objects are not copied, while Unity's Instantiate copies the whole hierarchy.
			var made = from.components.Skip(1).Select(c => copy.Add(c.GetType())).ToList();
			for (int i = 0; i < made.Count; i++)
				foreach (var field in made[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = field.GetValue(from.components[i + 1]);
					if (value == from) value = copy;
					else if (value is Component c && c.gameObject == from) value = copy.components[from.components.IndexOf(c)];
					field.SetValue(made[i], value);
				}
			made.ForEach(c => Engine.Call(c, "Awake"));
			Engine.Say("placed " + copy.name + " at " + position);
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public GameObject(string name) { this.name = name; Engine.scene.Add(this); Add(typeof(Transform)); }
		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { activeSelf = value; }
		internal Component Add(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			return c;
		}
		/// <summary>
		/// Awake runs here even on an inactive object, while Unity holds it back until the object
		/// becomes active.
		/// </summary>
		public T AddComponent<T>() where T : Component { var c = Add(typeof(T)); Engine.Call(c, "Awake"); return (T)c; }
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		// Calls the named method, private or public, on every component, disabled ones too.
		public void SendMessage(string method, object value = null) { foreach (var c in components.ToList()) Engine.Call(c, method, value); }
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public static GameObject Find(string name) => Engine.Active.FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool started;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
		public Renderer renderer => GetComponent<Renderer>();
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public Quaternion rotation;
		public Transform parent;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; public Vector3 point; }
	public struct LayerMask { public int value; }
	public enum KeyCode { None, Space }

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.camera;
		// Looking straight down: a screen point's x and y are the world's x and z.
		public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = new Vector3(point.x, 0, point.y) };
	}
	public class Light : Component { public Color color; }
	public class GUITexture : Component { public Color color; }
	public class Renderer : Component { public Material material; }
	public class Material : Object { }
	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		float end;
		public bool isPlaying => Time.realtime < end;
		public void Play() { end = Time.realtime + clip.length; Engine.Say("sound " + clip.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { Engine.Say("sound " + clip.name); }
	}
	// Drives its object straight to its destination (no path finding).
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? destination;
		public void SetDestination(Vector3 target) { destination = target; }
		void Update() {
			if (destination is not Vector3 target) return;
			float left = Vector3.Distance(target, transform.position), stride = speed * Time.deltaTime;
			transform.position = left <= stride ? target : transform.position + (target - transform.position) * (stride / left);
		}
	}
	public class Rigidbody : Component {
		/// <summary>
		/// The body just rises by force at once, ignoring position and radius, while Unity pushes
		/// it away from position with a physical force.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 position, float radius) { transform.position += new Vector3(0, force, 0); }
	}
	// A box of `size` at its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}
	public class Collision { public GameObject gameObject; }

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<Collider> Boxes => Engine.Active.SelectMany(g => g.components.OfType<Collider>()).ToList();
		// The nearest box straight below the ray's origin whose layer is in the mask, hit on its top.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) {
			hit = new RaycastHit();
			foreach (var c in Boxes) {
				Vector3 p = c.transform.position, half = c.size * .5f;
				if ((mask >> c.gameObject.layer & 1) == 1 && Math.Abs(ray.origin.x - p.x) <= half.x && Math.Abs(ray.origin.z - p.z) <= half.z
					&& (hit.collider == null || p.y + half.y > hit.point.y))
					hit = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, p.y + half.y, ray.origin.z) };
			}
			return hit.collider != null;
		}
		/// <summary>
		/// Overlaps send messages with no Rigidbody involved, never push boxes apart, and give no
		/// collision exit or stay messages, while Unity needs a Rigidbody on one of the pair to
		/// send any of these.
		/// </summary>
		internal static void Step() {
			var boxes = Boxes;
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					Collider a = boxes[i], b = boxes[j];
					Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * .5f;
					if (Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z && now.Add((a, b)) && !touching.Contains((a, b)))
						Touch(a, b, "OnTriggerEnter");
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && boxes.Contains(a) && boxes.Contains(b) && (a.isTrigger || b.isTrigger)) Touch(a, b, "OnTriggerExit");
			touching = now;
		}
		static void Touch(Collider a, Collider b, string message) {
			bool isTrigger = a.isTrigger || b.isTrigger;
			a.gameObject.SendMessage(isTrigger ? message : "OnCollisionEnter", isTrigger ? (object)b : new Collision { gameObject = b.gameObject });
			b.gameObject.SendMessage(isTrigger ? message : "OnCollisionEnter", isTrigger ? (object)a : new Collision { gameObject = a.gameObject });
		}
	}

	// What the host sets for the current frame.
	public static class Input {
		public static bool mouseDown;
		public static KeyCode keyDown;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}
	public static class Time {
		public static float timeScale = 1, deltaTime;
		internal static float realtime;
	}
	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		/// <summary>
		/// Values live only in memory for this run, while Unity keeps them on disk between runs.
		/// </summary>
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
	}
	public static class Application {
		public static int loadedLevel;
		public static bool isLoadingLevel => Engine.loads.Count > 0;
		public static void LoadLevel(int index) { Engine.loads.Enqueue(index); }
	}

	// Not Unity's API: the host's part, which runs the frames and builds a level from the table of levels.
	public static class Engine {
		public static float step = .02f;
		public static Action[] Levels = new Action[0];
		public static readonly List<string> Log = new List<string>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly Queue<int> loads = new Queue<int>();
		public static IEnumerable<GameObject> Active => scene.Where(g => g.activeInHierarchy);
		public static void Say(string line) { Log.Add(line); Console.WriteLine(line); }
		internal static void Call(Component c, string method, object value = null) {
			var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		}
		static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (c is not Behaviour b || b.enabled);
		static void Begin(Component c) { if (Live(c) && !c.started) { c.started = true; Call(c, "Start"); } }
		public static void Frame() {
			Time.deltaTime = step * Time.timeScale;
			foreach (var c in Active.SelectMany(g => g.components).ToList()) {
				Begin(c);
				if (Live(c)) Call(c, "Update");
			}
			Active.SelectMany(g => g.components).ToList().ForEach(Begin); // what the Updates brought starts before its physics
			Physics.Step();
			Time.realtime += step;
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
			while (loads.Count > 0) {
				int level = loads.Peek();
				scene.Where(g => !g.kept).ToList().ForEach(g => g.Gone());
				Application.loadedLevel = level;
				Say("level " + level + " loaded");
				Levels[level]();
				loads.Dequeue();
			}
		}
	}
}
