// Stand-in for NGUI's NGUITools: Destroy takes an object out of its parent at once (so layouts no
// longer count it) and destroys it at the end of the frame.
using UnityEngine;

public static class NGUITools
{
	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go == null && obj is Transform)
		{
			go = ((Transform)obj).gameObject;
		}
		if (go != null)
		{
			go.transform.parent = null;
			Object.Destroy(go);
		}
		else
		{
			Object.Destroy(obj);
		}
	}
}
