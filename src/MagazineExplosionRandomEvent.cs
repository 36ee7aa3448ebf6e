/*
 * Removes one life point from the navy in a port supply center of the current player.
 * randomDrawing is only a 1 percent roll. execute itself lists the player's supply-center regions,
 * keeps the ports, picks one at random, stores it in pTargetRegion and damages its navy. The
 * dictionary methods save that region so the description can be rebuilt from its name after
 * loading.
 */
using System.Collections.Generic;

public class MagazineExplosionRandomEvent : TallenorFlashInfo
{
    /// <summary>
    /// Set only by execute once a port is chosen; toDictionary saves it, and fromDictionary uses it
    /// for the description.
    /// </summary>
    protected RegionId pTargetRegion;

    public MagazineExplosionRandomEvent(int turnBegin) : base(turnBegin)
    {
        chanceOfOccuring = 1f;

        type = FlashInfoType.MagazineExplosion;
        title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_MagazineExplosion_Title);
        background = type.ToString();

        setDuration(4);
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || sController.regions == null)
            return;
        base.execute(sController);

        RegionId[] regionsId = sController.regions.regionsWithAnchorForNation(RegionAnchorType.SupplyCenter, sController.players.current.nationId, true);
        // A null list ends execute with no effect.
        if (regionsId == null)
            return;

        // Count backwards to delete only the wanted ones
        int size = regionsId.Length;
        List<RegionId> ids = new List<RegionId>(regionsId);
        Region region = null;
        for (int i = size - 1; i >= 0; --i)
        {
            region = ids[i].toRegion();
            // Ids that resolve to no region stay in the list; if one is later drawn, execute
            // returns at the null check below.
            if (region == null)
                continue;
            if (!region.port)
                ids.RemoveAt(i);
        }

        if (ids.Count == 0)
            return;

        // Random pick among the remaining port supply centers.
        region = ids[SystemUtil.randomRange(0, ids.Count - 1)].toRegion();
        if (region == null)
            return;
        // The target is recorded before the navy check, so it is saved even when the region has no
        // navy to damage.
        pTargetRegion = region.id;

        UnitId unitTarget = region.unitIdForType(UnitType.Navy);
        if (unitTarget == null || !unitTarget.valid())
            return;

        Unit armada = unitTarget.toUnit();
        if (armada == null)
            return;

        // One life point is removed from the navy, whatever its strength.
        armada.removeLifePoints(1);

        // Update view
        RegionView[] regView = sController.regions.viewForRegion(region);
        if (regView != null)
            regView[0].updateAnchorsView();
        
        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_MagazineExplosion_Description), region.name, 1);
    }

    public override bool randomDrawing(ScenarioController sController)
    {
        // Rolls strictly below 1 on the 0 to 100 range trigger the event; no target is chosen
        // here.
        float value = SystemUtil.randomRange(0f, 100f);
        return value < chanceOfOccuring;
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
        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_MagazineExplosion_Description), region == null ? string.Empty : region.name, 1);
    }
}
