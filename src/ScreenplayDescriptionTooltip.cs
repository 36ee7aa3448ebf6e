/*
 * Uses the sibling entity's description, parsed, as the tooltip text. Without a scenario
 * controller or a description, the base tooltip is not called.
 */
using UnityEngine;

[RequireComponent(typeof(ScreenplayEntity))]
public class ScreenplayDescriptionTooltip : TallenorGUITooltip
{
	public override void OnTooltip (bool show)
	{
		if (GameController.Instance.scenario == null){
			return;
		}
		ScreenplayEntity se = GetComponent<ScreenplayEntity> ();
		if (se == null || se.tooltip == null){
			return;
		}
		text = TextParserUtil.parse(se.tooltip);
		base.OnTooltip (show);
	}
}
