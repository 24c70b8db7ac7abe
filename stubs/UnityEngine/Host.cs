// Stand-in host, core part: what the start example and the tests use to play Unity's role: register scenes and
// prefabs, step frames, feed keys and touches, send messages, collisions and triggers, and read what the game
// asked of the platform (URLs opened, Quit). Nothing in src/ calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Host
	{
		// Seconds of one frame Step plays (Time.deltaTime is this times Time.timeScale).
		const float FrameTime = 1f / 60f;
		public static List<string> OpenedUrls = new List<string>();
		public static bool QuitCalled;

		static partial void ResetNetwork();

		// Destroys every object at once without messages and forgets scenes, prefabs, coroutines, input, pending
		// destroys and loads, recorded URLs / Quit and loaded prefs; Time restarts at 0; no level is loaded.
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Unload();
			Application.s_LoadedLevel = -1;
			Application.s_LoadedLevelName = "";
			Application.s_RunInBackground = false;
			Screen.s_SleepTimeout = SleepTimeout.SystemSetting;
			OpenedUrls.Clear();
			QuitCalled = false;
			ResetNetwork();
		}

		// Level index = registration order; Application.LoadLevel / LoadLevelAsync call `build` after unloading.
		public static void RegisterScene(string name, Action build)
		{
			Engine.sceneNames.Add(name);
			Engine.sceneBuilders.Add(build);
		}

		// Resources.Load(name) returns it.
		public static void RegisterPrefab(string name, Object prefab)
		{
			Engine.prefabs[name] = prefab;
		}

		// Makes a root GameObject an asset: not in the scene (no messages, no stepping, not found, not unloaded);
		// Instantiate gives an active clone in the scene. Call it before adding components and children, so that
		// nothing wakes up while the prefab is being built.
		public static void MakePrefab(GameObject go)
		{
			go.m_IsAsset = true;
			go.m_Active = true;
			foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				Engine.StopCoroutines(behaviour);
				behaviour.m_Live = false;
			}
		}

		// Each frame: Start for new behaviours (and for those they make live), FixedUpdate (one per frame while
		// timeScale > 0; bodies slow by their drag and move by velocity x fixedDeltaTime), Update, coroutines,
		// LateUpdate, then destroys and a requested level load. A script's exception is logged (Debug.LogException)
		// and the frame goes on with the next script.
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame(FrameTime);
			}
		}

		// The key is down (Input.GetKeyDown) during the next frame only.
		public static void PressKey(KeyCode key)
		{
			Input.s_Pressed.Add(key);
		}

		// Input.touches / touchCount / GetTouch return these until changed.
		public static void SetTouches(params Touch[] touches)
		{
			Input.s_Touches = touches;
		}

		// Calls the method (public or private, with that many arguments) on every MonoBehaviour, enabled or not,
		// of every active GameObject, as Unity's network and application messages do.
		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in Engine.Behaviours())
			{
				Engine.Send(behaviour, message, args);
			}
		}

		// OnCollisionEnter2D on target's behaviours, with other as the collision's gameObject and contact point.
		public static void SendCollision(GameObject target, GameObject other)
		{
			Collision2D collision = new Collision2D();
			collision.m_GameObject = other;
			ContactPoint2D contact = new ContactPoint2D();
			contact.m_Point = other.transform.position;
			collision.m_Contacts = new ContactPoint2D[] { contact };
			SendTo(target, "OnCollisionEnter2D", collision);
		}

		// message is OnTriggerEnter2D, OnTriggerStay2D or OnTriggerExit2D; the argument is other's Collider2D.
		public static void SendTrigger(GameObject target, string message, GameObject other)
		{
			SendTo(target, message, other.GetComponent<Collider2D>());
		}

		// As in Unity, an exception a receiver throws is logged and the next behaviour still gets the message.
		static void SendTo(GameObject target, string message, object argument)
		{
			if (!target.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				// Unity also calls the message when it is declared without its argument.
				if (!Engine.Deliver(behaviour, message, argument))
				{
					Engine.Deliver(behaviour, message);
				}
			}
		}
	}
}
