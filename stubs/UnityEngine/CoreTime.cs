// Stand-in for the Unity engine: Time (simulated clock: one frame = 1/60 s unscaled).
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameSeconds = 1f / 60f;
		const float MaximumDeltaTime = 1f / 3f;

		internal static double s_Time;            // scaled
		internal static double s_UnscaledTime;
		internal static double s_FixedTime;
		internal static float s_DeltaTime = FrameSeconds;
		internal static int s_FrameCount;
		internal static bool s_InFixedStep;
		static float s_TimeScale = 1f;
		static float s_FixedDeltaTime = 0.02f;

		public static float time { get { return s_InFixedStep ? (float)s_FixedTime : (float)s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		/// <summary>
		/// Unlike Unity, which measures real elapsed time, unscaledDeltaTime here is always the
		/// fixed 1/60 s frame and realtimeSinceStartup follows the simulated unscaled clock.
		/// </summary>
		public static float unscaledDeltaTime { get { return FrameSeconds; } }
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static float fixedTime { get { return (float)s_FixedTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Clamp(value, 0f, 100f); }
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = Math.Max(value, 0.0001f); }
		}

		internal static void BeginFrame()
		{
			s_FrameCount++;
			s_DeltaTime = Math.Min(FrameSeconds * s_TimeScale, MaximumDeltaTime);
			s_UnscaledTime += FrameSeconds;
			s_Time += s_DeltaTime;
		}

		internal static bool FixedStepDue()
		{
			return s_FixedTime + s_FixedDeltaTime <= s_Time + 1e-6;
		}

		internal static void ResetClock()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_FixedTime = 0;
			s_DeltaTime = FrameSeconds;
			s_FrameCount = 0;
			s_InFixedStep = false;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
		}
	}
}
