/*
 * Fills the remaining-moves tooltip with the current player's army orders left and the per-round
 * move limit. It clears both texts when hidden or when there is no current player, and also sends
 * the text to TooltipManager while shown.
 */
using UnityEngine;

//show the number of unused unit before the turn end
public class MvtLeftTooltip : TallenorGUITooltip
{
    public override void OnTooltip(bool show)
    {
        //affiche les mouvements restants
        if (GameController.Instance.players != null && GameController.Instance.players.current != null && show)
        {
            // The localized string serves as the format, with the remaining army order count
            // filling its placeholder.
            text = string.Format(string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_RemainingMoves)),
                GameController.Instance.players.current.orderCountLeft(UnitType.Army));
            advText = string.Format(string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_RemainingMoves_Desc)),
                Preferences.maxMouvementPerRounds.ToString());
        }
        else
        {
            text = string.Empty;
            advText = string.Empty;
        }

        base.OnTooltip(show);

        // Only shown tooltips are passed to TooltipManager as well.
        if (show)
            TooltipManager.Instance.showTooltip(text);
    }
}
