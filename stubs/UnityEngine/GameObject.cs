// Stand-in for Unity's UnityEngine.GameObject: a named, tagged, layered holder of components in the scene,
// with SetActive / activeSelf / activeInHierarchy, AddComponent / GetComponent(s)(InChildren) and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroyOnLoad;
		Transform m_Transform;

		/// <summary>
		/// tag is a plain field here, so any string is accepted, whereas Unity's tag property
		/// throws for a tag that is not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			m_Name = name;
			m_Transform = (Transform)AddRaw(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = m_Transform.m_Parent;
				return m_Active && !m_Dying && ((object)parent == null ? !m_IsAsset : parent.gameObject.activeInHierarchy);
			}
		}

		// Active itself and all its parents, whether or not it is a prefab asset.
		internal bool ActiveChain
		{
			get
			{
				Transform parent = m_Transform.m_Parent;
				return m_Active && ((object)parent == null || parent.gameObject.ActiveChain);
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_Active = value;
			Engine.ActiveChanged(this, was);
		}

		internal Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if ((object)GetComponent(require.m_Type) == null)
				{
					AddComponent(require.m_Type);
				}
			}
			Component component = AddRaw(componentType);
			if (activeInHierarchy)
			{
				Engine.Wake(component);
			}
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddRaw(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.m_GameObject = this;
			components.Add(component);
			return component;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				T match = component as T;
				if ((object)match != null)
				{
					found.Add(match);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			if (includeInactive || ActiveChain)
			{
				AddInChildren(this, found, includeInactive);
			}
			return found.ToArray();
		}

		static void AddInChildren<T>(GameObject go, List<T> found, bool includeInactive) where T : Component
		{
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_Transform.children)
			{
				if (includeInactive || child.gameObject.m_Active)
				{
					AddInChildren(child.gameObject, found, includeInactive);
				}
			}
		}

		/// <summary>
		/// options is ignored here, so a message that no script receives is dropped silently,
		/// whereas Unity logs an error for SendMessageOptions.RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if ((object)behaviour != null)
				{
					Engine.Send(behaviour, methodName);
				}
			}
		}
	}
}
