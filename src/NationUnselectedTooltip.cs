/*
 * Fills the tooltip for another nation's flag, picked by index among all nations. Minor nations
 * show the flag of the last minor nation and always take the eliminated wording. Other nations
 * show player type, score and rank, and both cases end with the click hint.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NationUnselectedTooltip : TallenorGUITooltip
{
    /// <summary>
    /// Position of this flag's nation in the game's nation list.
    /// </summary>
    public int index;

    public override void OnTooltip(bool show)
    {
        if (GameController.Instance.nations != null && show)
        {
            Nation nation = GameController.Instance.nations.nationAtIndex(index);
            if (nation != null)
            {
                string fontId = ResourceManager.fontsymbolFlagNameForNation(nation.id, true);

                // Every minor nation shares the flag of the last entry in listMinor, when that
                // list is not empty.
                if (nation.isMinor)
                {
                    Nation[] minorNation = GameController.Instance.nations.listMinor;

                    if (minorNation != null && minorNation.Length > 0)
                    {
                        fontId = ResourceManager.fontsymbolFlagNameForNation(minorNation[minorNation.Length - 1].id,
                        true);
                    }

                }


                Player player = GameController.Instance.players.playerForNation(nation.id);

                // Since minor nations always land here, they never show score or rank.
                if (player.eliminated || !player.enabled || nation.isMinor)
                {
                    //Nation éliminée !
                    text = string.Format("{0} : {1}", LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NationEliminated_Title), fontId + " " + nation.nameM);

                    //la nation peut être éliminée en raison de l'option cochée dans les options || pas assez d'état actifs dans le scénario
                    advText = string.Format("{0}\n{1}", LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_TypeOfPlayer_Inactive),
                        LocalizeManager.Instance.strFor(LocalizedStrCode.GUIWarTable_ClickToSee));
                }
                else
                {
                    text = string.Format(string.Format("{0}",LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_OtherNationFlag_Name)), fontId + " " + nation.nameM);

                    List<Player> sortedList =
                        new List<Player>(GameController.Instance.players.alivePlayersSortedByHigherScore());

                    // A player absent from the living, sorted list gets rank 0.
                    int position = sortedList.IndexOf(player) + 1;

                    // Three lines: human or AI, score with rank, then the click hint.
                    advText = string.Format("{0}\n{1}\n{2}", player.playerType == PlayerType.Human ? LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_TypeOfPlayer_Human) : LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_TypeOfPlayer_AI),
                        string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_OtherNationFlag_Desc), nation.pvScore.ToString(), position.ToString()), LocalizeManager.Instance.strFor(LocalizedStrCode.GUIWarTable_ClickToSee));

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
