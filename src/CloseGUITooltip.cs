/*
 * Shows a localized click-to-close hint through the shared tooltip manager each time the tooltip
 * is shown.
 */
using UnityEngine;

public class CloseGUITooltip: TallenorGUITooltip
{	
	public CloseGUITooltip()
	{
	}
	
	public override void OnTooltip(bool show)
	{
		text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIInfoBox_ClicToClose);
		base.OnTooltip(show);
		if (show)
			MonoSingleton<TooltipManager>.Instance.showTooltip(text);
	}
}
