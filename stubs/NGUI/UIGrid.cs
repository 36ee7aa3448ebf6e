// Stand-in for NGUI's UIGrid: lays its children out in cells, in child order, in one row
// (cellWidth apart).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;

	/// <summary>
	/// The children the grid lays out, in order.
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			list.Add(myTrans.GetChild(i));
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		return GetChildList()[index];
	}

	public void AddChild(Transform trans)
	{
		trans.parent = transform;
		Reposition();
	}

	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			t.localPosition = new Vector3(cellWidth * i, 0f, t.localPosition.z);
		}
	}
}
