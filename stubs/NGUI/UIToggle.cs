// Stand-in for NGUI's UIToggle: a check box whose onChange delegates run when its value changes,
// with UIToggle.current set to the box for the time of the call.
using System.Collections.Generic;

public class UIToggle : UIWidgetContainer
{
	public static UIToggle current;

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
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}
