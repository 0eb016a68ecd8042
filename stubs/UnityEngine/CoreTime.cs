// Stand-in for the Unity engine: Time (simulated clock: one frame = 1/60 s unscaled).
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameSeconds = 1f / 60f;

		internal static double s_Time;            // scaled
		internal static double s_UnscaledTime;
		internal static double s_FixedTime;
		internal static double s_LevelLoadTime;
		internal static float s_DeltaTime = FrameSeconds;
		internal static float s_UnscaledDeltaTime = FrameSeconds;
		internal static int s_FrameCount;
		internal static bool s_InFixedStep;
		static float s_TimeScale = 1f;
		static float s_FixedDeltaTime = 0.02f;
		static float s_MaximumDeltaTime = 1f / 3f;

		public static float time { get { return s_InFixedStep ? (float)s_FixedTime : (float)s_Time; } }
		public static double timeAsDouble { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static double unscaledTimeAsDouble { get { return s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static double realtimeSinceStartupAsDouble { get { return s_UnscaledTime; } }
		public static float fixedTime { get { return (float)s_FixedTime; } }
		public static float fixedUnscaledDeltaTime { get { return s_TimeScale > 0f ? s_FixedDeltaTime / s_TimeScale : s_FixedDeltaTime; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
		public static int frameCount { get { return s_FrameCount; } }
		public static bool inFixedTimeStep { get { return s_InFixedStep; } }
		public static int captureFramerate { get; set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set
			{
				if (value < 0f || float.IsNaN(value))
				{
					Debug.LogError("Time.timeScale is out of range. The value must be between 0.0 and 100.");
					return;
				}
				s_TimeScale = Math.Min(value, 100f);
			}
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = Math.Max(value, 0.0001f); }
		}

		public static float maximumDeltaTime
		{
			get { return s_MaximumDeltaTime; }
			set { s_MaximumDeltaTime = Math.Max(value, 0.0001f); }
		}

		// ---------------------------------------------------------------- driven by the host's frames

		internal static void BeginFrame()
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = FrameSeconds;
			s_DeltaTime = Math.Min(FrameSeconds * s_TimeScale, s_MaximumDeltaTime);
			s_UnscaledTime += s_UnscaledDeltaTime;
			s_Time += s_DeltaTime;
		}

		internal static bool FixedStepDue()
		{
			return s_FixedTime + s_FixedDeltaTime <= s_Time + 1e-6;
		}

		internal static void EnterFixedStep()
		{
			s_FixedTime += s_FixedDeltaTime;
			s_InFixedStep = true;
		}

		internal static void ExitFixedStep()
		{
			s_InFixedStep = false;
		}

		internal static void SkipFixedSteps()
		{
			if (s_FixedTime < s_Time) s_FixedTime = s_Time;
		}

		internal static void ResetClock()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_FixedTime = 0;
			s_LevelLoadTime = 0;
			s_DeltaTime = FrameSeconds;
			s_UnscaledDeltaTime = FrameSeconds;
			s_FrameCount = 0;
			s_InFixedStep = false;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
			s_MaximumDeltaTime = 1f / 3f;
		}
	}
}
