// Stand-in for Unity's maths value types: Vector2/3/4, Quaternion, Color/Color32, Rect, Bounds, Ray, Plane, LayerMask, Mathf, Random.
using System;
namespace UnityEngine {
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0); public static Vector2 one => new Vector2(1, 1);
	public float sqrMagnitude => x * x + y * y; public float magnitude => Mathf.Sqrt(sqrMagnitude);
	public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
	public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	public override bool Equals(object o) => o is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
	public override int GetHashCode() => HashCode.Combine(x, y);
	public override string ToString() => $"({Mathf.F1(x)}, {Mathf.F1(y)})";
}
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
	public static Vector3 zero => new Vector3(0, 0, 0); public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 up => new Vector3(0, 1, 0); public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1); public static Vector3 back => new Vector3(0, 0, -1);
	/// <summary>
	/// Any index other than 0 or 1 reads and writes z here, while Unity throws an
	/// IndexOutOfRangeException for an index outside 0 to 2.
	/// </summary>
	public float this[int i] { get => i == 0 ? x : i == 1 ? y : z; set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; } }
	public float sqrMagnitude => x * x + y * y + z * z; public float magnitude => Mathf.Sqrt(sqrMagnitude);
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
	public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => $"({Mathf.F1(x)}, {Mathf.F1(y)}, {Mathf.F1(z)})";
}
public struct Vector4 {
	public float x, y, z, w;
	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public override string ToString() => $"({Mathf.F1(x)}, {Mathf.F1(y)}, {Mathf.F1(z)}, {Mathf.F1(w)})";
}
public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		// v' = v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
		var u = new Vector3(q.x, q.y, q.z); var t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
	public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
	public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
	public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return n < 1e-12f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		axis = axis.normalized; float h = angle * Mathf.Deg2Rad / 2, s = Mathf.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
	}
	// Unity order: z first, then x, then y (q = qy * qx * qz).
	public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
	public Vector3 eulerAngles {
		get {
			float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
			float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
			float ax = Mathf.Asin(Mathf.Clamp(-m12, -1, 1)), ay, az;
			if (Mathf.Abs(m12) < 0.99999f) { ay = Mathf.Atan2(m02, m22); az = Mathf.Atan2(m10, m11); } else { ay = Mathf.Atan2(-m20, m00); az = 0; }
			return new Vector3(Norm(ax * Mathf.Rad2Deg), Norm(ay * Mathf.Rad2Deg), Norm(az * Mathf.Rad2Deg));
		}
		set { this = Euler(value); }
	}
	static float Norm(float a) { a %= 360; if (a < 0) a += 360; return a >= 359.9999f ? 0 : a; }
	public override bool Equals(object o) => o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() => $"({Mathf.F1(x)}, {Mathf.F1(y)}, {Mathf.F1(z)}, {Mathf.F1(w)})";
}
public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) {}
	public static Color white => new Color(1, 1, 1); public static Color black => new Color(0, 0, 0); public static Color clear => new Color(0, 0, 0, 0);
	public static Color red => new Color(1, 0, 0); public static Color green => new Color(0, 1, 0); public static Color blue => new Color(0, 0, 1);
	public static Color gray => new Color(.5f, .5f, .5f); public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
	public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
	public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
	public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
	public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
	public static Color operator *(float d, Color x) => x * d;
	public static bool operator ==(Color x, Color y) { float r = x.r - y.r, g = x.g - y.g, b = x.b - y.b, a = x.a - y.a; return r * r + g * g + b * b + a * a < 9.99999944E-11f; }
	public static bool operator !=(Color x, Color y) => !(x == y);
	public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	public override bool Equals(object o) => o is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}
public struct Color32 {
	public byte r, g, b, a;
	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
	static byte B(float v) => (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255);
	public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}
