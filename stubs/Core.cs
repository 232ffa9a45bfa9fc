// Stand-in for the Unity engine (plain, not Unity): math, seeded random, game time, application,
// log and input.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>
	/// Kept as Euler angles; nothing here turns anything.
	/// </summary>
	public struct Quaternion
	{
		private float x, y, z;
		public static Quaternion identity => new Quaternion();

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { x = x, y = y, z = z };
		}
	}

	public static class Mathf
	{
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static int FloorToInt(float f) => (int)Math.Floor(f);

		public static float InverseLerp(float a, float b, float value)
		{
			if (a == b) return 0f;
			return Math.Clamp((value - a) / (b - a), 0f, 1f);
		}
	}

	/// <summary>
	/// One generator; the same seed gives the same numbers. The int Range excludes its max.
	/// </summary>
	public static class Random
	{
		private static int currentSeed;
		private static System.Random generator = new System.Random(0);

		public static int seed
		{
			get => currentSeed;
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}

	public static class Time
	{
		public static float fixedTime => (float)Engine.frame / Engine.framesPerSecond;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get; set; } = Environment.CurrentDirectory;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum TouchPhase
	{
		Began,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>
	/// No touch screen here: the player presses and releases the mouse button, each true for one
	/// frame.
	/// </summary>
	public static class Input
	{
		internal static bool bDown, bUp;
		public static int touchCount => 0;

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException(nameof(index), "no touches here");
		}

		public static bool GetMouseButtonDown(int button) => button == 0 && bDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && bUp;
	}
}
