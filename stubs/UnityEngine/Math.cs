// Stand-in for the Unity engine: vectors, rotations, rays and bounds.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector divides by zero here and gives NaN parts, whereas Unity returns the zero
		/// vector.
		/// </summary>
		public Vector3 normalized { get { return this / magnitude; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>
	/// Held as Euler angles in degrees; applied z, then x, then y, as the engine does.
	/// </summary>
	public struct Quaternion
	{
		/// <summary>
		/// This holds only Euler angles, whereas Unity's Quaternion keeps x, y, z and w components.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion q;
			q.eulerAngles = new Vector3((x % 360 + 360) % 360, (y % 360 + 360) % 360, (z % 360 + 360) % 360);
			return q;
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double a = q.eulerAngles.x * Math.PI / 180, b = q.eulerAngles.y * Math.PI / 180, c = q.eulerAngles.z * Math.PI / 180;
			double x = v.x * Math.Cos(c) - v.y * Math.Sin(c), y = v.x * Math.Sin(c) + v.y * Math.Cos(c), z = v.z;
			double y2 = y * Math.Cos(a) - z * Math.Sin(a), z2 = y * Math.Sin(a) + z * Math.Cos(a);
			return new Vector3((float)(x * Math.Cos(b) + z2 * Math.Sin(b)), (float)y2, (float)(z2 * Math.Cos(b) - x * Math.Sin(b)));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		/// <summary>
		/// A ray that starts inside the box does not hit it, as with the engine's colliders.
		/// </summary>
		internal bool Hit(Ray r, out float t)
		{
			float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i], a = min[i], b = max[i];
				if (d == 0)
				{
					if (o < a || o > b) return false;
					continue;
				}
				lo = Math.Max(lo, Math.Min((a - o) / d, (b - o) / d));
				hi = Math.Min(hi, Math.Max((a - o) / d, (b - o) / d));
			}
			t = lo;
			return lo >= 0 && lo <= hi;
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	}
}
