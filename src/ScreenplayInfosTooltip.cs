/*
 * Sets a fixed, localized scenario-summary hint each time the tooltip fires.
 */
using UnityEngine;

public class ScreenplayInfosTooltip : TallenorGUITooltip
{
	public override void OnTooltip (bool show)
	{
		text = LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_Button_Scenario_Summary);
		base.OnTooltip (show);
	}
}
