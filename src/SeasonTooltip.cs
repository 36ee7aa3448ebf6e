/*
 * Shows the localized name of the current season, and a description only for spring. Both texts
 * are cleared when hidden or when no current scenario exists.
 */
using UnityEngine;

public class SeasonTooltip : TallenorGUITooltip
{
    public override void OnTooltip(bool show)
    {
        //affiche la meteo
        if (GameController.Instance.scenario != null && GameController.Instance.scenario.current != null && show)
        {
            SeasonType season = GameController.Instance.scenario.current.season;
            text = LocalizeManager.Instance.seasonType2LocalizedStr(GameController.Instance.scenario.current.season);

            advText = string.Empty;
            // Only spring has a description; every other season leaves the detail text empty.
            switch (season)
            {
                case SeasonType.Spring:
                    advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Season_Spring_Desc);
                    break;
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
