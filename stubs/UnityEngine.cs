// Stand-in for the Unity engine (not rebuilt): the members that the scripts call, and a plain player
// loop that the host runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Copies the object with its own components (children and references are not copied).
		public static Object Instantiate(Object original) {
			GameObject g = (GameObject)original;
			GameObject copy = new GameObject(g.name + "(Clone)");
			copy.transform.localPosition = g.transform.position;
			copy.transform.localScale = g.transform.lossyScale;
			foreach (Component c in g.components.Skip(1)) {
				copy.Add((Component)c.MemberwiseClone());
			}
			return copy;
		}

		public static void DontDestroyOnLoad(Object o) {
			((GameObject)o).keep = true;
		}
	}

	public class GameObject : Object {
		public bool active = true;
		public Transform transform;
		internal bool keep;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

		public void SetActiveRecursively(bool state) {
			this.active = state;
			foreach (GameObject g in PlayerLoop.objects.Where(g => g.transform.parent == this.transform)) {
				g.SetActiveRecursively(state);
			}
		}

		public T GetComponent<T>() where T : class => this.components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() => (T)this.Add(new T());

		internal Component Add(Component c) {
			c.gameObject = this;
			this.components.Add(c);
			return c;
		}

		/// <summary>
		/// A method that no component has is skipped silently here, unlike Unity, whose default
		/// SendMessage logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string method) {
			foreach (MonoBehaviour c in this.components.OfType<MonoBehaviour>()) {
				PlayerLoop.Call(c, method);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => this.gameObject.transform;
		public Rigidbody rigidbody => this.gameObject.GetComponent<Rigidbody>();
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Only parent positions are added, unlike Unity, which also applies the parents'
			// rotation and scale.
			get => this.parent == null ? this.localPosition : this.parent.position + this.localPosition;
			set => this.localPosition = this.parent == null ? value : value - this.parent.position;
		}

		public Vector3 lossyScale => this.parent == null ? this.localScale : Vector3.Scale(this.parent.lossyScale, this.localScale);
	}

	public class MonoBehaviour : Component {
		internal int state;
		private List<IEnumerator> routines = new List<IEnumerator>();

		// Runs to the first yield at once, as Unity does.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				this.routines.Add(routine);
			}
		}

		internal void Resume() {
			foreach (IEnumerator r in this.routines.ToArray()) {
				if (r.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) {
					continue;
				}
				if (!r.MoveNext()) {
					this.routines.Remove(r);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		/// <summary>
		/// Prints the floats as they are, unlike Unity, which rounds them to a fixed number of
		/// decimals.
		/// </summary>
		public override string ToString() => $"({this.x}, {this.y}, {this.z})";
	}

	public class Rigidbody : Component {
		private bool sleeping;
		public void WakeUp() { this.sleeping = false; }
		public void Sleep() { this.sleeping = true; }
		public bool IsSleeping() => this.sleeping;
	}

	public class AudioClip : Object { }

	// Plays nothing: a clip plays until it is stopped.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, isPlaying;
		public float volume = 1;
		public void Play() { this.isPlaying = true; }
		public void Stop() { this.isPlaying = false; }
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The host fills the table; a prefab is an asset, not an object of the scene.
		public static void Add(string path, GameObject prefab) {
			assets[path] = prefab;
			PlayerLoop.objects.Remove(prefab);
		}

		public static Object Load(string path, Type type) => assets.GetValueOrDefault(path);
	}

	public static class Mathf {
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => PlayerLoop.key == key;
	}

	public static class Application {
		public static void Quit() { PlayerLoop.quit = true; }
		public static void LoadLevel(string name) { PlayerLoop.next = name; }
	}

	public static class Time {
		public static float timeScale { get; set; } = 1;
		public static float unscaledDeltaTime;
		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	// What Unity's player loop does: Awake, then Start, then Update on active objects, then the
	// coroutines, then a pending scene load.
	public static class PlayerLoop {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static KeyCode key;
		public static string scene, next;
		public static bool quit;
		public const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Call(MonoBehaviour c, string method) {
			c.GetType().GetMethod(method, All)?.Invoke(c, null);
		}

		private static bool Each(int state, string method) {
			bool any = false;
			foreach (GameObject g in objects.ToArray()) {
				foreach (MonoBehaviour c in g.components.OfType<MonoBehaviour>().ToArray()) {
					if (g.activeInHierarchy && c.state == state) {
						c.state = Math.Min(state + 1, 2);
						Call(c, method);
						any = true;
					}
				}
			}
			return any;
		}

		public static void Frame(float seconds) {
			Time.unscaledDeltaTime = seconds;
			// Awake waits for the next Frame, unlike Unity, which calls it as soon as an active
			// object is made or a component is added.
			while (Each(0, "Awake") | Each(1, "Start")) { }
			Each(2, "Update");
			Each(2, "Resume");
			key = KeyCode.None;
			if (next != null) {
				// Children of a kept object are removed unless kept themselves, unlike Unity,
				// which keeps the whole hierarchy of a DontDestroyOnLoad root.
				objects.RemoveAll(g => !g.keep);
				scene = next;
				next = null;
				scenes[scene]();
			}
		}
	}
}
