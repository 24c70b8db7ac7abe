// Stand-in for Unity's UnityEngine.Random: Range (int: max exclusive, float: inclusive), value, insideUnitCircle, seed.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Random = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Random = new System.Random(value); }
		}

		public static float value
		{
			// Here value never reaches 1 because NextDouble stays below 1. Unity's Random.value
			// and float Range can return the top value.
			get { return (float)s_Random.NextDouble(); }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			if (min < max) return min + s_Random.Next(max - min);
			if (min > max) return min - s_Random.Next(min - max);
			return min;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = s_Random.NextDouble() * 2.0 * Math.PI;
				double radius = Math.Sqrt(s_Random.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}
	}
}
