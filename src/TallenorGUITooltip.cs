/*
 * Base of the widgets that show a tooltip. The engine's UI camera (mouse hover) or the
 * TooltipManager (touch) calls OnTooltip: the simple text shows at once, the advanced text is
 * added after the longer delay (Preferences.tooltipAdvancedDisplayDelay). Subclasses fill text and
 * advText in their OnTooltip override before calling this one.
 */
using System;
using UnityEngine;

public class TallenorGUITooltip : MonoBehaviour
{
	public string text;
	public string advText;

	[NonSerialized]
	public bool shown;
	[NonSerialized]
	public bool advancedShown;

	public virtual void OnTooltip(bool show)
	{
		CancelInvoke("showAdvancedToolTip");
		advancedShown = false;

		if (show && !string.IsNullOrEmpty(text))
		{
			shown = true;
			MonoSingleton<TooltipManager>.Instance.showTooltip(text);
			if (!string.IsNullOrEmpty(advText))
			{
				Invoke("showAdvancedToolTip", Mathf.Max(0f, Preferences.tooltipAdvancedDisplayDelay - Preferences.tooltipSimpleDisplayDelay));
			}
			return;
		}

		shown = false;
		MonoSingleton<TooltipManager>.Instance.hideTooltip();
	}

	public void showAdvancedToolTip()
	{
		if (!shown || advancedShown)
		{
			return;
		}
		advancedShown = true;
		if (string.IsNullOrEmpty(advText))
		{
			return;
		}
		MonoSingleton<TooltipManager>.Instance.showTooltip(text + "\n" + advText);
	}
}
