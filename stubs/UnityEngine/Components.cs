// Stand-in for the Unity 4 engine (UnityEngine.dll): the built-in components the game uses; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public static Camera main {
			get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}
		public static Camera[] allCameras {
			get { return Engine.AllObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null).ToArray(); }
		}
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		float halfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3((p.x / pixelWidth * 2 - 1) * halfWidth + c.x, (p.y / pixelHeight * 2 - 1) * orthographicSize + c.y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3(((p.x - c.x) / halfWidth + 1) / 2 * pixelWidth, ((p.y - c.y) / orthographicSize + 1) / 2 * pixelHeight, p.z - c.z);
		}
	}

	// Art: a name and a size in world units.
	public class Sprite : Object {
		public readonly Vector2 size;
		public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
	}

	public class Texture2D : Object {
		/// <summary>
		/// Width and height are ignored in this stub; Unity's Texture2D constructor makes a texture
		/// of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;

		// Sprite size times world scale, at the position.
		public Bounds bounds {
			get {
				var scale = transform.lossyScale;
				var size = sprite == null ? Vector3.zero : new Vector3(sprite.size.x * Math.Abs(scale.x), sprite.size.y * Math.Abs(scale.y), 0);
				return new Bounds(transform.position, size);
			}
		}
	}

	// A polygon collider takes the shape of its sprite.
	public class Collider2D : Behaviour {
		public virtual Bounds bounds {
			get {
				var sr = GetComponent<SpriteRenderer>();
				return sr != null ? sr.bounds : new Bounds(transform.position, transform.lossyScale);
			}
		}
		/// <summary>
		/// Tests the box bounds here, even for a PolygonCollider2D, whereas Unity tests the
		/// collider's actual shape.
		/// </summary>
		public bool OverlapPoint(Vector2 point) { return bounds.Contains2D(point); }
	}

	public class PolygonCollider2D : Collider2D { }

	// A size of zero fits the sprite.
	public class BoxCollider2D : Collider2D {
		public Vector2 size;
		public override Bounds bounds {
			get {
				if (size.x == 0 && size.y == 0) return base.bounds;
				var scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0));
			}
		}
	}

	public class BoxCollider : Component {
		public Vector3 size;
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
	}

	public struct AnimatorStateInfo {
		public int nameHash;
	}

	// Nothing plays: every layer stands in its entry state.
	public class Animator : Behaviour {
		/// <summary>
		/// Always a default state with nameHash 0 in this stub, while Unity's Animator reports the
		/// state the layer is in.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
		public static int StringToHash(string name) {
			unchecked {
				int hash = (int)2166136261;
				foreach (char ch in name) hash = (hash ^ ch) * 16777619;
				return hash == 0 ? 1 : hash;
			}
		}
	}

	public class AudioClip : Object {
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// A clip plays for its length, or on and on when it loops.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		float m_startTime = float.NegativeInfinity;

		public void Play() { if (gameObject.activeInHierarchy) m_startTime = Engine.RealTime; }
		public bool isPlaying {
			get { return clip != null && (loop ? m_startTime > float.NegativeInfinity : Engine.RealTime - m_startTime < clip.length); }
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}
}
