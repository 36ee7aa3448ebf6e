/*
 * Fills the tooltip for the current player's own nation flag: the heading is the flag symbol and
 * nation name. The detail is either the eliminated title or the nation's score and rank among
 * living players, each followed by the flag description. When the nation id is invalid, both texts
 * keep whatever they held before.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NationSelectedTooltip : TallenorGUITooltip
{
    public override void OnTooltip(bool show)
    {
        if (GameController.Instance.players != null && GameController.Instance.players.current != null && show)
        {
            // An invalid nation id gives null here, which skips every text update below.
            Nation nation = GameController.Instance.players.current.nationId.valid() ? GameController.Instance.players.current.nationId.toNation() : null;
            if (nation != null)
            {
                //Le texte sera : Nom de la nation + gratte fric
                text = string.Format(string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_CurrentNationFlag_Name)), ResourceManager.fontsymbolFlagNameForNation(nation.id,true) + " " + nation.nameM);

                List<Player> sortedList =
                    new List<Player>(GameController.Instance.players.alivePlayersSortedByHigherScore());
                Player player = GameController.Instance.players.playerForNation(nation.id);

                // Minor, disabled and eliminated nations all get the eliminated title, joined to
                // the description with no separator.
                if (player.eliminated || !player.enabled || nation.isMinor)
                {
                    advText = string.Format("{0}{1}", LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NationEliminated_Title), LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_CurrentNationFlag_Desc));
                }
                else
                {
                    // Rank is 1-based from the score-sorted list; a player missing from it gets 0
                    // because IndexOf returns -1.
                    int position = sortedList.IndexOf(player) + 1;
                    advText = string.Format("{0}\n{1}", string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_OtherNationFlag_Desc), nation.pvScore, position),
                        LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_CurrentNationFlag_Desc));
                }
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
