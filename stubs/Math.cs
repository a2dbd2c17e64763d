// Stand-in for Unity's maths types (UnityEngine): vectors, rotations, Mathf, Random and Color.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a){ return a * d; }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Dot(Vector3 a, Vector3 b){
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b){
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
		}

		/// <summary>
		/// Turns current toward target by at most maxRadiansDelta, and moves its length toward the
		/// target's by at most maxMagnitudeDelta. A zero vector is left as it is.
		/// </summary>
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta){
			float from = current.magnitude, to = target.magnitude;
			if (from < 1e-5f || to < 1e-5f) return current;
			Vector3 u = current / from, w = target / to;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(u, w), -1f, 1f));
			Vector3 axis = Cross(u, w);
			if (axis.magnitude < 1e-5f) axis = Vector3.up;
			Vector3 turned = Quaternion.AngleAxis(Math.Min(angle, maxRadiansDelta) * 180f / (float)Math.PI, axis) * u;
			return turned * (from + Mathf.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta));
		}

		public override string ToString(){
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis){
			double half = angle * Math.PI / 360;
			Vector3 v = axis / axis.magnitude * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		/// <summary>
		/// The rotation that looks along forward, with up kept up: a turn about y, then a tilt.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward){
			float length = forward.magnitude;
			if (length < 1e-5f) return identity;
			double yaw = Math.Atan2(forward.x, forward.z), pitch = -Math.Asin(forward.y / length);
			return AngleAxis((float)(yaw * 180 / Math.PI), Vector3.up) * AngleAxis((float)(pitch * 180 / Math.PI), Vector3.right);
		}

		public static Quaternion Inverse(Quaternion q){
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float Clamp(float value, float min, float max){
			return Math.Max(min, Math.Min(max, value));
		}

		public static int Clamp(int value, int min, int max){
			return Math.Max(min, Math.Min(max, value));
		}
	}

	public static class Random {
		static System.Random random = new System.Random(0);

		/// <summary>
		/// A whole number from min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max){
			return random.Next(min, max);
		}

		internal static void Seed(int seed){
			random = new System.Random(seed);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b){
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
	}
}
