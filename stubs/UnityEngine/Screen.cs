// Stand-in for Unity's UnityEngine.Screen and SleepTimeout: a fixed 1280 x 720 landscape screen.
namespace UnityEngine
{
	public sealed class Screen
	{
		internal static int s_SleepTimeout = SleepTimeout.SystemSetting;

		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }

		public static int sleepTimeout
		{
			get { return s_SleepTimeout; }
			set { s_SleepTimeout = value; }
		}
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		internal const int SystemSetting = -2;
	}
}
