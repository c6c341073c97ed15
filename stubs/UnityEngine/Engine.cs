// Stand-in for the Unity engine (not Unity's code): the scene, its frames, messages, coroutines and
// prefabs, run plainly for the scripts in src/. The host registers scenes, sets Input and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string scene;
		internal static string nextScene;
		internal static double time, physicsTime;
		internal static readonly List<(GameObject obj, double due)> doomed = new List<(GameObject, double)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject dragged;

		// Clears the scene but for DontDestroyOnLoad objects and builds the one registered under name
		public static void Load (string name) {
			objects.RemoveAll(g => !g.kept);
			scene = name;
			scenes[name]();
		}

		public static void Frame () {
			time += Time.deltaTime;
			// Awake and Start run here, on the first frame a component is live, so AddComponent
			// does not call them at once; Unity calls Awake while it adds a component to an active
			// object.
			List<Component> fresh = Components().Where(c => !c.started).ToList();
			foreach (Component c in fresh)
				Call(c, "Awake");
			foreach (Component c in fresh) {
				c.started = true;
				Call(c, "Start");
			}
			Send("Update");
			// physics keeps its own fixed step, so a frame may hold no step or several
			for (; physicsTime + Time.fixedDeltaTime <= time + 0.0001; physicsTime += Time.fixedDeltaTime) {
				Send("FixedUpdate");
				Physics();
			}
			// coroutines and invokes of objects taken out of the scene stop
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			foreach (var r in routines.Where(r => r.due <= time + 0.0001).ToList()) {
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
			Send("LateUpdate");
			foreach (var d in doomed.Where(d => d.due <= time + 0.0001).ToList()) {
				doomed.Remove(d);
				objects.RemoveAll(g => Under(g, d.obj));
			}
			Input.last = new HashSet<string>(Input.held);
			Input.mouseWasHeld = Input.mouseHeld;
			if (nextScene != null) {
				Load(nextScene);
				nextScene = null;
			}
		}

		// Bodies move by their velocity; overlapping colliders get their messages; a held mouse drags
		static void Physics () {
			foreach (Body b in Components().OfType<Body>()) {
				Vector3 v = b.velocity;
				if (b is Rigidbody r && (r.constraints & RigidbodyConstraints.FreezePositionX) != 0)
					v.x = 0;
				b.transform.position += v * Time.fixedDeltaTime;
			}
			List<Collider> cols = Components().OfType<Collider>().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if (!a.Touches(b.transform.position, b.size))
						continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage("OnTriggerStay", b);
						b.gameObject.SendMessage("OnTriggerStay", a);
					}
					else if (now.Add((a, b)) && !touching.Contains((a, b))) {
						a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			touching = now;
			if (Input.mouseHeld && !Input.mouseWasHeld) {
				Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				dragged = cols.FirstOrDefault(c => c.Touches(point, default))?.gameObject;
			}
			if (!Input.mouseHeld)
				dragged = null;
			dragged?.SendMessage("OnMouseDrag");
		}

		internal static List<GameObject> Live () {
			return objects.Where(g => g.activeInHierarchy).ToList();
		}

		static List<Component> Components () {
			return Live().SelectMany(g => g.components).ToList();
		}

		static bool Under (GameObject g, GameObject root) {
			for (Transform t = g.transform; t != null; t = t.parent)
				if (t == root.transform)
					return true;
			return false;
		}

		static void Send (string method) {
			foreach (Component c in Components().Where(c => c.started))
				Call(c, method);
		}

		// A message reaches the method of that name, whatever its access; errors are logged, as Unity does
		internal static void Call (Component c, string method, object value = null) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Runs a coroutine to its next yield and keeps it until the seconds it waits for have passed
		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class Object {
		public string name;

		public static void Destroy (Object obj, float t = 0f) {
			// The cast means only a GameObject can be destroyed here; Unity's Destroy also takes a
			// single component and removes just that one.
			Engine.doomed.Add(((GameObject)obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}

		// Copies the object with its children and components; fields that referred into the original
		// point at the matching parts of the copy
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, map);
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(o);
						if (value is Object r && map.ContainsKey(r))
							f.SetValue(o, map[r]);
						if (value is Object[] a) {
							var b = (Object[])a.Clone();
							for (int i = 0; i < b.Length; i++)
								if (b[i] != null && map.ContainsKey(b[i]))
									b[i] = map[b[i]];
							f.SetValue(o, b);
						}
					}
			copy.name += "(Clone)";
			copy.transform.position = position;
			// The clone is always activated here, whereas Unity's Instantiate keeps the original's
			// active state, so an inactive original gives an inactive copy there.
			copy.SetActive(true);
			return copy;
		}

		static GameObject Copy (GameObject g, Dictionary<Object, Object> map) {
			var c = (GameObject)g.MemberwiseClone();
			map[g] = c;
			c.components = g.components.Select(k => (Component)(map[k] = (Component)k.MemberwiseClone())).ToList();
			List<GameObject> children = Engine.objects.Where(o => o.transform.parent == g.transform).ToList();
			Engine.objects.Add(c);
			foreach (GameObject child in children)
				Copy(child, map);
			return c;
		}
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		internal bool active = true, kept;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// A message that no component answers passes silently here; Unity's SendMessage with its
		/// default options logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string method, object value = null) {
			foreach (Component c in components.ToList())
				Engine.Call(c, method, value);
		}

		public static GameObject Find (string name) {
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}

		/// <summary>
		/// Any tag, defined or not, gives the matching live objects or an empty array here; Unity
		/// throws for a tag that is not defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		// What the component shows or plays on the screen the host prints; nothing by default
		public override string ToString () {
			// Unity's ToString gives the object's name and type; here the empty default keeps a
			// component off the printed screen.
			return "";
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(this, routine);
		}

		public void Invoke (string method, float time) {
			StartCoroutine(Repeat(method, time, -1f));
		}

		public void InvokeRepeating (string method, float time, float rate) {
			StartCoroutine(Repeat(method, time, rate));
		}

		IEnumerator Repeat (string method, float time, float rate) {
			yield return new WaitForSeconds(time);
			while (true) {
				Engine.Call(this, method);
				if (rate < 0)
					yield break;
				yield return new WaitForSeconds(rate);
			}
		}
	}

	// No rotation or scale: the position is the parent's position plus the local one
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate (Vector3 translation) {
			localPosition += translation;
		}
	}
}
