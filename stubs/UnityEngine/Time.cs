// Stand-in for Unity's UnityEngine.Time: the host's frames advance it (deltaTime = frame time x timeScale;
// inside FixedUpdate deltaTime is fixedDeltaTime; realtimeSinceStartup ignores timeScale).
namespace UnityEngine
{
	public sealed class Time
	{
		internal static double s_Time;
		internal static bool s_InFixedUpdate;
		static float s_DeltaTime;
		const float FixedStep = 0.02f;
		static float s_TimeScale = 1f;
		static float s_Realtime;
		static int s_FrameCount;

		public static float deltaTime { get { return s_InFixedUpdate ? FixedStep : s_DeltaTime; } }
		internal static float realtimeSinceStartup { get { return s_Realtime; } }
		internal static int frameCount { get { return s_FrameCount; } }

		public static float fixedDeltaTime { get { return FixedStep; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		internal static void BeginFrame(float frameTime)
		{
			s_FrameCount++;
			s_DeltaTime = frameTime * s_TimeScale;
			s_Time += s_DeltaTime;
			s_Realtime += frameTime;
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_DeltaTime = 0f;
			s_TimeScale = 1f;
			s_Realtime = 0f;
			s_FrameCount = 0;
		}
	}
}
