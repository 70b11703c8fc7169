// Stand-in for the Unity engine: objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool dead { get { return false; } }

		// A destroyed object tests false and equals null, as in the engine.
		static bool Alive (Object o) { return (object)o != null && !o.dead; }
		public static implicit operator bool (Object o) { return Alive(o); }
		public static bool operator == (Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }

		public static Object Instantiate (Object original) {
			GameObject o = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, o.transform.position, o.transform.rotation);
		}

		// Copies the whole object with its children and components into the scene; fields that point
		// at the original or its parts (a component's gameObject too) point at the copies.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject o = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject c = Copy(o, copies);
			c.name = o.name + "(Clone)";
			c.transform.Move(position - o.transform.position);
			c.transform.rotation = rotation;
			foreach (Object k in copies.Values)
				for (Type t = k.GetType(); k is Component && t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue(k) as Object, n;
						if ((object)v != null && copies.TryGetValue(v, out n)) f.SetValue(k, n);
					}
			Engine.Join(c);
			return copies[original];
		}

		static GameObject Copy (GameObject o, Dictionary<Object, Object> copies) {
			GameObject c = new GameObject(o.name, false);
			c.tag = o.tag;
			c.isStatic = o.isStatic;
			c.activeSelf = o.activeSelf;
			c.transform.position = o.transform.position;
			c.transform.rotation = o.transform.rotation;
			c.transform.localScale = o.transform.localScale;
			copies[o] = c;
			copies[o.transform] = c.transform;
			foreach (Component k in o.components) {
				Component n = (Component)k.MemberwiseClone();
				MonoBehaviour b = n as MonoBehaviour;
				if (b != null) b.awake = b.started = false;
				c.components.Add(n);
				copies[k] = n;
			}
			foreach (Transform t in o.transform.children)
				Copy(t.gameObject, copies).transform.parent = c.transform;
			return c;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object o) {
			GameObject g = o as GameObject;
			// Only a GameObject is destroyed here and a component passed in is ignored, unlike
			// Unity, which removes that component.
			if (g) Engine.doomed.Add(g);
		}

		public static void DestroyObject (Object o) { Destroy(o); }
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is taken as a tag here; Unity throws on a tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool isStatic;
		public Transform transform;
		internal bool activeSelf = true, destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) : this(name, true) { }

		internal GameObject (string name, bool join) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			if (join) Engine.Join(this);
		}

		internal override bool dead { get { return destroyed; } }
		public GameObject gameObject { get { return this; } }
		internal bool active { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active); } }
		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool CompareTag (string tag) { return this.tag == tag; }

		public void SetActive (bool value) {
			activeSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T k = new T();
			k.gameObject = this;
			components.Add(k);
			Engine.Wake(this);
			return k;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component k in components)
				if (k is T) return (T)k;
			return null;
		}

		// Itself and its active children.
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.Tree(this, new List<GameObject>()))
				foreach (Component k in g.components)
					if (k is T) found.Add((T)k);
			return found.ToArray();
		}

		public static GameObject Find (string name) { return Engine.Objects().Find(g => g.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Objects().FindAll(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool dead { get { return gameObject.dead; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public bool CompareTag (string tag) { return gameObject.CompareTag(tag); }
	}

	// Positions are in the world: moving a parent does not move its children.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			set {
				bool inScene = Engine.roots.Contains(gameObject.root);
				if (up != null) up.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				up = value;
				if (up != null) up.children.Add(this);
				else if (inScene) Engine.roots.Add(gameObject);
			}
		}

		public void Rotate (Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

		internal void Move (Vector3 by) {
			position = position + by;
			foreach (Transform t in children) t.Move(by);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		public static void print (object message) { Debug.Log(message); }
		/// <summary>
		/// Returns nothing here; Unity's StartCoroutine returns a Coroutine that can be yielded on
		/// or stopped.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine (string methodName) { StartCoroutine(methodName, null); }
		public void StartCoroutine (string methodName, object value) { Engine.StartCoroutine(this, methodName, value); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
