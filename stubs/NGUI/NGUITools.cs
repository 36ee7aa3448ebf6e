// Stand-in for NGUI's NGUITools: AddChild puts a copy of a prefab under a parent; Destroy takes an
// object out of its parent at once (so layouts no longer count it) and destroys it at the end of
// the frame.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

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
