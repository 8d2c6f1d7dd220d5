// Stand-in for Unity's value types and math helpers: Vector2, Vector3, Bounds, Color, Mathf, Random.
// Only the members that src/, example/ and tests/ call.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// Zero only for an exact zero length here; Unity also returns zero for lengths below a
		/// small threshold.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f){ return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f){ return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}

		/// <summary>
		/// Prints the full float values; Unity's ToString rounds each to a fixed few decimals.
		/// </summary>
		public override string ToString(){ return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size){ this.center = center; this.size = size; }

		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }

		public bool Contains(Vector3 p){
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		public bool Intersects(Bounds b){
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static int RoundToInt(float f){ return (int)Math.Round(f); }
	}

	public static class Random {
		static System.Random source = new System.Random();

		public static void InitState(int seed){ source = new System.Random(seed); }
		// The upper bound is exclusive for whole numbers and inclusive for floats.
		public static int Range(int min, int max){ return source.Next(min, max); }
		public static float Range(float min, float max){ return min + (float)(source.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
	}
}
