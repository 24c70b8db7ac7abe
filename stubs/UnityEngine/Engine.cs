// Stand-in for the part of Unity's player that runs the scripts (internal): the scene's objects, messages found by
// reflection (public or private, declared or inherited; an IEnumerator result runs as a coroutine), activation with
// Awake / OnEnable / OnDisable, the frame (Start, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame
// destroys and level loads) and Instantiate's cloning. As in Unity, an exception a life-cycle message or a coroutine
// throws is logged (Debug.LogException) and the engine goes on with the next script.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<string> sceneNames = new List<string>();
		internal static List<Action> sceneBuilders = new List<Action>();
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static List<AsyncOperation> s_PendingLoads = new List<AsyncOperation>();
		static int s_PendingLevel = -1;
		static bool s_Stepping;
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.m_Dying = go.m_Destroyed = true;
				foreach (Component component in go.components)
				{
					component.m_Dying = component.m_Destroyed = true;
				}
			}
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			prefabs.Clear();
			s_PendingLoads.Clear();
			s_PendingLevel = -1;
			s_Stepping = false;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_Methods[type] = methods;
			}
			string key = argCount == 0 ? name : name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(Declared))
				{
					if (method.Name == name && method.GetParameters().Length == argCount)
					{
						found = method;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour behaviour, string name, params object[] args)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), name, args.Length);
			if (method == null)
			{
				return false;
			}
			IEnumerator routine = method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine != null)
			{
				behaviour.StartCoroutine(routine);
			}
			return true;
		}

		// Send for the engine's own messages: an exception the script throws is logged, not passed to the caller.
		internal static bool Deliver(MonoBehaviour behaviour, string name, params object[] args)
		{
			try
			{
				return Send(behaviour, name, args);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
				return true;
			}
		}

		// Every MonoBehaviour of every GameObject active in the scene, enabled or not.
		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (go.activeInHierarchy)
				{
					found.AddRange(go.GetComponents<MonoBehaviour>());
				}
			}
			return found;
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.m_Started && behaviour.m_Live)
				{
					Deliver(behaviour, message);
				}
			}
		}

		// ---- activation ----

		// After activeSelf or the parent of `go` changed; `was` tells whether it was active in the hierarchy before.
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was)
			{
				Activate(go);
			}
			else if (was && !now)
			{
				Deactivate(go);
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component component in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					return;
				}
				Wake(component);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.m_Active && go.activeInHierarchy)
				{
					Activate(child.gameObject);
				}
			}
		}

		internal static void Wake(Component component)
		{
			ParticleSystem particles = component as ParticleSystem;
			if ((object)particles != null && particles.playOnAwake)
			{
				particles.Play();
			}
			AudioSource source = component as AudioSource;
			if ((object)source != null && source.playOnAwake && source.enabled && source.clip != null)
			{
				source.Play();
			}
			MonoBehaviour behaviour = component as MonoBehaviour;
			if ((object)behaviour == null || behaviour.m_Dying)
			{
				return;
			}
			if (!behaviour.m_Awoken)
			{
				behaviour.m_Awoken = true;
				Deliver(behaviour, "Awake");
			}
			EnabledChanged(behaviour);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component component in go.components.ToArray())
			{
				ParticleSystem particles = component as ParticleSystem;
				if ((object)particles != null)
				{
					particles.Stop();
				}
				MonoBehaviour behaviour = component as MonoBehaviour;
				if ((object)behaviour != null)
				{
					StopCoroutines(behaviour);
					EnabledChanged(behaviour);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.m_Active)
				{
					Deactivate(child.gameObject);
				}
			}
		}

		// Sends OnEnable or OnDisable when "awake, enabled and active" no longer matches what the behaviour was last told.
		internal static void EnabledChanged(MonoBehaviour behaviour)
		{
			bool live = behaviour.m_Awoken && behaviour.m_Enabled && !behaviour.m_Dying && behaviour.gameObject.activeInHierarchy;
			if (live == behaviour.m_Live)
			{
				return;
			}
			behaviour.m_Live = live;
			Deliver(behaviour, live ? "OnEnable" : "OnDisable");
		}

		// ---- destroy ----

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (obj.m_Dying)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if ((object)go != null)
			{
				List<GameObject> all = new List<GameObject>();
				Collect(go, all);
				bool was = go.activeInHierarchy;
				foreach (GameObject g in all)
				{
					g.m_Dying = true;
				}
				if (messages && was)
				{
					Deactivate(go);
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray())
					{
						c.m_Dying = true;
						Finish(c, messages);
					}
				}
				Transform parent = go.transform.m_Parent;
				if ((object)parent != null)
				{
					parent.children.Remove(go.transform);
					go.transform.m_Parent = null;
				}
				foreach (GameObject g in all)
				{
					g.m_Destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components)
					{
						c.m_Destroyed = true;
					}
				}
			}
			else if ((object)component != null)
			{
				component.m_Dying = true;
				Finish(component, messages);
				component.gameObject.components.Remove(component);
				component.m_Destroyed = true;
			}
			else
			{
				obj.m_Dying = obj.m_Destroyed = true;
			}
		}

		// OnDisable if it was live, then OnDestroy if it was ever awake.
		static void Finish(Component component, bool messages)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if ((object)behaviour == null)
			{
				return;
			}
			StopCoroutines(behaviour);
			if (messages)
			{
				EnabledChanged(behaviour);
				if (behaviour.m_Awoken)
				{
					Deliver(behaviour, "OnDestroy");
				}
			}
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, all);
			}
		}

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object obj in batch)
				{
					DestroyNow(obj, true);
				}
			}
		}

		// ---- coroutines ----

		internal static void StopCoroutines(MonoBehaviour behaviour)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if ((object)coroutine.m_Owner == behaviour)
				{
					coroutine.m_Done = true;
				}
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.Due)
				{
					try
					{
						coroutine.Advance();
					}
					catch (Exception exception)
					{
						coroutine.m_Done = true;
						Debug.LogException(exception);
					}
				}
			}
			coroutines.RemoveAll(IsDone);
		}

		static bool IsDone(Coroutine coroutine)
		{
			return coroutine.m_Done;
		}

		// ---- the frame ----

		internal static void Frame(float frameTime)
		{
			s_Stepping = true;
			try
			{
				Time.BeginFrame(frameTime);
				Input.BeginFrame();
				// A behaviour that becomes live during the Start calls gets its Start in this frame too.
				bool started = true;
				while (started)
				{
					started = false;
					foreach (MonoBehaviour behaviour in Behaviours())
					{
						if (!behaviour.m_Started && behaviour.m_Live)
						{
							behaviour.m_Started = started = true;
							Deliver(behaviour, "Start");
						}
					}
				}
				// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
				// times per frame to keep pace with Time.fixedDeltaTime.
				if (Time.timeScale > 0f)
				{
					Time.s_InFixedUpdate = true;
					Call("FixedUpdate");
					Time.s_InFixedUpdate = false;
					foreach (GameObject go in objects.ToArray())
					{
						if (go.activeInHierarchy)
						{
							foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>())
							{
								body.Move(Time.fixedDeltaTime);
							}
						}
					}
				}
				Call("Update");
				RunCoroutines();
				Call("LateUpdate");
				FlushDestroys();
				if (s_PendingLevel >= 0)
				{
					int level = s_PendingLevel;
					s_PendingLevel = -1;
					LoadNow(level);
					FlushDestroys();
				}
			}
			finally
			{
				Time.s_InFixedUpdate = false;
				Input.EndFrame();
				s_Stepping = false;
			}
		}

		// ---- levels ----

		internal static void RequestLoad(int index, AsyncOperation operation)
		{
			if (operation != null)
			{
				s_PendingLoads.Add(operation);
			}
			if (s_Stepping)
			{
				s_PendingLevel = index;
			}
			else
			{
				LoadNow(index);
			}
		}

		static void LoadNow(int index)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if ((object)go.transform.m_Parent == null && !go.m_IsAsset && !go.m_DontDestroyOnLoad)
				{
					DestroyNow(go, true);
				}
			}
			Application.s_LoadedLevel = index;
			// An index with no registered scene throws ArgumentOutOfRangeException here, after the
			// current scene's objects are already destroyed, whereas Unity logs an error and keeps
			// the current level.
			Application.s_LoadedLevelName = sceneNames[index];
			sceneBuilders[index]();
			foreach (AsyncOperation operation in s_PendingLoads)
			{
				operation.m_Done = true;
			}
			s_PendingLoads.Clear();
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = (object)component != null ? component.gameObject : original as GameObject;
			if ((object)source == null)
			{
				return original.ShallowCopy();
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Behaviour behaviour = pair.Key as Behaviour;
				if ((object)behaviour != null)
				{
					((Behaviour)pair.Value).m_Enabled = behaviour.m_Enabled;
				}
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			root.name = source.name + "(Clone)";
			root.transform.m_LocalPosition = placed ? position : source.transform.position;
			root.transform.m_LocalRotation = placed ? rotation : source.transform.rotation;
			if (root.activeInHierarchy)
			{
				Activate(root);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.m_Active = source.m_Active;
			map[source] = clone;
			Transform from = source.transform;
			Transform to = clone.transform;
			map[from] = to;
			to.m_LocalPosition = from.m_LocalPosition;
			to.m_LocalRotation = from.m_LocalRotation;
			to.m_LocalScale = from.m_LocalScale;
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					map[component] = clone.AddRaw(component.GetType());
				}
			}
			foreach (Transform child in from.children)
			{
				Transform copy = CloneTree(child.gameObject, map).transform;
				copy.m_Parent = to;
				to.children.Add(copy);
			}
			return clone;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in SerializedFields(from.GetType()))
			{
				field.SetValue(to, CopyValue(field.GetValue(from), map));
			}
		}

		// Public or [SerializeField] instance fields of serializable types, as Unity's serializer sees them.
		static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> fields;
			if (s_Fields.TryGetValue(type, out fields))
			{
				return fields;
			}
			fields = new List<FieldInfo>();
			for (Type t = type; t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(Declared))
				{
					bool marked = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
					if (marked && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && IsSerializable(field.FieldType))
					{
						fields.Add(field);
					}
				}
			}
			s_Fields[type] = fields;
			return fields;
		}

		static bool IsSerializable(Type type)
		{
			if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsArray)
			{
				return IsSerializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(type.GetGenericArguments()[0]);
			}
			return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
				&& !(type.Namespace ?? "").StartsWith("System");
		}

		// Objects inside the cloned hierarchy become their clones; arrays, lists and [Serializable] classes are copied.
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			Object obj = value as Object;
			if ((object)obj != null)
			{
				Object clone;
				return map.TryGetValue(obj, out clone) ? clone : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			Type type = value.GetType();
			IList list = value as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			object instance = type.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, instance, map);
			return instance;
		}
	}
}
