// Stand-in for UnityEngine.Component: a part attached to a GameObject; forwards the lookups
// (GetComponent*, SendMessage, name) to its object.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject pGameObject;
		/// <summary>Set while the component is being destroyed (OnDisable/OnDestroy run) and after.</summary>
		internal bool pDying;

		/// <summary>Called on a component copied by Instantiate, before it is attached.</summary>
		internal virtual void onCloned()
		{
		}

		public GameObject gameObject
		{
			get { return pGameObject; }
		}

		public Transform transform
		{
			get { return pGameObject == null ? null : pGameObject.transform; }
		}

		public override string name
		{
			get { return pGameObject == null ? base.name : pGameObject.name; }
			set
			{
				if (pGameObject == null)
					base.name = value;
				else
					pGameObject.name = value;
			}
		}

		public T GetComponent<T>()
		{
			return pGameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return pGameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return pGameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return pGameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return pGameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			pGameObject.SendMessage(methodName);
		}
	}
}
