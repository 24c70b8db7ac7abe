/*
 * Base of the scene managers: instance finds the scene's T the first time it is asked for and keeps
 * it, also while that object is inactive, until it is destroyed; then the next scene's T is found.
 * Nothing is created when the scene has none.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
			}

			return _instance;
		}
	}
}
