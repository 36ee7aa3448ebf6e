// Stand-in for NGUI's UIRoot: the top of the UI, scaled so that manualHeight virtual pixels fill the
// screen height (two world units).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public void UpdateScale(bool updateAnchors = true)
	{
		float size = 2f / Mathf.Max(2, manualHeight);
		transform.localScale = new Vector3(size, size, size);
		if (updateAnchors)
		{
			foreach (UIRect rect in GetComponentsInChildren<UIRect>())
			{
				rect.UpdateAnchors();
			}
		}
	}
}
