// Stand-in for the Unity 4 engine's player loop: lifecycle messages by reflection, the frame step,
// a plain 2D physics (gravity, trigger enter), end-of-frame destroys, and the calls a host makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> s_roots = new List<GameObject>();
		internal static readonly List<Object> s_pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> s_coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static HashSet<Tuple<Collider2D, Collider2D>> s_contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		public const float FrameTime = 1f / 60f;
		public const float Gravity = -9.81f;

		// Frames run since the start: the engine's clock.
		public static int FrameCount { get; private set; }
		public static float RealTime { get { return FrameCount * FrameTime; } }

		// One frame: Start, Update, coroutines, OnGUI; physics; pending destroys.
		public static void Step() {
			Time.s_deltaTime = FrameTime * Time.timeScale;
			var behaviours = ActiveBehaviours();
			foreach (var b in behaviours) {
				if (!b.m_started && IsLive(b)) { b.m_started = true; Send(b, "Start"); }
			}
			foreach (var b in behaviours) {
				if (b.m_started && IsLive(b)) Send(b, "Update");
			}
			foreach (var co in s_coroutines.ToArray()) {
				// Each coroutine advances once a frame whatever it yields, unlike Unity, which
				// honours WaitForSeconds and other yield instructions.
				if (!IsLive(co.Key) || !co.Value.MoveNext()) s_coroutines.Remove(co);
			}
			foreach (var b in behaviours) {
				if (b.m_started && IsLive(b)) Send(b, "OnGUI");
			}
			// Physics and trigger messages come after Update and coroutines in this stub; Unity
			// steps 2D physics and sends trigger messages before Update.
			Physics();
			DestroyPending();
			Input.EndFrame();
			FrameCount++;
		}

		public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
		// Unity writes PlayerPrefs to disk when the application quits.
		public static void SendApplicationQuit() { Broadcast("OnApplicationQuit"); DestroyPending(); PlayerPrefs.Save(); }

		// A restart: every object goes, PlayerPrefs stay.
		public static void Unload() {
			foreach (var root in s_roots.ToArray()) Object.Destroy(root);
			DestroyPending();
			s_coroutines.Clear();
			s_contacts.Clear();
			Time.timeScale = 1f;
			Application.s_quitRequested = false;
			Input.Reset();
		}

		public static IEnumerable<GameObject> AllObjects() {
			var all = new List<GameObject>();
			foreach (var root in s_roots.ToArray()) Collect(root, all, false);
			return all;
		}

		public static bool IsLive(Component c) { return !c.m_destroyed && c.gameObject.activeInHierarchy; }

		static void Collect(GameObject go, List<GameObject> into, bool activeOnly) {
			if (activeOnly && !go.activeInHierarchy) return;
			into.Add(go);
			foreach (var child in go.transform.m_children.ToArray()) Collect(child.gameObject, into, activeOnly);
		}

		static List<MonoBehaviour> ActiveBehaviours() {
			var objects = new List<GameObject>();
			foreach (var root in s_roots.ToArray()) Collect(root, objects, true);
			return objects.SelectMany(o => o.m_components.OfType<MonoBehaviour>()).ToList();
		}

		static void Broadcast(string message, params object[] args) {
			foreach (var b in ActiveBehaviours()) {
				if (IsLive(b)) Send(b, message, args);
			}
		}

		// Calls a lifecycle method, private ones of base classes included.
		internal static void Send(Component c, string message, params object[] args) {
			var key = Tuple.Create(c.GetType(), message);
			MethodInfo method;
			if (!s_methods.TryGetValue(key, out method)) {
				for (var t = c.GetType(); t != null && method == null; t = t.BaseType) {
					method = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				}
				s_methods[key] = method;
			}
			if (method == null) return;
			try {
				method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				// An exception from a message leaves Step here and stops the rest of the frame;
				// Unity logs it and goes on with the other scripts.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void Enable(Component c) {
			if (!c.m_awoken) { c.m_awoken = true; Send(c, "Awake"); }
			if (IsLive(c)) Send(c, "OnEnable");
		}

		// Awake and OnEnable, or OnDisable, down the part of the tree whose activeInHierarchy changed.
		internal static void ActivationChanged(GameObject go, bool active) {
			foreach (var c in go.m_components.ToArray()) {
				if (c.m_destroyed) continue;
				if (active) Enable(c); else Send(c, "OnDisable");
			}
			foreach (var child in go.transform.m_children.ToArray()) {
				if (child.gameObject.m_activeSelf) ActivationChanged(child.gameObject, active);
			}
		}

		static void DestroyPending() {
			while (s_pendingDestroy.Count > 0) {
				var obj = s_pendingDestroy[0];
				s_pendingDestroy.RemoveAt(0);
				var go = obj as GameObject;
				if (go != null) DestroyObject(go);
				else DestroyComponent((Component)obj);
			}
		}

		static void DestroyObject(GameObject go) {
			if (go.m_destroyed) return;
			var objects = new List<GameObject>();
			Collect(go, objects, false);
			foreach (var o in objects) {
				foreach (var c in o.m_components.ToArray()) DestroyComponent(c);
			}
			foreach (var o in objects) o.m_destroyed = true;
			var parent = go.transform.m_parent;
			if (parent != null) parent.m_children.Remove(go.transform); else s_roots.Remove(go);
		}

		static void DestroyComponent(Component c) {
			if (c.m_destroyed) return;
			if (IsLive(c)) Send(c, "OnDisable");
			if (c.m_awoken) Send(c, "OnDestroy");
			c.m_destroyed = true;
			if (!(c is Transform)) c.gameObject.m_components.Remove(c);
		}

		// Deep copy of a GameObject tree: components copied field by field, references inside the tree remapped.
		internal static GameObject Clone(GameObject original, Vector3 position) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = CloneTree(original, null, map);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = position;
			foreach (var pair in map) {
				var from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				for (var t = from.GetType(); t != typeof(Component); t = t.BaseType) {
					// Every instance field is copied here, private and non-serialized ones too,
					// while Unity's Instantiate copies only serialized fields.
					foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
						var value = f.GetValue(from);
						object mapped;
						if (value != null && map.TryGetValue(value, out mapped)) value = mapped;
						f.SetValue(pair.Value, value);
					}
				}
			}
			if (clone.activeInHierarchy) ActivationChanged(clone, true);
			return clone;
		}

		static GameObject CloneTree(GameObject from, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(from.name);
			map[from] = go;
			map[from.transform] = go.transform;
			go.tag = from.tag;
			go.m_activeSelf = false;
			if (parent != null) { s_roots.Remove(go); go.transform.m_parent = parent; parent.m_children.Add(go.transform); }
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localScale = from.transform.localScale;
			go.transform.rotation = from.transform.rotation;
			foreach (var c in from.m_components) {
				if (c is Transform || c.m_destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in from.transform.m_children) CloneTree(child.gameObject, go.transform, map);
			go.m_activeSelf = from.m_activeSelf;
			return go;
		}

		// Gravity for non-kinematic bodies; OnTriggerEnter2D to both objects of a pair whose bounds begin to overlap.
		static void Physics() {
			var colliders = new List<Collider2D>();
			foreach (var go in AllObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.m_components) {
					var body = c as Rigidbody2D;
					if (body != null && !body.isKinematic) {
						// Gravity is applied once per frame with the frame's delta time and no
						// gravity scale, not in Unity's fixed-timestep physics.
						body.velocity = body.velocity + new Vector2(0, Gravity * Time.deltaTime);
						go.transform.position = go.transform.position + (Vector3)(body.velocity * Time.deltaTime);
					}
					var collider = c as Collider2D;
					if (collider != null && !collider.m_destroyed) colliders.Add(collider);
				}
			}
			var contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
			var entered = new List<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders[i];
					var b = colliders[j];
					if (!HasBody(a) && !HasBody(b)) continue;
					// Overlap is tested on axis-aligned bounds with no trigger flag consulted;
					// Unity uses the collider shapes and needs a trigger collider for
					// OnTriggerEnter2D.
					if (!a.bounds.Intersects(b.bounds)) continue;
					var pair = Tuple.Create(a, b);
					contacts.Add(pair);
					if (!s_contacts.Contains(pair)) entered.Add(pair);
				}
			}
			s_contacts = contacts;
			foreach (var pair in entered) {
				SendTrigger(pair.Item1, pair.Item2);
				SendTrigger(pair.Item2, pair.Item1);
			}
			// A collider switched off ends its contacts: switched on again, it enters anew.
			s_contacts.RemoveWhere(pair => !IsLive(pair.Item1) || !IsLive(pair.Item2));
		}

		static void SendTrigger(Collider2D to, Collider2D other) {
			if (!IsLive(to) || !IsLive(other)) return;
			foreach (var b in to.gameObject.m_components.OfType<MonoBehaviour>().ToArray()) {
				if (IsLive(b) && IsLive(other)) Send(b, "OnTriggerEnter2D", other);
			}
		}

		static bool HasBody(Component c) {
			for (var t = c.transform; t != null; t = t.m_parent) {
				if (t.gameObject.GetComponent<Rigidbody2D>() != null) return true;
			}
			return false;
		}
	}
}
