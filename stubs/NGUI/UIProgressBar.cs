// Stand-in for NGUI's UIProgressBar: a value between 0 and 1 (snapped to numberOfSteps when set),
// whose onChange delegates run when the value changes while the bar is active, with
// UIProgressBar.current set to the bar for the time of the call.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float pValue = 1f;
	protected float pAlpha = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1)
			{
				return Mathf.Round(pValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			}
			return pValue;
		}
		set
		{
			float before = this.value;
			pValue = Mathf.Clamp01(value);
			if (before == this.value || current != null)
			{
				return;
			}
			if (!enabled || !gameObject.activeInHierarchy)
			{
				return;
			}
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	/// <summary>
	/// The bar's alpha, given to the widget drawing it (on the same object) when there is one.
	/// </summary>
	public float alpha
	{
		get { return pAlpha; }
		set
		{
			pAlpha = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
			}
		}
	}
}
