/*
 * Fills the end-turn tooltip: the heading reads next phase when the current player is the last
 * human player and next player otherwise, with the phase description always added. Both texts are
 * cleared when the tooltip is hidden or no current player exists, then the base class shows them.
 */
using UnityEngine;
using System;

public class EndTurnTooltip : TallenorGUITooltip
{
    public override void OnTooltip(bool show)
    {
        //Le texte sera : Fin de phase ou tour joueur
        if (GameController.Instance.players != null && GameController.Instance.players.current != null && show)
        {
            Player player = GameController.Instance.players.current;
            Player humanPlayer = GameController.Instance.players.lastPlayerOfType(PlayerType.Human);

            // The two players are matched by id, not by reference.
            if (player.id.Equals(humanPlayer.id))
            {
                text = string.Format("{0}",LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_NextPhase));
            }
            else
            {
                text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_NextPlayer));
            }

            advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_NextPhase_Desc));
        }
        else
        {
            text = string.Empty;
            advText = string.Empty;
        }

        base.OnTooltip(show);
    }

}
