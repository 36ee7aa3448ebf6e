// Stand-in for NGUI's UIGrid: lays its children out in cells, in child order, one row after the
// other (cellWidth apart along the row, cellHeight down between rows; maxPerLine cells a row, or a
// single row when 0). Vertical arrangement swaps rows and columns.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	/// <summary>
	/// The children the grid lays out, in order (the inactive ones left out when hideInactive).
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return (index >= 0 && index < list.Count) ? list[index] : null;
	}

	public void AddChild(Transform trans)
	{
		if (trans == null)
		{
			return;
		}
		trans.parent = transform;
		Reposition();
	}

	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			if (arrangement == Arrangement.Horizontal)
			{
				t.localPosition = new Vector3(cellWidth * x, 0f - cellHeight * y, depth);
			}
			else
			{
				t.localPosition = new Vector3(cellWidth * y, 0f - cellHeight * x, depth);
			}
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
