// Stand-in for Unity's UnityEngine.Input, Touch and TouchPhase: keys and touches as the host feeds them
// (a pressed key is down during the next frame; touches stay until the host changes them).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		internal static List<KeyCode> s_Pressed = new List<KeyCode>();
		internal static Touch[] s_Touches = new Touch[0];
		static List<KeyCode> s_Down = new List<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static int touchCount { get { return s_Touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return s_Touches[index];
		}

		internal static void BeginFrame()
		{
			s_Down.AddRange(s_Pressed);
			s_Pressed.Clear();
		}

		internal static void EndFrame()
		{
			s_Down.Clear();
		}

		internal static void Reset()
		{
			s_Pressed.Clear();
			s_Down.Clear();
			s_Touches = new Touch[0];
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
