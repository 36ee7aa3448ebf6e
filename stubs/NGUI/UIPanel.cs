// Stand-in for NGUI's UIPanel: the container of widgets, with an alpha that applies to all of them.
using UnityEngine;

public class UIPanel : UIRect
{
	protected float pAlpha = 1f;

	public override float alpha
	{
		get { return pAlpha; }
		set { pAlpha = Mathf.Clamp01(value); }
	}
}
