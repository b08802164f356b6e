// Stand-in for the Unity engine's components and assets that the scripts use; what the phone
// would play is printed as a line. Blank placeholder art is one unit square.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {

		public float orthographicSize = 5;

		public float aspect => (float)Screen.width / Screen.height;

		public static Camera main => Engine.objects.Select (obj => obj.GetComponent<Camera> ()).FirstOrDefault (camera => camera != null);
	}

	public class Rigidbody2D : Component {

		public Vector2 velocity;
	}

	public abstract class Collider2D : Behaviour {

		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2 (1, 1);
		public Vector2 center;

		public override Bounds bounds => new Bounds (transform.position + center, size);
	}

	public class EdgeCollider2D : Collider2D {

		public Vector2[] points = { new Vector2 (-0.5f, 0), new Vector2 (0.5f, 0) };

		public override Bounds bounds {
			get {
				float left = points.Min (p => p.x), right = points.Max (p => p.x);
				float bottom = points.Min (p => p.y), top = points.Max (p => p.y);
				return new Bounds (transform.position + new Vector3 ((left + right) / 2, (bottom + top) / 2, 0), new Vector3 (right - left, top - bottom, 0));
			}
		}
	}

	public class Renderer : Component {

		public bool enabled = true;

		public Bounds bounds => new Bounds (transform.position, new Vector3 (1, 1, 0));
	}

	public class SpriteRenderer : Renderer {

		public Sprite sprite;
		public Color color;
	}

	public class Sprite : Object {
	}

	public class Animator : Behaviour {

		private Dictionary<string, bool> bools;

		/// <summary>
		/// Hash 0 keeps the current state and the default time keeps its place, so Play (0) alone changes nothing.
		/// </summary>
		public void Play (int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			if (stateNameHash != 0 || !float.IsNegativeInfinity (normalizedTime))
				Console.WriteLine ("animate " + gameObject.name + " " + stateNameHash + " at " + normalizedTime);
		}

		public void SetBool (string name, bool value) {
			(bools ??= new ())[name] = value;
		}

		public bool GetBool (string name) {
			return bools != null && bools.GetValueOrDefault (name);
		}
	}

	public class AnimationState {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public float volume = 1;

		public void Play () {
			Console.WriteLine ("play " + clip);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Console.WriteLine ("sound " + clip);
		}
	}

	public enum TextureFormat { RGB24 }

	/// <summary>
	/// No renderer stands behind the screen, so a screenshot holds only its size.
	/// </summary>
	public class Texture2D : Object {

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			name = "screenshot " + width + "x" + height;
		}

		public void ReadPixels (Rect source, int destX, int destY) {
		}
	}

	public class RectTransform {

		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {

		public string text;
		public RectTransform rectTransform = new RectTransform ();
	}

	public class Image : Behaviour {

		public Sprite sprite;
	}
}
