// Stand-in for the Unity engine: vectors, rects, maths, and a camera that looks straight down on the
// board, so that a screen point is a point on the board.
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		// Equal when closer than 1e-5, as the engine compares positions.
		public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		/// <summary>
		/// Every vector hashes to 0 in this stub, unlike Unity, which hashes from x, y and z, so a
		/// dictionary or hash set of vectors puts them all in one bucket.
		/// </summary>
		public override int GetHashCode() { return 0; }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format("({0:0}, {1:0}, {2:0}x{3:0})", x, y, width, height); }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }
		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static int Max(int a, int b) { return System.Math.Max(a, b); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Rigidbody rigidbody;
	}

	public class Camera
	{
		// Screen pixels per board unit; the board's centre is at the screen's centre.
		public const float PixelsPerUnit = 80;
		public static readonly Camera main = new Camera();

		public Ray ScreenPointToRay(Vector3 screen)
		{
			var x = (screen.x - Screen.width / 2f) / PixelsPerUnit;
			var z = (Screen.height / 2f - screen.y) / PixelsPerUnit;
			return new Ray { origin = new Vector3(x, 100, z), direction = new Vector3(0, -1, 0) };
		}

		// The GUI point (from the top left) at which the camera sees a world position.
		public Vector2 WorldToGUIPoint(Vector3 p)
		{
			return new Vector2(p.x * PixelsPerUnit + Screen.width / 2f, p.z * PixelsPerUnit + Screen.height / 2f);
		}
	}

	public static class Physics
	{
		// The highest collider with a rigidbody under the ray, within distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			// Unity hits any collider along the ray's direction and gives a null rigidbody when
			// there is none. This stub ignores the direction and skips objects without a
			// Rigidbody.
			var go = Runtime.All().Where(o => o.active && o.GetComponent<Collider>() != null && o.GetComponent<Rigidbody>() != null)
				.Where(o =>
				{
					var p = o.transform.position; var s = o.GetComponent<Collider>().size;
					return System.Math.Abs(ray.origin.x - p.x) <= s.x / 2 && System.Math.Abs(ray.origin.z - p.z) <= s.z / 2 && ray.origin.y - p.y <= distance;
				})
				.OrderByDescending(o => o.transform.position.y).FirstOrDefault();
			hit = go == null ? default : new RaycastHit { collider = go.GetComponent<Collider>(), rigidbody = go.GetComponent<Rigidbody>() };
			return go != null;
		}
	}
}
