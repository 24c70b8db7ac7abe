// Stand-in for Unity's UnityEngine.MultilineAttribute (an inspector hint; no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute
	{
		public MultilineAttribute()
		{
		}
	}
}