public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 position { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
	public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
	public Vector2 center { get => new Vector2(x + width / 2, y + height / 2); set { x = value.x - width / 2; y = value.y - height / 2; } }
	/// <summary>
	/// For a negative width or height these getters swap the ends, so xMin becomes x + width and
	/// xMax becomes x. In Unity, xMin is always x and xMax is always x + width. So Contains here
	/// accepts points inside a rect with negative size, which Unity's Contains rejects.
	/// </summary>
	public float xMin { get => Mathf.Min(x, x + width); set { float xm = xMax; x = value; width = xm - x; } }
	public float yMin { get => Mathf.Min(y, y + height); set { float ym = yMax; y = value; height = ym - y; } }
	public float xMax { get => Mathf.Max(x, x + width); set => width = value - x; }
	public float yMax { get => Mathf.Max(y, y + height); set => height = value - y; }
	public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
	public bool Contains(Vector3 p) => Contains((Vector2)p);
	public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
	public static bool operator !=(Rect a, Rect b) => !(a == b);
	public override bool Equals(object o) => o is Rect r && this == r;
	public override int GetHashCode() => HashCode.Combine(x, y, width, height);
	public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
}
public struct Bounds {
	public Vector3 center, extents;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
	public Vector3 min { get => center - extents; set => SetMinMax(value, max); }
	public Vector3 max { get => center + extents; set => SetMinMax(min, value); }
	public void SetMinMax(Vector3 mn, Vector3 mx) { extents = (mx - mn) * 0.5f; center = mn + extents; }
	public override string ToString() => $"Center: {center}, Extents: {extents}";
}
public struct Ray {
	Vector3 o, d;
	public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
	public Vector3 origin { get => o; set => o = value; }
	public Vector3 direction { get => d; set => d = value.normalized; }
	public Vector3 GetPoint(float distance) => o + d * distance;
	public override string ToString() => $"Origin: {o}, Dir: {d}";
}
public struct Plane {
	Vector3 n; float dist;
	public Plane(Vector3 inNormal, float d) { n = inNormal.normalized; dist = d; }
	public Vector3 normal { get => n; set => n = value; }
	public float distance { get => dist; set => dist = value; }
	public bool Raycast(Ray ray, out float enter) {
		float vd = Vector3.Dot(ray.direction, n), nd = -Vector3.Dot(ray.origin, n) - dist;
		// A direction whose dot with the normal is below 1e-6 in size counts as a miss here.
		// Unity's Approximately test rejects only a dot that is zero to within a few float
		// epsilons.
		if (Mathf.Abs(vd) < 1e-6f) { enter = 0; return false; }
		enter = nd / vd; return enter > 0;
	}
}
public struct LayerMask {
	int mask;
	public int value { get => mask; set => mask = value; }
	public static implicit operator int(LayerMask m) => m.mask;
	public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
}
public static class Mathf {
	public const float PI = 3.14159274f, Infinity = float.PositiveInfinity, Deg2Rad = PI / 180f, Rad2Deg = 57.29578f;
	public static readonly float Epsilon = float.Epsilon;
	internal static string F1(float v) => v.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
	public static float Sin(float f) => (float)Math.Sin(f); public static float Cos(float f) => (float)Math.Cos(f);
	public static float Asin(float f) => (float)Math.Asin(f); public static float Acos(float f) => (float)Math.Acos(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sqrt(float f) => (float)Math.Sqrt(f); public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Abs(float f) => Math.Abs(f); public static int Abs(int v) => Math.Abs(v);
	public static float Min(float a, float b) => a < b ? a : b; public static int Min(int a, int b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b; public static int Max(int a, int b) => a > b ? a : b;
	public static float Sign(float f) => f >= 0 ? 1 : -1;
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
	public static float Round(float f) => (float)Math.Round(f); public static int RoundToInt(float f) => (int)Math.Round(f);
	public static float Floor(float f) => (float)Math.Floor(f); public static int FloorToInt(float f) => (int)Math.Floor(f);
	public static float Ceil(float f) => (float)Math.Ceiling(f); public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
}
// Random: one shared generator (thread-safe); Range(int, int) excludes max, Range(float, float) includes it.
public static class Random {
	static readonly System.Random rng = new System.Random();
	static readonly object gate = new object();
	/// <summary>
	/// When max is below min this stub always returns min, for example Range(5, 2) gives 5. Unity
	/// instead picks a random value between the two bounds.
	/// </summary>
	public static int Range(int min, int max) { if (max <= min) return min; lock (gate) return rng.Next(min, max); }
	public static float Range(float min, float max) { lock (gate) return min + (float)rng.NextDouble() * (max - min); }
	public static float value { get { lock (gate) return (float)rng.NextDouble(); } }
}
}
