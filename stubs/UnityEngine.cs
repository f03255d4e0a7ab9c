// Stand-in for the Unity engine, not rebuilt: a plain replacement of the part of UnityEngine that
// the game's scripts and example/ call, so that they run here. Engine.Step runs one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Object {
		public string name;

		// Copies the original's components with their field values; the copy becomes active at position.
		public static GameObject Instantiate (GameObject original, Vector3 position) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.SetActive(false);
			copy.tag = original.tag;
			copy.components = original.components.Select(c => c.Copy(copy)).ToList();
			copy.transform.position = position;
			copy.SetActive(true);
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here, and it goes at once with no OnDestroy; Unity
		/// also takes a component and removes it at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = (GameObject)obj;
			go.SetActive(false);
			GameObject.all.Remove(go);
			MonoBehaviour.calls.RemoveAll(c => c.target.gameObject == go);
		}

		public static T[] FindObjectsOfType<T> (bool includeInactive = false) where T : Component {
			return GameObject.all.Where(g => includeInactive || g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		private bool active = true;
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public static GameObject Find (string name) {
			return all.FirstOrDefault(g => g.active && g.name == name);
		}

		/// <summary>
		/// Awake and OnEnable wait for the next SetActive(true), so a component added to an already
		/// active object gets neither; Unity calls them at once.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// Awake comes once, on the first activation, then OnEnable; deactivation calls OnDisable.
		public void SetActive (bool value) {
			if(active == value) return;
			active = value;
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()){
				if(value && !b.awoken){
					b.awoken = true;
					b.Send("Awake");
				}
				b.Send(value ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>
		/// A message that no behaviour takes is dropped silently; Unity's default logs an error.
		/// </summary>
		public void SendMessage (string method, params object[] args) {
			if(!active) return;
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()){
				b.Send(method, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy (GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			MonoBehaviour b = c as MonoBehaviour;
			if(b != null) b.awoken = b.started = false;
			Renderer r = c as Renderer;
			if(r != null) r.material = new Material { color = r.material.color };
			return c;
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1,1,1);

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Keeps the world position, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set { Vector3 p = position; parentTransform = value; position = p; }
		}

		public void Translate (float x, float y, float z) { position = position + new Vector3(x,y,z); }
		public void Rotate (float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x,y,z); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal class Call { public MonoBehaviour target; public string method; public float time, rate; }
		internal static List<Call> calls = new List<Call>();
		internal static float now;//scaled time
		internal bool awoken, started;

		internal void Send (string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
			                                   null, args.Select(a => a.GetType()).ToArray(), null);
			if(m != null) m.Invoke(this, args);
		}

		public void Invoke (string method, float delay) { InvokeRepeating(method, delay, 0); }

		public void InvokeRepeating (string method, float delay, float rate) {
			calls.Add(new Call { target = this, method = method, time = now + delay, rate = rate });
		}

		public void CancelInvoke (string method) {
			calls.RemoveAll(c => c.target == this && c.method == method);
		}

		// As in Unity, invokes go on while the object is inactive.
		internal static void RunInvokes () {
			foreach(Call c in calls.ToArray()){
				if(c.time > now || !calls.Contains(c)) continue;
				if(c.rate > 0) c.time += c.rate; else calls.Remove(c);
				c.target.Send(c.method);
			}
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Collider2D : Behaviour {
		public Vector3 size = new Vector3(1,1,0);//box

		internal bool Overlaps (Collider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	/// <summary>
	/// Unlike Unity's body, it has no gravity, mass or collision response; Engine.Step only moves
	/// it by its velocity.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector3 velocity;
	}

	public class Material {
		public Color color = new Color(1,1,1,1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AudioClip : Object {
	}

	// The speaker: prints each clip as it starts.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public void Play () { isPlaying = true; Console.WriteLine((loop ? "loop " : "play ") + clip.name); }
		public void PlayOneShot (AudioClip shot) { Console.WriteLine("play " + shot.name); }
		public void Stop () { isPlaying = false; }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input {
		public static Vector3 acceleration;//the tilt sensor, set by the host
	}

	public static class Random {
		private static System.Random random = new System.Random();
		public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	/// <summary>
	/// Values live in memory only and are gone when the process ends, unlike Unity, which keeps
	/// them between runs.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey (string key) { return values.ContainsKey(key); }
		public static int GetInt (string key) { int v; values.TryGetValue(key, out v); return v; }
		public static void SetInt (string key, int value) { values[key] = value; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	// The Android side: prints and keeps every call made to it.
	public class AndroidJavaObject : IDisposable {
		public static List<Tuple<string, string, object[]>> calls = new List<Tuple<string, string, object[]>>();
		private string name;

		public AndroidJavaObject (string name) { this.name = name; }

		public void Call (string method, params object[] args) {
			calls.Add(Tuple.Create(name, method, args));
			Console.WriteLine(name + "." + method + "(" + string.Join(", ", args) + ")");
		}

		public void CallStatic (string method, params object[] args) { Call(method, args); }
		public void Dispose () { }
		public override string ToString () { return name; }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) { }
		/// <summary>
		/// Reads no Java field: the result is only an object named after the field, such as
		/// currentActivity.
		/// </summary>
		public T GetStatic<T> (string field) where T : AndroidJavaObject { return (T)new AndroidJavaObject(field); }
	}

	// The engine's frame loop.
	public static class Engine {
		private static List<Tuple<Collider2D, Collider2D>> touching = new List<Tuple<Collider2D, Collider2D>>();

		public static void Step (float dt) {
			Time.deltaTime = dt * Time.timeScale;
			MonoBehaviour.now += Time.deltaTime;
			foreach(Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()){
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			// Every pair of enabled, overlapping boxes on active objects gets OnTriggerEnter2D.
			// Unity would need a Rigidbody2D and a trigger flag for this. Here OnTriggerStay2D and
			// OnTriggerExit2D are never sent.
			Collider2D[] boxes = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
			List<Tuple<Collider2D, Collider2D>> now = new List<Tuple<Collider2D, Collider2D>>();
			for(int i = 0; i < boxes.Length; i++){
				for(int j = i + 1; j < boxes.Length; j++){
					if(!boxes[i].Overlaps(boxes[j])) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(boxes[i], boxes[j]);
					now.Add(pair);
					if(touching.Contains(pair)) continue;
					boxes[i].gameObject.SendMessage("OnTriggerEnter2D", boxes[j]);
					boxes[j].gameObject.SendMessage("OnTriggerEnter2D", boxes[i]);
				}
			}
			touching = now;
			MonoBehaviour.RunInvokes();
			StartAll();
			foreach(MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()){
				if(b.gameObject.activeSelf && b.enabled && b.gameObject.components.Contains(b)) b.Send("Update");
			}
			StartAll();
		}

		// Start comes once, before the first Update.
		private static void StartAll () {
			foreach(MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()){
				if(b.started || !b.enabled) continue;
				b.started = true;
				b.Send("Start");
			}
		}
	}
}
