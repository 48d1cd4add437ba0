// Stand-in for the Unity engine (not Unity's code): objects, components, messages and the frame loop,
// just enough to run the game's scripts outside Unity's player. See ../../README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject can be cloned here: passing a component throws InvalidCastException,
		/// whereas Unity clones the component's GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) {
			var map = new Dictionary<Object, Object>();
			var clone = Clone((GameObject) original, map);
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(o);
						if (v is Object r && map.ContainsKey(r))
							f.SetValue(o, map[r]);
						else if (v is Object[] a) {
							a = (Object[]) a.Clone();
							for (int i = 0; i < a.Length; i++)
								if (a[i] is not null && map.ContainsKey(a[i]))
									a[i] = map[a[i]];
							f.SetValue(o, a);
						} else if (v is List<Transform> l)
							f.SetValue(o, l.Select(c => (Transform) map[c]).ToList());
					}
			clone.name += "(Clone)";
			foreach (GameObject g in map.Values.OfType<GameObject>())
				Engine.Add(g);
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
				Engine.Send(b, "Awake", null);
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clone = (GameObject) Instantiate(original);
			clone.transform.position = position;
			clone.transform.angle = rotation.Angle;
			return clone;
		}

		static GameObject Clone(GameObject g, Dictionary<Object, Object> map) {
			var c = (GameObject) g.MemberwiseClone();
			map[g] = c;
			c.components = g.components.Select(k => (Component) (map[k] = (Component) k.MemberwiseClone())).ToList();
			foreach (Transform child in g.transform.children)
				Clone(child.gameObject, map);
			return c;
		}

		/// <summary>
		/// Takes only GameObjects; destroying a component throws InvalidCastException here, while
		/// Unity removes just that component at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject) obj); }

		public static void DestroyImmediate(Object obj) { Engine.Kill((GameObject) obj); }
	}

	public class GameObject : Object {
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool live;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (live && !Engine.building)
				Engine.Send(c, "Awake", null);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// A message no component has is skipped silently; Unity's SendMessage by default logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				Engine.Send(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Each later step resumes the routine once per frame whatever value it yields; Unity
		/// instead honours yielded waits such as WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				Engine.pending.Add((this, routine));
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal float localAngle;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				float a = angle;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				angle = a;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Quaternion.Euler(0, 0, parentTransform.angle) * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Euler(0, 0, -parentTransform.angle) * (value - parentTransform.position); }
		}

		internal float angle {
			get { return localAngle + (parentTransform == null ? 0 : parentTransform.angle); }
			set { localAngle = value - (parentTransform == null ? 0 : parentTransform.angle); }
		}

		public Quaternion localRotation {
			get { return Quaternion.Euler(0, 0, localAngle); }
			set { localAngle = value.Angle; }
		}

		public void Translate(Vector3 translation) { position += Quaternion.Euler(0, 0, angle) * translation; }
	}

	// The host's side of the stand-in: scenes, frames, and the objects in the scene.
	public static class Engine {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<(MonoBehaviour, IEnumerator)> pending = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool building;
		internal static string levelToLoad;
		public static string scene { get; private set; }

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		// keeps a prefab (and its children) out of the scene: no Awake, no Update until Instantiate
		public static GameObject Prefab(GameObject g) {
			g.live = false;
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Prefab(child.gameObject);
			return g;
		}

		public static T[] All<T>() where T : Component {
			return objects.ToArray().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static void Load(string scene) {
			Console.WriteLine("[scene] " + scene);
			Engine.scene = scene;
			foreach (GameObject g in objects.ToArray())
				Kill(g);
			coroutines.Clear();
			pending.Clear();
			doomed.Clear();
			Physics2D.touching.Clear();
			building = true;
			scenes[scene]();
			building = false;
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				Send(b, "Awake", null);
		}

		public static void Step(float seconds) {
			Input.NextFrame();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			coroutines.AddRange(pending);
			pending.Clear();
			MonoBehaviour[] all = All<MonoBehaviour>();
			foreach (MonoBehaviour b in all)
				if (b.enabled && !b.started && !b.destroyed) {
					b.started = true;
					Send(b, "Start", null);
				}
			foreach (MonoBehaviour b in all)
				if (b.enabled && b.started && !b.destroyed)
					Send(b, "Update", null);
			coroutines.RemoveAll(c => c.owner.destroyed || !c.routine.MoveNext());
			foreach (Animator a in All<Animator>())
				if (a.enabled && !a.destroyed)
					a.Advance(Time.deltaTime);
			Physics2D.Step(Time.deltaTime);
			// OnGUI is sent once per frame; Unity may call it several times a frame, once per GUI
			// event.
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				if (b.enabled && !b.destroyed)
					Send(b, "OnGUI", null);
			Input.enterPressed = false;
			foreach (GameObject g in doomed.ToArray())
				Kill(g);
			doomed.Clear();
			if (levelToLoad != null) {
				string scene = levelToLoad;
				levelToLoad = null;
				Load(scene);
			}
		}

		internal static void Add(GameObject g) {
			g.live = true;
			objects.Add(g);
		}

		internal static void Kill(GameObject g) {
			foreach (Transform child in g.transform.children.ToArray())
				Kill(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			g.destroyed = true;
			g.live = false;
			foreach (Component c in g.components)
				c.destroyed = true;
			objects.Remove(g);
		}

		// calls a message by name, private ones too, the most derived one
		internal static void Send(Component c, string name, object value) {
			if (c is not MonoBehaviour b || (name == "Awake" && b.awoken))
				return;
			b.awoken |= name == "Awake";
			if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m)) {
				for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(c.GetType(), name)] = m;
			}
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
