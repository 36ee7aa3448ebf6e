/*
 * Shows the season name and year through a localized format, with a season description for spring
 * only. Both texts are cleared when hidden or when no current scenario exists.
 */
using UnityEngine;

public class YearTooltip : TallenorGUITooltip
{
    public override void OnTooltip(bool show)
    {
        if (GameController.Instance.scenario != null && GameController.Instance.scenario.current != null && show)
        {

            string seasonName = LocalizeManager.Instance.seasonType2LocalizedStr(
                    GameController.Instance.scenario.current.season);

            string seasonDescription = string.Empty;

            SeasonType season = GameController.Instance.scenario.current.season;
            // Seasons other than spring keep an empty description.
            switch (season)
            {
                case SeasonType.Spring:
                    seasonDescription = LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Season_Spring_Desc);
                    break;
            }

            string yearFormat = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Year));
            // The localized year format takes the season name as {0} and the year as {1}.
            string yearText = string.Format(yearFormat, seasonName, GameController.Instance.scenario.current.year);

            text = string.Format("{0}", yearText);
            advText = string.Format("{0}", seasonDescription);
        }
        else
        {
            text = string.Empty;
            advText = string.Empty;
        }

        base.OnTooltip(show);
    }
}
