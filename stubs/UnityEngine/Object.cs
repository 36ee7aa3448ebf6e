// Stand-in for UnityEngine.Object (the engine's base of every object): name, destruction with
// Unity's "fake null" (a destroyed object compares equal to null), Instantiate and DontDestroyOnLoad.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int sNextInstanceID = 1;

		internal bool pDestroyed;
		string pName;
		int pInstanceID = sNextInstanceID++;

		public virtual string name
		{
			get { return pName; }
			set { pName = value; }
		}

		public override string ToString()
		{
			return (name ?? "") + " (" + GetType().FullName + ")";
		}

		#region null and equality

		static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.pDestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null);
			bool yNull = ReferenceEquals(y, null);
			if (xNull && yNull)
				return true;
			if (yNull)
				return !IsAlive(x);
			if (xNull)
				return !IsAlive(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return !IsAlive(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return pInstanceID;
		}

		#endregion

		#region destruction

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj))
				return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed: " + obj.name);
				return;
			}
			Engine.queueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsAlive(obj))
				return;
			Engine.destroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (!IsAlive(target))
				return;
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			// For a child object this stub marks its root to be kept across scene loads, where
			// Unity only warns that DontDestroyOnLoad works for root objects and keeps nothing.
			if (go != null)
				go.transform.root.gameObject.pDontDestroyOnLoad = true;
		}

		#endregion

		#region instantiation

		public static Object Instantiate(Object original)
		{
			return Engine.instantiate(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.instantiate(original);
		}

		/// <summary>Copy of a plain asset (material, texture ...): a shallow member copy.</summary>
		internal virtual Object cloneAsset()
		{
			Object copy = shallowCopy();
			copy.name = name + "(Clone)";
			return copy;
		}

		internal Object shallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.pInstanceID = sNextInstanceID++;
			copy.pDestroyed = false;
			return copy;
		}

		#endregion
	}
}
