using UnityEngine;

public class YearTooltip : TallenorGUITooltip
{
    public override void OnTooltip(bool show)
    {
        if (GameController.Instance.scenario != null && GameController.Instance.scenario.current != null && show)
        {

            string string1 = LocalizeManager.Instance.seasonType2LocalizedStr(
                    GameController.Instance.scenario.current.season);

            string string2 = string.Empty;

            SeasonType season = GameController.Instance.scenario.current.season;
            switch (season)
            {
                case SeasonType.Spring:
                    string2 = LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Season_Spring_Desc);
                    break;
            }

            string string3 = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Year));
            string string4 = string.Format(string3, string1, GameController.Instance.scenario.current.year);

            text = string.Format("{0}", string4);
            advText = string.Format("{0}", string2);
        }
        else
        {
            text = string.Empty;
            advText = string.Empty;
        }

        base.OnTooltip(show);
    }
}
