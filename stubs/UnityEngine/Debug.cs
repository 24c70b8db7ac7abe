// Stand-in for Unity's UnityEngine.Debug: log messages go to the console.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		internal static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}

		internal static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
		}
	}
}
