/*
 * Stand-in for the Unity engine's value types: vectors, quaternions (Unity's conventions: Euler
 * applies z, then x, then y; left-handed, y up), matrices, colours, rectangles, bounds, rays,
 * animation curves, random numbers, rounding and time. Only the members the game and the player call.
 */
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0);
	public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) : this(x, y, 0) { }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : zero; } }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
	public static Vector3 operator *(float k, Vector3 a) => a * k;
	public static Vector3 operator /(Vector3 a, float k) => new Vector3(a.x / k, a.y / k, a.z / k);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && v.x == x && v.y == y && v.z == z;
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0f, 1f); return a + (b - a) * t; }
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2f;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	static Quaternion AngleAxis(float degrees, Vector3 axis) {
		double half = degrees * Math.PI / 360.0;
		float s = (float)Math.Sin(half);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
	}

	public static Quaternion Euler(float x, float y, float z) =>
		AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

	public Vector3 eulerAngles {
		get {
			double sx = Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0);
			double ex = Math.Asin(sx), ey, ez = 0;
			if (Math.Abs(sx) < 0.99999) {
				ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
				ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
			} else {
				ey = Math.Atan2(2.0 * (w * y - x * z), 1.0 - 2.0 * (y * y + z * z));
			}
			return new Vector3(Deg(ex), Deg(ey), Deg(ez));
		}
	}

	static float Deg(double radians) {
		double d = radians * 180.0 / Math.PI % 360.0;
		if (d < -1e-4) d += 360.0;
		return (float)Math.Max(d, 0.0);
	}

	/// <summary>
	/// With a zero forward vector, f, r and u are all zero, no branch before the last one is taken,
	/// and s2 is 2, giving (0, 0, 0.5, 0), while Unity logs a message and returns identity.
	/// </summary>
	public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
		Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized, u = Vector3.Cross(f, r);
		float trace = r.x + u.y + f.z;
		if (trace > 0) {
			float s = (float)Math.Sqrt(trace + 1f) * 2f;
			return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4f);
		}
		if (r.x > u.y && r.x > f.z) {
			float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
			return new Quaternion(s / 4f, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		}
		if (u.y > f.z) {
			float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
			return new Quaternion((u.x + r.y) / s, s / 4f, (f.y + u.z) / s, (f.x - r.z) / s);
		}
		float s2 = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
		return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4f, (r.y - u.x) / s2);
	}
}

public struct Matrix4x4 {
	float[] m;

	public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) {
		Matrix4x4 a = new Matrix4x4 { m = new float[16] };
		Vector3 cx = r * new Vector3(s.x, 0, 0), cy = r * new Vector3(0, s.y, 0), cz = r * new Vector3(0, 0, s.z);
		a.m[0] = cx.x; a.m[4] = cx.y; a.m[8] = cx.z;
		a.m[1] = cy.x; a.m[5] = cy.y; a.m[9] = cy.z;
		a.m[2] = cz.x; a.m[6] = cz.y; a.m[10] = cz.z;
		a.m[3] = t.x; a.m[7] = t.y; a.m[11] = t.z; a.m[15] = 1;
		return a;
	}

	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
		Matrix4x4 c = new Matrix4x4 { m = new float[16] };
		for (int i = 0; i < 4; i++)
			for (int j = 0; j < 4; j++)
				for (int k = 0; k < 4; k++)
					c.m[i * 4 + j] += a.m[i * 4 + k] * b.m[k * 4 + j];
		return c;
	}

	public Vector3 MultiplyPoint(Vector3 p) => new Vector3(
		m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3],
		m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7],
		m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1f) { }
	public static Color white => new Color(1, 1, 1, 1);
	public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Bounds {
	public Vector3 center, size;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	public Vector3 min => center - size / 2f;
	public Vector3 max => center + size / 2f;
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct Keyframe {
	public float time, value;
	public Keyframe(float time, float value) { this.time = time; this.value = value; }
}

/// <summary>Linear between keys, clamped at the ends.</summary>
public class AnimationCurve {
	Keyframe[] keys;
	public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

	/// <summary>
	/// Unity's AnimationCurve interpolates with each key's tangents, so its values between keys can
	/// differ from the straight line used here.
	/// </summary>
	public float Evaluate(float t) {
		if (keys.Length == 0) return 0;
		if (t <= keys[0].time) return keys[0].value;
		for (int i = 1; i < keys.Length; i++) {
			if (t <= keys[i].time) {
				Keyframe a = keys[i - 1], b = keys[i];
				return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
			}
		}
		return keys[keys.Length - 1].value;
	}
}

public static class Random {
	/// <summary>
	/// The generator is seeded with 1 and Reset seeds it with 1 again, so each run draws the same
	/// sequence, while Unity seeds itself differently each run.
	/// </summary>
	static System.Random rng = new System.Random(1);
	internal static void Reset() { rng = new System.Random(1); }
	/// <summary>The max is excluded.</summary>
	public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	/// <summary>
	/// Unity's float Range can return max, but this one cannot, since NextDouble stays below 1.
	/// </summary>
	public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
}

public static class Mathf {
	public static int RoundToInt(float f) => (int)Math.Round(f);
}

public static class Time {
	internal static long frame;
	/// <summary>
	/// Each frame is a fixed 0.02 s here, while Unity's deltaTime is the measured length of the
	/// last frame.
	/// </summary>
	public static float deltaTime => 0.02f;
	public static float fixedDeltaTime => 0.02f;
	public static float time => (float)(frame * 0.02);
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

}
