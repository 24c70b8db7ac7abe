/*
 * One plain object of T for the whole run, created on first use and kept across scene loads.
 */
public class Singleton<T> where T : class, new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}

			return _instance;
		}
	}
}
