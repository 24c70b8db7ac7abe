// Stand-in for the Android plugin's Singletone<T>: a plain stand-in. The first use of instance makes a
// GameObject named after T that survives level loads, with T on it; later uses return that component.
using UnionAssets.FLE;
using UnityEngine;

public abstract class Singletone<T> : EventDispatcher where T : MonoBehaviour
{
	private static T _instance = null;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}
