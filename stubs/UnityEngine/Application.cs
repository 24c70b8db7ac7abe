// Stand-in for Unity's UnityEngine.Application, AsyncOperation and Resources: levels are the scene builders the
// host registered (index = registration order), loaded at the end of the frame (at once outside a frame);
// OpenURL and Quit are recorded on Host; Resources.Load returns the prefab the host registered under that name.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		internal static int s_LoadedLevel = -1;
		internal static string s_LoadedLevelName = "";
		internal static bool s_RunInBackground;
		static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn");

		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		public static bool runInBackground
		{
			get { return s_RunInBackground; }
			set { s_RunInBackground = value; }
		}

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
			// Unity's persistentDataPath has no setter; this stub lets the path be changed.
			set { s_PersistentDataPath = value; }
		}

		public static void LoadLevel(int index)
		{
			Load(index, index.ToString(), null);
		}

		public static void LoadLevel(string name)
		{
			Load(Engine.sceneNames.IndexOf(name), name, null);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation();
			Load(Engine.sceneNames.IndexOf(levelName), levelName, operation);
			return operation;
		}

		static void Load(int index, string name, AsyncOperation operation)
		{
			if (index < 0 || index >= Engine.sceneNames.Count)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.RequestLoad(index, operation);
		}

		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			Host.QuitCalled = true;
		}
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;

		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Only 0 or 1 in this stub, unlike Unity, which reports progress in steps while a level
		/// loads.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
	}

	public sealed class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!Engine.prefabs.TryGetValue(path, out asset))
			{
				return null;
			}
			GameObject go = asset as GameObject;
			Component component = asset as Component;
			if ((object)component != null && systemTypeInstance == typeof(GameObject))
			{
				return component.gameObject;
			}
			if ((object)go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				return go.GetComponent(systemTypeInstance);
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
