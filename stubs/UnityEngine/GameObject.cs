// Stand-in for UnityEngine.GameObject: a named object with an active state, a transform (its place
// in the hierarchy) and a list of components; AddComponent/GetComponent*/SendMessage/Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> pComponents = new List<Component>();
		internal bool pActiveSelf = true;
		internal bool pDontDestroyOnLoad;
		/// <summary>True for a template loaded through Resources: it lives outside the scene.</summary>
		internal bool pIsAsset;
		Transform pTransform;

		public int layer { get; set; }

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			pIsAsset = asset;
			pTransform = new Transform();
			pTransform.pGameObject = this;
			pComponents.Add(pTransform);
			if (!asset)
				Engine.register(this);
		}

		public Transform transform
		{
			get { return pTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		#region active state

		public bool activeSelf
		{
			get { return pActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				// A destroyed object reads as inactive here, while in Unity reading a destroyed
				// GameObject throws MissingReferenceException.
				if (pDestroyed || pIsAsset || !pActiveSelf)
					return false;
				Transform parent = pTransform.pParent;
				return parent == null || parent.pGameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			// A call on a destroyed object is ignored here, where Unity throws
			// MissingReferenceException.
			if (pDestroyed || pActiveSelf == value)
				return;
			pActiveSelf = value;
			Engine.refreshTree(this);
		}

		#endregion

		#region components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			// Adding to a destroyed object gives null here, while Unity throws
			// MissingReferenceException instead.
			if (pDestroyed)
				return null;
			if (componentType == typeof(Transform))
				return pTransform;
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!require.m_Type0.IsAbstract && GetComponent(require.m_Type0) == null)
					AddComponent(require.m_Type0);
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.pGameObject = this;
			pComponents.Add(component);
			if (component is MonoBehaviour)
				Engine.register((MonoBehaviour)component);
			if (component is Behaviour)
				Engine.refresh((Behaviour)component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in pComponents)
			{
				if (!c.pDying && c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in pComponents)
			{
				if (!c.pDying && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in pComponents)
			{
				if (c.pDying)
					continue;
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					if (t.Name == type || t.FullName == type)
						return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in pComponents)
			{
				if (!c.pDying && c is T)
					list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			collectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void collectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy && !go.pIsAsset)
				return;
			foreach (Component c in go.pComponents)
			{
				if (!c.pDying && c is T)
					list.Add((T)(object)c);
			}
			foreach (Transform child in go.pTransform.pChildren.ToArray())
				collectInChildren(child.pGameObject, includeInactive, list);
		}

		#endregion

		#region messages

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in pComponents.ToArray())
			{
				if (c is MonoBehaviour && !c.pDying && Engine.sendMessage((MonoBehaviour)c, methodName, value))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		#endregion

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.Contains("/"))
			{
				string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
				foreach (GameObject root in Engine.sceneObjects())
				{
					if (root.pTransform.pParent == null && root.name == path[0] && root.activeInHierarchy)
					{
						Transform found = root.pTransform.Find(path[1]);
						if (found != null && found.pGameObject.activeInHierarchy)
							return found.pGameObject;
					}
				}
				return null;
			}
			foreach (GameObject go in Engine.sceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}
}
