// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: objects,
// components, the message calls and a frame loop, only as far as the game's scripts, the example
// host and the tests call them. Host is the part that the host program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool dead;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		static bool Gone(Object o) { return (object)o == null || o.dead; }
		public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original) {
			// Only a GameObject can be cloned here, and only its own components, not its children,
			// unlike Unity, which takes any Object and copies the whole hierarchy.
			var o = (GameObject)original;
			var c = new GameObject(o.name + "(Clone)") { tag = o.tag };
			c.transform.position = o.transform.position;
			foreach (var k in o.parts.Where(k => !(k is Transform))) {
				var n = (Component)k.MemberwiseClone();
				n.gameObject = c;
				n.Cloned();
				c.parts.Add(n);
			}
			Host.Wake(c);
			return c;
		}
		public static void Destroy(Object o) { Host.doomed.Add(o); }
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).keep = true; }
		public static Object[] FindObjectsOfType(Type t) {
			return Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.parts).Where(t.IsInstanceOfType).ToArray();
		}
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoke, started;
		internal List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();
		public void StartCoroutine(IEnumerator routine) {
			// Runs to its first wait now; the frame loop resumes it when the wait is over.
			if (routine.MoveNext()) {
				var wait = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}
		internal override void Cloned() { awoke = started = false; routines = new List<KeyValuePair<IEnumerator, float>>(); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class GameObject : Object {
		internal List<Component> parts = new List<Component>();
		internal bool keep, self = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.all.Add(this);
		}
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) {
			if (value == self) return;
			// Deactivation ends the coroutines of the object and of its children.
			if (!value) foreach (var m in Host.Tree(this).SelectMany(g => g.parts).OfType<MonoBehaviour>()) m.routines.Clear();
			self = value;
			if (value) Host.Wake(this);
		}
		public T GetComponent<T>() where T : Component { return parts.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			parts.Add(c);
			var m = c as MonoBehaviour;
			// While a level is built, Awake and OnEnable wait until the builder returns, unlike
			// Unity, which calls Awake inside AddComponent, so the builder's field assignments
			// come first here.
			if (m != null && !Host.loading && activeInHierarchy) Host.Enable(m);
			return c;
		}
		/// <summary>
		/// A message that no script takes is dropped silently here, unlike Unity, whose default
		/// logs an error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { Host.Send(this, methodName, value); }
		public static GameObject Find(string name) { return Host.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Transform : Component {
		Transform up;
		public Vector3 localPosition;
		public Quaternion rotation, localRotation;
		public Vector3 position {
			// Parent rotation and scale are ignored here, whereas Unity applies them.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}
		public Transform parent {
			get { return up; }
			set { var p = position; up = value; position = p; }
		}
	}

	/// <summary>What the host program does in the engine's place: levels, frames, touches, app events.</summary>
	public static class Host {
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static string next;
		internal static bool loading;
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> calls = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static void Level(string name, Action build) { levels[name] = build; }

		/// <summary>Presses at one screen point for a frame, releases at another for the next, then lifts.</summary>
		public static void Touch(Vector3 from, Vector3 to) {
			Input.mousePosition = from;
			Input.down = true;
			Frame();
			Input.down = false;
			Input.mousePosition = to;
			Input.up = true;
			Frame();
			Input.up = false;
			Frame();
		}

		/// <summary>The app goes to the background.</summary>
		public static void Leave() {
			foreach (var m in FindLive()) Call(m, "OnApplicationPause", true);
		}

		/// <summary>One frame at 60 a second: Start, Update, coroutines, overlaps, then destroys and level loads.</summary>
		public static void Frame() {
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			var live = FindLive();
			foreach (var m in live.Where(m => !m.started)) {
				m.started = true;
				Call(m, "Start", null);
			}
			foreach (var m in live.Where(m => m.enabled && !m.dead && m.gameObject.activeInHierarchy)) Call(m, "Update", null);
			// Coroutines of disabled scripts wait here because FindLive skips those scripts,
			// unlike Unity, which keeps running them until the object is deactivated or destroyed.
			foreach (var m in FindLive()) foreach (var r in m.routines.ToList().Where(r => r.Value <= Time.time)) {
				m.routines.Remove(r);
				m.StartCoroutine(r.Key);
			}
			Overlaps();
			foreach (var o in doomed.ToList()) Kill(o);
			doomed.Clear();
			if (next != null) Load();
		}

		static List<MonoBehaviour> FindLive() { return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(m => m.enabled).ToList(); }

		static void Load() {
			var name = next;
			next = null;
			foreach (var g in all.Where(g => !Kept(g)).ToList()) Kill(g);
			Application.loadedLevelName = name;
			Debug.Log("load level " + name);
			loading = true;
			levels[name]();
			loading = false;
			foreach (var g in all.Where(g => g.activeInHierarchy).ToList())
				foreach (var m in g.parts.OfType<MonoBehaviour>().Where(m => !m.awoke).ToList()) Enable(m);
		}

		static bool Kept(GameObject g) {
			for (var t = g.transform; t != null; t = t.parent) if (t.gameObject.keep) return true;
			return false;
		}

		/// <summary>
		/// Here enter and exit messages go to any overlapping pair, with no Rigidbody needed and no
		/// Stay calls, unlike Unity.
		/// </summary>
		static void Overlaps() {
			var boxes = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes[i].Overlaps(boxes[j])) now.Add(new KeyValuePair<Collider, Collider>(boxes[i], boxes[j]));
			// Objects keep their place in the list, so a pair always comes in the same order.
			foreach (var p in now.Except(touching)) {
				if (p.Key.isTrigger || p.Value.isTrigger) {
					Send(p.Key.gameObject, "OnTriggerEnter", p.Value);
					Send(p.Value.gameObject, "OnTriggerEnter", p.Key);
				} else {
					Send(p.Key.gameObject, "OnCollisionEnter", new Collision { gameObject = p.Value.gameObject });
					Send(p.Value.gameObject, "OnCollisionEnter", new Collision { gameObject = p.Key.gameObject });
				}
			}
			foreach (var p in touching.Except(now).Where(p => !p.Key.dead && !p.Value.dead && (p.Key.isTrigger || p.Value.isTrigger))) {
				Send(p.Key.gameObject, "OnTriggerExit", p.Value);
				Send(p.Value.gameObject, "OnTriggerExit", p.Key);
			}
			touching = now;
		}

		/// <summary>
		/// No OnDisable or OnDestroy is called here, unlike Unity.
		/// </summary>
		static void Kill(Object o) {
			var g = o as GameObject;
			if ((object)g == null) {
				o.dead = true;
				((Component)o).gameObject.parts.Remove((Component)o);
				return;
			}
			foreach (var x in Tree(g)) {
				x.dead = true;
				x.parts.ForEach(p => p.dead = true);
				all.Remove(x);
			}
		}

		/// <summary>The object and everything under it.</summary>
		internal static List<GameObject> Tree(GameObject g) {
			return all.Where(x => {
				for (var t = x.transform; t != null; t = t.parent) if (t.gameObject == g) return true;
				return false;
			}).ToList();
		}

		internal static void Wake(GameObject g) {
			foreach (var x in Tree(g).Where(x => x.activeInHierarchy))
				foreach (var m in x.parts.OfType<MonoBehaviour>().ToList()) Enable(m);
		}

		internal static void Enable(MonoBehaviour m) {
			if (!m.awoke) {
				m.awoke = true;
				Call(m, "Awake", null);
			}
			if (m.enabled) Call(m, "OnEnable", null);
		}

		internal static void Send(GameObject g, string name, object value) {
			foreach (var m in g.parts.OfType<MonoBehaviour>().ToList()) Call(m, name, value);
		}

		static void Call(MonoBehaviour m, string name, object value) {
			var key = new KeyValuePair<Type, string>(m.GetType(), name);
			MethodInfo f;
			if (!calls.TryGetValue(key, out f)) calls[key] = f = key.Key.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f == null) return;
			try {
				f.Invoke(m, f.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				// As in Unity, a script's exception is logged and the game goes on.
				Debug.LogError(e.InnerException);
			}
		}
	}
}
