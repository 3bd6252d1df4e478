// A plain stand-in for the Unity engine, not the engine: positions and rotations, with no scale.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform up;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get => up;
			// Reparenting keeps localPosition and localRotation, so the world position can change.
			// Unity instead keeps the world position when parent is set.
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}
		public Transform GetChild (int index) => children [index];
		public int GetChildCount () => children.Count;
		/// <summary>
		/// Only a direct child's exact name matches here, unlike Unity's Find, which also takes
		/// paths such as "a/b".
		/// </summary>
		public Transform FindChild (string name) => children.Find (c => c.gameObject.name == name);
		public Quaternion rotation => up == null ? localRotation : up.rotation * localRotation;
		public Vector3 position {
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse (up.rotation) * (value - up.position);
		}
		public void Translate (float x, float y, float z) => localPosition = localPosition + localRotation * new Vector3 (x, y, z);
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		static Quaternion turn (float degrees, float x, float y, float z) {
			float half = degrees * MathF.PI / 360;
			return new Quaternion (x * MathF.Sin (half), y * MathF.Sin (half), z * MathF.Sin (half), MathF.Cos (half));
		}
		/// <summary>
		/// Turns about z, then x, then y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) => turn (y, 0, 1, 0) * turn (x, 1, 0, 0) * turn (z, 0, 0, 1);

		static float degrees (float radians) => (radians * 180 / MathF.PI + 360) % 360;
		public Vector3 eulerAngles => new Vector3 (
			degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			degrees (MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			degrees (MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
	}
}
