/*
 * Halves the army in one randomly chosen region of the current player, never a supply center.
 * randomDrawing rolls the chance, picks the region and stores it in pTargetRegion. execute later
 * reads that field, so the draw must run first on the same instance, or the field must be restored
 * through fromDictionary. toDictionary and fromDictionary carry the target and rebuild the
 * localized description from the region name.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalRevoltRandomEvent : TallenorFlashInfo
{
    /// <summary>
    /// Region chosen by randomDrawing and read by execute; starts as TallenorId.noID.
    /// </summary>
    protected RegionId pTargetRegion;

    public LocalRevoltRandomEvent(int turnBegin) : base(turnBegin)
    {
        // Percent threshold for the 0 to 100 roll in randomDrawing: the event fires only when the
        // roll is at most 2.
        chanceOfOccuring = 2f;
        // Only the first season flag is set, and execute returns early in every other season.
        setSeasons(true, false, false, false);
        pTargetRegion = TallenorId.noID;

        type = FlashInfoType.LocalRevolt;
        title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_LocalRevolt_Title);
        background = type.ToString();

        setDuration(4);
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || sController.regions == null)
            return;
        if (!hasSeason(sController.current.season))
            return;
        base.execute(sController);

        Region region = pTargetRegion.toRegion();
        if (region == null)
            return;

        UnitId unitTarget = region.unitIdForType(UnitType.Army);
        if (unitTarget == null || !unitTarget.valid())
            return;

        Unit army = unitTarget.toUnit();
        if (army == null)
            return;

        // Integer division halves the life points and drops any remainder: 7 becomes 3, and 1
        // becomes 0.
        army.setLifePoints((uint)Mathf.FloorToInt(army.lifePoints / 2));

        // Update view
        RegionView[] regView = sController.regions.viewForRegion(region);
        // Only the first view returned for the region is refreshed, so its anchors show the new
        // army strength.
        if (regView != null)
            regView[0].updateAnchorsView();

        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_LocalRevolt_Description), region.name, 1);
    }

    public override bool randomDrawing(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.regions == null)
            return false;
        base.randomDrawing(sController);

        float value = SystemUtil.randomRange(0f, 100f);
        // A roll above chanceOfOccuring cancels the draw before any region is examined.
        if (value > chanceOfOccuring)
            return false;

        Player player = sController.players.current;
        if (player == null)
            return false;

        RegionId[] regions = sController.regions.regionsForNation(player.nationId);
        if (regions == null)
            return false;

        List<RegionId> targetableRegions = new List<RegionId>();
        int size = regions.Length;
        Region region = null;
        for (int i = 0; i < size; ++i)
        {
            region = regions[i].toRegion();
            // Supply-center regions and ids that resolve to no region are never targeted.
            if (region == null || region.supplyCenter)
                continue;
            targetableRegions.Add(region.id);
        }

        if (targetableRegions.Count == 0)
            return false;

        // One eligible region is picked at random and kept for execute and toDictionary.
        pTargetRegion = targetableRegions[SystemUtil.randomRange(0, targetableRegions.Count - 1)];
        return true;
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

        // Keeps the current target when the key is absent; an unresolved region gives an empty
        // name in the description.
        pTargetRegion = ParserUtil.getRegionIdFromDict(parser, "targetRegion", pTargetRegion);
        Region region = pTargetRegion.toRegion();
        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_LocalRevolt_Description), region == null ? string.Empty : region.name, 1);
    }
}
