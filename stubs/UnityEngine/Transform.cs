// Stand-in for UnityEngine.Transform: position, rotation and scale relative to a parent, and the
// parent/children links of the hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform pParent;
		internal readonly List<Transform> pChildren = new List<Transform>();
		Vector3 pLocalPosition = Vector3.zero;
		Quaternion pLocalRotation = Quaternion.identity;
		Vector3 pLocalScale = Vector3.one;

		internal Transform()
		{
		}

		#region hierarchy

		public Transform parent
		{
			get { return pParent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.pParent != null)
					t = t.pParent;
				return t;
			}
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == pParent)
				return;
			for (Transform t = parent; t != null; t = t.pParent)
			{
				if (t == this)
				{
					Debug.LogError("Cannot make " + name + " a child of itself");
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (pParent != null)
				pParent.pChildren.Remove(this);
			pParent = parent;
			if (parent != null)
				parent.pChildren.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				pLocalScale = new Vector3(div(worldScale.x, parentScale.x), div(worldScale.y, parentScale.y), div(worldScale.z, parentScale.z));
			}
			Engine.refreshTree(pGameObject);
		}

		public int childCount
		{
			get { return pChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			// An out-of-range index throws the list's ArgumentOutOfRangeException here, where
			// Unity throws a UnityException saying the child is out of bounds.
			return pChildren[index];
		}

		public Transform Find(string name)
		{
			string[] path = name.Split('/');
			Transform current = this;
			foreach (string part in path)
			{
				Transform next = null;
				foreach (Transform child in current.pChildren)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator()
		{
			// This enumerates a copy of the children taken at this call, so reparenting inside a
			// foreach still visits every original child; Unity's enumerator reads childCount and
			// GetChild live, so there such a loop can skip children.
			return pChildren.ToArray().GetEnumerator();
		}

		#endregion

		#region local space

		public Vector3 localPosition
		{
			get { return pLocalPosition; }
			set { pLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return pLocalRotation; }
			set { pLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return pLocalScale; }
			set { pLocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return pLocalRotation.eulerAngles; }
			set { pLocalRotation = Quaternion.Euler(value); }
		}

		#endregion

		#region world space

		public Vector3 position
		{
			get { return pParent == null ? pLocalPosition : pParent.TransformPoint(pLocalPosition); }
			set { pLocalPosition = pParent == null ? value : pParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return pParent == null ? pLocalRotation : pParent.rotation * pLocalRotation; }
			set { pLocalRotation = pParent == null ? value : Quaternion.Inverse(pParent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return pParent == null ? pLocalScale : Vector3.Scale(pParent.lossyScale, pLocalScale); }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			return this.position + rotation * Vector3.Scale(lossyScale, position);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (position - this.position);
			Vector3 scale = lossyScale;
			return new Vector3(div(local.x, scale.x), div(local.y, scale.y), div(local.z, scale.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation)
		{
			position += TransformDirection(translation);
		}

		static float div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		#endregion
	}
}
