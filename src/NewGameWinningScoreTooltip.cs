/*
 * Each time the tooltip fires, it rebuilds its text from the sibling ChangeGameScore and then
 * defers to the base tooltip.
 */
using UnityEngine;

[RequireComponent(typeof(ChangeGameScore))]
public class NewGameWinningScoreTooltip : TallenorGUITooltip
{
	public override void OnTooltip (bool show)
	{
		ChangeGameScore changeScore = GetComponent<ChangeGameScore> ();
		if (changeScore == null){
			return;
		}
		// A score of zero or less uses the infinite text. A positive score is formatted locally
		// and put into the template.
		if (changeScore.score > 0){
			text = string.Format(string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_VPWinLevel)), LocalizeManager.formatLocalNumber(changeScore.score));
		}else{
			text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_VPWinLevel_Infinite));
		}
		base.OnTooltip (show);
	}
}
