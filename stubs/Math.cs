// A plain stand-in for the Unity engine, which is not here: the maths, time and log the scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 A, Vector3 B)
		{
			return new Vector3(A.x + B.x, A.y + B.y, A.z + B.z);
		}

		public static Vector3 Lerp(Vector3 A, Vector3 B, float t)
		{
			return new Vector3(Mathf.Lerp(A.x, B.x, t), Mathf.Lerp(A.y, B.y, t), Mathf.Lerp(A.z, B.z, t));
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	/// <summary>
	/// Keeps only the Euler angles it was made from.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 Angles)
		{
			return new Quaternion { eulerAngles = Angles };
		}
	}

	public static class Mathf
	{
		public static float Lerp(float A, float B, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return A + (B - A) * t;
		}

		public static float Max(float A, float B)
		{
			return Math.Max(A, B);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void LogWarning(object Message)
		{
			Console.WriteLine(Message);
		}
	}
}
