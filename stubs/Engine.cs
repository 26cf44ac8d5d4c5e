// A plain stand-in for the Unity engine, which is not here: the host's frame loop, coroutines and
// scene unload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		public float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public static class Engine
	{
		private class Coroutine
		{
			public IEnumerator Routine;
			public float Wait;
		}

		private static List<Behaviour> Behaviours = new List<Behaviour>();
		private static List<Coroutine> Coroutines = new List<Coroutine>();

		internal static void Call(Behaviour B, string MethodName)
		{
			MethodInfo Method = B.GetType().GetMethod(MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Method?.Invoke(B, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Start(Behaviour B)
		{
			Behaviours.Add(B);
			Call(B, "Awake");
			Call(B, "OnEnable");
		}

		/// <summary>
		/// Runs the routine to its first yield at once.
		/// </summary>
		internal static void StartCoroutine(IEnumerator Routine)
		{
			Coroutine C = new Coroutine { Routine = Routine };
			if (Resume(C))
			{
				Coroutines.Add(C);
			}
		}

		private static bool Resume(Coroutine C)
		{
			if (!C.Routine.MoveNext())
			{
				return false;
			}
			WaitForSeconds W = C.Routine.Current as WaitForSeconds;
			C.Wait = (W != null) ? W.Seconds : 0f;
			return true;
		}

		/// <summary>
		/// One frame: Update on each enabled behaviour, then the coroutines that are due (a plain
		/// yield waits one frame), then the playing audio advances by the frame's samples.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Coroutine[] Waiting = Coroutines.ToArray();
			foreach (Behaviour B in Behaviours.ToArray())
			{
				if (B.enabled)
				{
					Call(B, "Update");
				}
			}
			foreach (Coroutine C in Waiting)
			{
				C.Wait -= deltaTime;
				if ((C.Wait <= 0f) && !Resume(C))
				{
					Coroutines.Remove(C);
				}
			}
			foreach (Behaviour B in Behaviours)
			{
				AudioSource S = B as AudioSource;
				if ((S != null) && S.isPlaying && (S.clip != null))
				{
					S.timeSamples += (int)Math.Round(S.clip.frequency * deltaTime);
					if (S.timeSamples >= S.clip.samples)
					{
						S.Stop();
					}
				}
			}
		}

		/// <summary>
		/// OnDisable on every enabled behaviour, then all are forgotten, with their coroutines.
		/// </summary>
		public static void UnloadScene()
		{
			foreach (Behaviour B in Behaviours)
			{
				if (B.enabled)
				{
					Call(B, "OnDisable");
				}
			}
			Behaviours.Clear();
			Coroutines.Clear();
		}
	}
}
