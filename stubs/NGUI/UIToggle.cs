// Stand-in for NGUI's UIToggle: a check box whose onChange delegates run when its value changes.
using System.Collections.Generic;

public class UIToggle : UIWidgetContainer
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected bool pValue = false;

	public bool value
	{
		get { return pValue; }
		set
		{
			if (pValue == value)
			{
				return;
			}
			pValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}
