/*
 * Drives hover-style tooltips on GUI elements from a timer that polls ten times a second. While
 * exactly one touch rests on the same tooltip-enabled object, it shows the simple tooltip after
 * one delay and the advanced one after a longer delay, both measured from when that object was
 * first touched. It hides the tooltip once the touch leaves. showTooltip and hideTooltip
 * separately push text to the shared tooltip and toggle an attached container.
 */
using UnityEngine;

public class TooltipManager : MonoSingleton<TooltipManager> 
{
	const float updateRepeatingTimeStep = 0.1f; // Our refresh delay for update frames

	TallenorGUITooltip lastGuiTooltip;
	float		   lastGuiTooltipTime;

	void Start ()
	{
		InvokeRepeating("Update_Repeating", updateRepeatingTimeStep, updateRepeatingTimeStep);
	}
	

	bool initialized;

	public void initialize()
	{
		if (initialized) return;
		initialized = true;
	}

	public void attachTooltipContainer(TooltipContainer tooltipContainer)
	{
		this.tooltipContainer = tooltipContainer;
	}

	void Update_Repeating()
	{
		// The touch count comes from the UI camera's delegate when one is set, otherwise from
		// Unity's input.
		int touchNb 		= UICamera.GetInputTouchCount != null ? UICamera.GetInputTouchCount() : Input.touchCount;
		bool guiHandled 	= false;

		if(touchNb == 1)
		{
			// if a gui element is tooltip enabled
			if(UICamera.activeTouches != null && UICamera.activeTouches.Count == 1 && UICamera.activeTouches[0] != null && UICamera.activeTouches[0].current != null)
			{
				GameObject current 			= UICamera.activeTouches[0].current;
				TallenorGUITooltip guiTooltip = current.GetComponent<TallenorGUITooltip>();

				if(guiTooltip != null)
				{
					if( lastGuiTooltip != guiTooltip )
					{
						// new tooltip
						lastGuiTooltipTime = Time.time;
					}
					else
					{
						if( !guiTooltip.shown && Time.time - lastGuiTooltipTime > Preferences.tooltipSimpleDisplayDelay )
						{
							// simple tooltip shown time elapsed
							guiTooltip.OnTooltip( true );
						}
						else if( guiTooltip.shown && !guiTooltip.advancedShown && Time.time - lastGuiTooltipTime > Preferences.tooltipAdvancedDisplayDelay )
						{
							// advanced tooltip shown time elapsed
							guiTooltip.showAdvancedToolTip();
						}
					}	

					lastGuiTooltip = guiTooltip;
					guiHandled = true;
				}
			}
		}

		// Any tick without a handled touch on a tooltip object hides the previous tooltip and
		// forgets it, so the next touch restarts the timer.
		if(!guiHandled && lastGuiTooltip != null)
		{
			lastGuiTooltip.OnTooltip(false);
			lastGuiTooltip = null;
		}
	}

	TooltipContainer tooltipContainer;
	
	public void showTooltip(string text)
	{
		UITooltip.Show(text);

		if (tooltipContainer != null)
		{
			tooltipContainer.show(true);
		}
	}
	
	public void hideTooltip()
	{
		if (tooltipContainer != null)
		{
			tooltipContainer.show(false);
		}

		UITooltip.Show(null);
		UICamera.HideTooltip();
	}
}
