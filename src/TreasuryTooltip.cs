/*
 * Shows the treasury heading and a detail line with the current nation's treasury in local
 * currency format. Both texts are cleared when hidden or when there is no current player.
 */
using UnityEngine;

public class TreasuryTooltip : TallenorGUITooltip
{
    public override void OnTooltip(bool show)
    {
        //Le texte sera : L'argent du joueur
        if (GameController.Instance.players != null && GameController.Instance.players.current != null && show)
        {
            Nation nation = GameController.Instance.players.current.nationId.valid() ? GameController.Instance.players.current.nationId.toNation() : null;

            text = string.Format("{0}",LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Treasury));

            // With no valid nation, advText keeps its previous value.
            if (nation != null)
            {
                advText = string.Format(string.Format("{0}",LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Treasury_Desc)), LocalizeManager.formatLocalDevise(nation.treasury));
            }
        }
        else
        {
            text = string.Empty;
            advText = string.Empty;
        }

        base.OnTooltip(show);
    }
}
