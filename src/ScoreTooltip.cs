/*
 * Shows the current player's victory points, with the winning target when one exists, plus a
 * description and the win level. Without a current player or scenario, or when hidden, both texts
 * are cleared and the method returns early.
 */
using UnityEngine;

public class ScoreTooltip : TallenorGUITooltip
{

    public override void OnTooltip(bool show)
    {
        // This guard lets everything below read players.current and scenario.current without
        // further null checks.
        if (GameController.Instance.players == null || GameController.Instance.players.current == null 
            || GameController.Instance.scenario == null || GameController.Instance.scenario.current == null || !show)
        {
            text = string.Empty;
            advText = string.Empty;
            base.OnTooltip(show);
            return;
        }

        //Le texte sera : Nation en cours Score/Max
        text = (GameController.Instance.scenario.current.winningScore == -1)
            ? string.Format("{0}:{1}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_VP), GameController.Instance.players.current.score)
            :
                string.Format("{0}:{1}/{2}",LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_VP),
                GameController.Instance.players.current.score,
                GameController.Instance.scenario.current.winningScore);

        // The description is formatted with the winning score even when it is -1.
        string vpDescription = string.Format(string.Format("{0}",LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_VP_Desc)), GameController.Instance.scenario.current.winningScore);

        // A winning score of -1 means no target: the heading reads "VP:12" instead of "VP:12/50"
        // and the win level uses the infinite text.
        string winLevel = (GameController.Instance.scenario.current.winningScore == -1)
            ? LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_VPWinLevel_Infinite)
            : string.Format(string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_VPWinLevel)), GameController.Instance.scenario.current.winningScore.ToString());

        advText = string.Format("{0}\n{1}", vpDescription, winLevel);

        base.OnTooltip(show);
    }
}
