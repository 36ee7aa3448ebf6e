/*
 * Shows a localized click-to-show-help hint through the shared tooltip manager; the text is
 * reloaded on every tooltip event.
 */
using UnityEngine;

public class HelpButtonGUITooltip: TallenorGUITooltip
{	
	public HelpButtonGUITooltip()
	{
	}
	
	public override void OnTooltip(bool show)
	{
		text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GeneralStrings_Help_TT_ClickToShow);
		base.OnTooltip(show);
		if (show)
			MonoSingleton<TooltipManager>.Instance.showTooltip(text);
	}
}
