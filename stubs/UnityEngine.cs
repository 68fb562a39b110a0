// Stand-in for the Unity engine, which can't be had here: only the members the game's scripts and
// the example call. It does the engine's work plainly: objects and components, frames and time, a
// box physics step with contact messages, input, prefs in a text file, and sound and log printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up => new Vector2(0f, 1f);
		public static Vector2 right => new Vector2(1f, 0f);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
		}

		// Eases toward the target: the velocity closes the gap in about smoothTime.
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			// Velocity is simply the gap divided by smoothTime, so one step covers
			// deltaTime/smoothTime of the gap and overshoots when deltaTime exceeds smoothTime.
			// Unity's SmoothDamp is a damped spring that does not overshoot and also takes a
			// maximum speed.
			currentVelocity = (target - current) * (1f / smoothTime);
			return current + currentVelocity * Time.deltaTime;
		}
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color (Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public enum KeyCode { W, UpArrow, E, R, Space }

	public static class Mathf {
		public static float Abs (float f) => Math.Abs(f);
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run draws the same sequence, unlike Unity, which seeds its
		/// generator differently on each run.
		/// </summary>
		static readonly System.Random random = new System.Random(1);
		public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1f;
	}

	// The example sets, for each frame, the axes and the keys and buttons held.
	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

		public static void Set (float horizontal, float vertical, IEnumerable<string> keys) {
			axes["Horizontal"] = horizontal;
			axes["Vertical"] = vertical;
			before = held;
			held = new HashSet<string>(keys);
		}

		public static bool IsDown (string name) => held.Contains(name) && !before.Contains(name);
		/// <summary>
		/// Returns the set value at once, whereas Unity's GetAxis for keys eases toward the target
		/// over several frames.
		/// </summary>
		public static float GetAxis (string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
		public static bool GetKey (KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown (KeyCode key) => IsDown(key.ToString());
	}

	// Kept as name=value lines in a text file in the working folder.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static string[] Lines () => File.Exists(file) ? File.ReadAllLines(file) : new string[0];

		public static int GetInt (string key) =>
			Lines().Where(line => line.StartsWith(key + "=")).Select(line => int.Parse(line.Substring(key.Length + 1))).FirstOrDefault();

		public static void SetInt (string key, int value) {
			File.WriteAllLines(file, Lines().Where(line => !line.StartsWith(key + "=")).Append(key + "=" + value));
		}
	}

	// Records the level asked for; the example loads it after the frame.
	public static class Application {
		public static int loadedLevel;
		public static object levelAsked;

		public static void LoadLevel (int index) { levelAsked = index; }
		public static void LoadLevel (string name) { levelAsked = name; }
	}

	public class Object {
		public string name;
		internal virtual bool Alive => true;

		public static implicit operator bool (Object obj) => obj != null && obj.Alive;

		/// <summary>
		/// Marks the object destroyed at once, so it tests false within the same frame. Unity waits
		/// until the end of the frame and also accepts components and other objects.
		/// </summary>
		public static void Destroy (GameObject obj) { obj.destroyed = true; }
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal bool destroyed;
		readonly List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal override bool Alive => !destroyed;

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		internal IEnumerable<T> GetComponents<T> () => components.OfType<T>();
		public void SetActive (bool value) { activeSelf = value; }
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault(o => o && o.activeSelf && o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool Alive => gameObject.Alive;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	// A child keeps its offset from its parent.
	public class Transform : Component {
		public Transform parent;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		Vector3 local;

		public Vector3 position {
			// Only an offset is kept, so a parent's scale does not reach its children here, as it
			// does in Unity.
			get => parent != null ? parent.position + local : local;
			set => local = parent != null ? value - parent.position : value;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Animator : Behaviour {
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public bool GetBool (string name) => parameters.TryGetValue(name, out object value) && (bool)value;
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
	}

	// The loudspeaker's stand-in prints the clip's name.
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
			Console.WriteLine("sound " + clip.name);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1f, mass = 1f;
		public bool isKinematic;
		internal Vector2 force;

		public Vector2 position => transform.position;
		public void AddForce (Vector2 force) { this.force += force; }
		public void MovePosition (Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
	}

	public class ConstantForce2D : Behaviour {
		public Vector2 relativeForce;
	}

	// Colliders are axis-aligned boxes: a circle takes its bounding square, and both scale with the
	// transform.
	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		internal abstract Vector2 Extent { get; }

		internal Vector2 Half => new Vector2(Math.Abs(Extent.x * transform.localScale.x) / 2f, Math.Abs(Extent.y * transform.localScale.y) / 2f);
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);
		internal override Vector2 Extent => size;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override Vector2 Extent => new Vector2(radius * 2f, radius * 2f);
	}

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public static class Physics2D {
		public static Collider2D OverlapCircle (Vector2 point, float radius, LayerMask layerMask) =>
			Engine.Colliders().FirstOrDefault(c => (layerMask.value & 1 << c.gameObject.layer) != 0
				&& Engine.Gap(c.transform.position, c.Half, point, new Vector2(radius, radius)) <= 0f);
	}

	// The engine's own loop, which the example drives: the objects of the loaded level, one frame at
	// a time.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void Clear () {
			objects = new List<GameObject>();
			touching.Clear();
		}

		public static void Frame () {
			// Each frame is a fixed 0.02 s scaled by timeScale, with exactly one FixedUpdate and
			// one physics step. In Unity, deltaTime is measured time and FixedUpdate may run zero
			// or several times per frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => !s.started).ToList()) {
				script.started = true;
				Send(script, "Start");
			}
			if (Time.timeScale > 0f) {
				Send("FixedUpdate");
				Step(Time.deltaTime);
			}
			Send("Update");
		}

		static IEnumerable<T> Live<T> () where T : Component =>
			objects.ToList().Where(o => o && o.activeSelf).SelectMany(o => o.GetComponents<T>());

		internal static IEnumerable<Collider2D> Colliders () => Live<Collider2D>().Where(c => c.enabled);

		// How far apart two boxes are on the nearer axis: below 0 they overlap, 0 they meet.
		internal static float Gap (Vector2 a, Vector2 halfA, Vector2 b, Vector2 halfB) =>
			Math.Max(Math.Abs(a.x - b.x) - halfA.x - halfB.x, Math.Abs(a.y - b.y) - halfA.y - halfB.y) - 0.001f;

		static void Send (string message) {
			foreach (MonoBehaviour script in Live<MonoBehaviour>()) {
				Send(script, message);
			}
		}

		static void Send (MonoBehaviour script, string message, params object[] args) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && script && script.enabled && script.gameObject.activeSelf) {
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		static void Message (GameObject obj, string message, object arg) {
			foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>().ToList()) {
				Send(script, message, arg);
			}
		}

		static bool Dynamic (Component c) {
			Rigidbody2D body = c.GetComponent<Rigidbody2D>();
			return body != null && !body.isKinematic;
		}

		static void Step (float dt) {
			foreach (Rigidbody2D body in Live<Rigidbody2D>()) {
				if (!body.isKinematic) {
					ConstantForce2D constant = body.GetComponent<ConstantForce2D>();
					Vector2 force = constant != null ? body.force + constant.relativeForce : body.force;
					body.velocity += new Vector2(force.x / body.mass, force.y / body.mass - 9.81f * body.gravityScale) * dt;
				}
				body.force = new Vector2(0f, 0f);
				body.MovePosition(body.position + body.velocity * dt);
			}
			List<Collider2D> colliders = Colliders().ToList();
			// A dynamic body leaves each solid it overlaps that has no dynamic body, the shorter way.
			foreach (Collider2D c in colliders.Where(c => !c.isTrigger && Dynamic(c))) {
				foreach (Collider2D solid in colliders.Where(s => !s.isTrigger && !Dynamic(s))) {
					Vector3 p = c.transform.position, q = solid.transform.position;
					float dx = c.Half.x + solid.Half.x - Math.Abs(p.x - q.x), dy = c.Half.y + solid.Half.y - Math.Abs(p.y - q.y);
					if (dx <= 0f || dy <= 0f) {
						continue;
					}
					Rigidbody2D body = c.GetComponent<Rigidbody2D>();
					if (dx < dy) {
						p.x += p.x < q.x ? -dx : dx;
						body.velocity.x = 0f;
					} else {
						p.y += p.y < q.y ? -dy : dy;
						body.velocity.y = 0f;
					}
					c.transform.position = p;
				}
			}
			// Pairs of objects that start to touch, one of them with a body; a trigger makes it a
			// trigger contact.
			var now = new Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					var pair = (a.gameObject, b.gameObject);
					// A kinematic body touching a plain collider still sends OnCollisionEnter2D
					// here, where Unity sends none unless full kinematic contacts are turned on.
					if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
						&& Gap(a.transform.position, a.Half, b.transform.position, b.Half) <= 0f
						&& (!now.ContainsKey(pair) || a.isTrigger || b.isTrigger)) {
						now[pair] = (a, b);
					}
				}
			}
			foreach (var contact in now.Where(contact => !touching.Contains(contact.Key))) {
				(Collider2D a, Collider2D b) = contact.Value;
				if (a.isTrigger || b.isTrigger) {
					Message(a.gameObject, "OnTriggerEnter2D", b);
					Message(b.gameObject, "OnTriggerEnter2D", a);
				} else {
					Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
			touching = new HashSet<(GameObject, GameObject)>(now.Keys);
		}
	}
}
