// Stand-in for the Unity engine (not the engine): vectors, rotations and random numbers.
namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 up { get { return new Vector2(0, 1); } }
	/// <summary>
	/// Any index other than 0 gives y here; Unity throws for indices other than 0 and 1.
	/// </summary>
	public float this[int i] { get { return i == 0 ? x : y; } }
	public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		t = Mathf.Clamp(t, 0, 1);
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
	public static float Distance(Vector3 a, Vector3 b) {
		var d = a - b;
		return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}
	public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
}

// Rotations are kept as Euler angles: nothing here draws them.
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return new Quaternion { eulerAngles = Vector3.Lerp(a.eulerAngles, b.eulerAngles, t) }; }
}

public static class Mathf {
	public const float Infinity = float.PositiveInfinity;
	public const float Deg2Rad = (float)System.Math.PI / 180;
	public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static float Sin(float f) { return (float)System.Math.Sin(f); }
	public static float Abs(float f) { return System.Math.Abs(f); }
}

public static class Random {
	static readonly System.Random random = new System.Random();
	public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	/// <summary>
	/// max is never returned here, while Unity's float Range can return it.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	public static Vector2 insideUnitCircle {
		get {
			double angle = random.NextDouble() * 2 * System.Math.PI, r = System.Math.Sqrt(random.NextDouble());
			return new Vector2((float)(r * System.Math.Cos(angle)), (float)(r * System.Math.Sin(angle)));
		}
	}
}
}
