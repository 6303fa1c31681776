// Stand-in for Unity (UnityEngine): vectors, rotations, colours and the math the scripts call.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){ return a + (b - a) * Mathf.Clamp(t, 0, 1); }
		public override string ToString(){ return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
		public Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z){
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}

		static Quaternion Axis(float degrees, float ax, float ay, float az){
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q){ return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	/// <summary>
	/// This Color has no alpha, unlike Unity's Color, whose three-argument constructor sets alpha
	/// to 1.
	/// </summary>
	public struct Color {
		public float r, g, b;
		public Color(float r, float g, float b){ this.r = r; this.g = g; this.b = b; }
	}

	public static class Mathf {
		public static float Max(float a, float b){ return Math.Max(a, b); }
		/// <summary>
		/// Math.Clamp throws when min exceeds max, while Unity's Mathf.Clamp does not throw.
		/// </summary>
		public static float Clamp(float value, float min, float max){ return Math.Clamp(value, min, max); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max){ return random.Next(min, max); }
	}
}
