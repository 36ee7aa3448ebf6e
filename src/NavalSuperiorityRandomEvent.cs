/*
 * Gives each region of the current player a separate 1 percent roll and keeps the first region
 * that passes as pTargetRegion. execute only calls the base class and logs a warning naming the
 * event type. The drawn region has no game effect here beyond being saved and restored through the
 * dictionary methods.
 */
using System.Collections.Generic;

public class NavalSuperiorityRandomEvent : TallenorFlashInfo
{
    protected RegionId pTargetRegion;

    public NavalSuperiorityRandomEvent(int turnBegin) : base(turnBegin)
    {
        chanceOfOccuring = 1f;
        pTargetRegion = TallenorId.noID;

        type = FlashInfoType.NavalSuperiority;
        title = "Naval Superiority";
        background = type.ToString();

        setDuration(4);
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || sController.regions == null)
            return;
        base.execute(sController);
        Debugger.LogWarning("Execution not defined for this event : " + type.ToString());
    }

    public override bool randomDrawing(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.regions == null)
            return false;
        base.randomDrawing(sController);

        Player player = sController.players.current;
        if (player == null)
            return false;

        RegionId[] regions = sController.regions.regionsForNation(player.nationId);
        if (regions == null)
            return false;

        // Reset so that a draw with no passing roll returns false instead of reusing an earlier
        // target.
        pTargetRegion = TallenorId.noID;
        int size = regions.Length;
        float value = 0f;

        for (int i = 0; i < size; ++i)
        {
            // Each region gets its own roll; with 10 regions, the chance that at least one passes
            // is about 1 - 0.99^10, roughly 9.6 percent.
            value = SystemUtil.randomRange(0f, 100f);
            if (value > chanceOfOccuring)
                continue;
            pTargetRegion = regions[i];
            // Setting size to zero stops the loop, so the first passing region is kept.
            size = 0x00;
        }

        // True only when some region was chosen during this draw.
        return pTargetRegion != TallenorId.noID;
    }

    public override Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> parser = base.toDictionary();

        parser["targetRegion"] = pTargetRegion;

        return parser;
    }

    public override void fromDictionary(Dictionary<string, object> parser)
    {
        base.fromDictionary(parser);

        pTargetRegion = ParserUtil.getRegionIdFromDict(parser, "targetRegion", pTargetRegion);
    }
}
