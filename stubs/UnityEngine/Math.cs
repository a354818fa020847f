// Stand-in for the Unity engine: the value types and maths helpers the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Gives an empty default value here, unlike Unity, whose identity is the no-rotation
		/// quaternion (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Channels are not clamped, as in Unity.
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color operator +(Color p, Color q) { return new Color(p.r + q.r, p.g + q.g, p.b + q.b, p.a + q.a); }
		public static Color operator -(Color p, Color q) { return new Color(p.r - q.r, p.g - q.g, p.b - q.b, p.a - q.a); }
		public static Color operator *(Color p, float f) { return new Color(p.r * f, p.g * f, p.b * f, p.a * f); }
		public static Color operator /(Color p, float f) { return new Color(p.r / f, p.g / f, p.b / f, p.a / f); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rect(Rect r) { x = r.x; y = r.y; width = r.width; height = r.height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format("({0:0}, {1:0}, {2:0}, {3:0})", x, y, width, height); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int Clamp(int v, int min, int max) { return v < min ? min : (v > max ? max : v); }
		public static float Lerp(float a, float b, float t) { t = t < 0 ? 0 : (t > 1 ? 1 : t); return a + (b - a) * t; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Math.Sign(target - current) * maxDelta;
		}
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	// Seedable; Range(int, int) leaves out the maximum, Range(float, float) takes it in.
	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		public static int Range(int min, int max) { return min >= max ? min : generator.Next(min, max); }
		public static float Range(float min, float max)
		{
			double t = generator.Next(0, 1 << 24) / (double)((1 << 24) - 1);
			return (float)(min + (max - min) * t);
		}
	}
}
