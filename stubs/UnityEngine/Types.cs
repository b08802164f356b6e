// Stand-in for the Unity engine's value types, random numbers and inspector attribute.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 up => new Vector2 (0, 1);

		public static Vector2 operator - (Vector2 v) => new Vector2 (-v.x, -v.y);
		public static Vector2 operator * (Vector2 v, float d) => new Vector2 (v.x * d, v.y * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public override string ToString () => $"({x + 0f:0.##}, {y + 0f:0.##})";
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>
	/// Nothing is drawn, so colours, rotations and rectangles keep no values.
	/// </summary>
	public struct Quaternion {

		public Quaternion (float x, float y, float z, float w) {
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
	}

	public struct Color {

		public Color (float r, float g, float b, float a) {
		}
	}

	public struct Rect {

		public Rect (float x, float y, float width, float height) {
		}
	}

	public struct Bounds {

		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}
	}

	public static class Random {

		private static readonly System.Random random = new System.Random ();

		/// <summary>
		/// The result can never reach max here, while Unity's float Range can return max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public class HideInInspector : Attribute {
	}
}
