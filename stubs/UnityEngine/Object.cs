// Stand-in for the Unity 4 engine (UnityEngine.dll): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool m_destroyed;
		string m_name;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// Unity's null: a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj != null && !Engine.s_pendingDestroy.Contains(obj)) Engine.s_pendingDestroy.Add(obj);
		}

		/// <summary>
		/// The body is empty, so nothing changes; in Unity this keeps the object alive when a new
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object Instantiate(Object original) {
			var go = original as GameObject;
			// Only GameObjects can be cloned here, and anything else throws, whereas Unity also
			// instantiates a component by cloning its whole game object.
			if (go == null) throw new NotSupportedException("Instantiate of " + original);
			return Engine.Clone(go, go.transform.position);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var go = (GameObject)Instantiate(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		readonly Transform m_transform;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag not defined in its
		/// tag settings is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Engine.s_roots.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy {
			get { return m_activeSelf && !m_destroyed && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, value);
		}

		public T GetComponent<T>() where T : Component {
			foreach (var c in m_components) {
				if (!c.m_destroyed && c is T) return (T)c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component {
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (activeInHierarchy) Engine.Enable(c);
			return c;
		}

		public bool CompareTag(string t) { return tag == t; }
		public Component[] GetComponents() { return m_components.FindAll(c => !c.m_destroyed).ToArray(); }

		// Active objects only.
		public static GameObject Find(string name) {
			foreach (var root in Engine.s_roots.ToArray()) {
				var found = find(root, name);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject find(GameObject go, string name) {
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (var child in go.transform.m_children) {
				var found = find(child.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject m_gameObject;
		internal bool m_awoken, m_started;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public bool CompareTag(string t) { return m_gameObject.tag == t; }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		// Runs to the first yield now; `yield return null` resumes next frame.
		public void StartCoroutine(IEnumerator routine) {
			// Returns nothing, whereas Unity's StartCoroutine returns a Coroutine that can be
			// yielded on or stopped.
			if (routine.MoveNext()) Engine.s_coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class Transform : Component {
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition;
		Vector3 m_localScale = Vector3.one;
		Quaternion m_rotation = Quaternion.identity;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Quaternion rotation { get { return m_rotation; } set { m_rotation = value; } }
		public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 position {
			// Parent rotation plays no part here, so a child sits at parent position plus offset
			// times parent scale, whereas Unity rotates the offset by the parent's rotation.
			get { return m_parent == null ? m_localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, m_localPosition); }
			set { m_localPosition = m_parent == null ? value : divide(value - m_parent.position, m_parent.lossyScale); }
		}

		// The world position is kept.
		public Transform parent {
			get { return m_parent; }
			set {
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				if (m_parent != null) m_parent.m_children.Remove(this); else Engine.s_roots.Remove(gameObject);
				m_parent = value;
				if (m_parent != null) m_parent.m_children.Add(this); else Engine.s_roots.Add(gameObject);
				position = world;
				if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
			}
		}

		public bool IsChildOf(Transform t) { return this == t || (m_parent != null && m_parent.IsChildOf(t)); }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		// "a/b/c", inactive children too.
		public Transform FindChild(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t.m_children.Find(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		static Vector3 divide(Vector3 a, Vector3 s) {
			return new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
		}
	}
}
