/*
 * Carries one flag, pRankIncrease, and its execute only runs the base class after checking the
 * controller. It sets no chance or duration and does not override randomDrawing.
 */
using System.Collections.Generic;

public class RegionEconomicRankChangeRandomEvent : TallenorFlashInfo
{
    protected bool pRankIncrease;

    public RegionEconomicRankChangeRandomEvent(int turnBegin) : base(turnBegin)
    {
        pRankIncrease = true;

        type = FlashInfoType.RegionEconomicChange;
        title = FlashInfoType.RegionEconomicChange.ToString();
        background = type.ToString();
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.regions == null)
            return;
        base.execute(sController);
    }

    public override Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> parser = base.toDictionary();

        // The flag is written only when false; fromDictionary falls back to the current value,
        // which is true after construction, so an absent key reads back as true.
        if (!pRankIncrease)
            parser["rankIncrease"] = pRankIncrease;

        return parser;
    }

    public override void fromDictionary(Dictionary<string, object> parser)
    {
        base.fromDictionary(parser);

        pRankIncrease = ParserUtil.getBooleanFromDict(parser, "rankIncrease", pRankIncrease);
    }
}
