// Stand-in for the Android plugin's UnionAssets.FLE event classes (EventDispatcher, CEvent): a plain
// stand-in. Listeners are kept per event name and called in the order added; dispatch calls them
// with a CEvent carrying the data (a listener may remove itself while it runs).
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);

	public class CEvent
	{
		private object _data;

		internal CEvent(object data)
		{
			_data = data;
		}

		public object data { get { return _data; } }
	}

	public class EventDispatcher : MonoBehaviour
	{
		private Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>>();

		public void addEventListener(string eventName, DataEventHandlerFunction handler)
		{
			if (!listeners.ContainsKey(eventName))
			{
				listeners.Add(eventName, new List<DataEventHandlerFunction>());
			}
			listeners[eventName].Add(handler);
		}

		public void removeEventListener(string eventName, DataEventHandlerFunction handler)
		{
			if (listeners.ContainsKey(eventName))
			{
				listeners[eventName].Remove(handler);
			}
		}

		public void dispatch(string eventName, object data)
		{
			if (!listeners.ContainsKey(eventName))
			{
				return;
			}
			CEvent e = new CEvent(data);
			foreach (DataEventHandlerFunction handler in listeners[eventName].ToArray())
			{
				handler(e);
			}
		}
	}
}
