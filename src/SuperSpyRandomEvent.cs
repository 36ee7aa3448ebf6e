/*
 * Reveals spy data on a random minor-nation region to the current player. randomDrawing gives each
 * of the player's regions a 1 percent roll and stores the first success in pTargetRegion. execute
 * then replaces that target with a randomly chosen minor-nation region and marks it spied. It
 * stores a SpyData record of that region's income, army and navy strength and the current year in
 * the player's spy data. The dictionary methods carry the final target, so the description can
 * name it after loading.
 */
using System.Collections.Generic;

public class SuperSpyRandomEvent : TallenorFlashInfo
{
    /// <summary>
    /// Holds the drawn region after randomDrawing, and the spied minor-nation region after execute.
    /// </summary>
    protected RegionId pTargetRegion;

    public SuperSpyRandomEvent(int turnBegin) : base(turnBegin)
    {
        chanceOfOccuring = 1f;
        pTargetRegion = TallenorId.noID;

        type = FlashInfoType.SuperSpy;
        title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_SuperSpy_Title);
        background = type.ToString();

        setDuration(4);
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || sController.regions == null)
            return;
        base.execute(sController);

        RegionId[] regionsId = sController.regions.regionsMinorNation();
        if (regionsId == null)
            return;

        // Give some data
        int index = SystemUtil.randomRange(0, regionsId.Length - 1);
        Region region = regionsId[index].toRegion();
        if (region == null)
            return;

        // Overwrites the region picked in randomDrawing.
        pTargetRegion = region.id;
        // The region is flagged as spied before the army check, so it stays flagged even when
        // execute returns early for lack of an army.
        region.spied = true;

        UnitId unitTarget = region.unitIdForType(UnitType.Army);
        // Without an army there is no spy record, view refresh or description update.
        if (unitTarget == null || !unitTarget.valid())
            return;

        Unit unit = unitTarget.toUnit();
        if (unit == null)
            return;

        uint armyPower = unit.lifePoints;

        unitTarget = region.unitIdForType(UnitType.Navy);
        unit = unitTarget.toUnit();

        // A missing navy counts as zero strength.
        uint navyPower = unit == null ? 0 : unit.lifePoints;

        // Army strength is raised to at least 1, so an army at 0 life points is recorded as 1; the
        // three 0f values are passed as given, and sController.year stamps the record.
        SpyData data = new SpyData(region.income, armyPower < 1 ? (uint)1 : armyPower, navyPower < 0 ? (uint)0 : navyPower, 0f, 0f, 0f, sController.year);
        // Stored on the current player, keyed by the region id.
        sController.players.current.addSpyDatas(region.id, data);

        // Update the anchor
        RegionView[] viewRegion = sController.regions.viewForRegion(region);
        if (viewRegion != null)
            viewRegion[0].updateAnchorsView();
        
        // The name is read back through pTargetRegion, which was just set to this region.
        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_SuperSpy_Description), pTargetRegion.toRegion().name);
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

        // Reset so success reflects only this draw.
        pTargetRegion = TallenorId.noID;
        int size = regions.Length;
        float value = 0f;

        for (int i = 0; i < size; ++i)
        {
            value = SystemUtil.randomRange(0f, 100f);
            if (value > chanceOfOccuring)
                continue;
            pTargetRegion = regions[i];
            // Stops the loop at the first region whose roll is at most 1.
            size = 0x00;
        }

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
        Region region = pTargetRegion.toRegion();
        // An unresolved region gives an empty name in the restored description.
        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_SuperSpy_Description), region == null ? string.Empty : region.name);
    }
}
