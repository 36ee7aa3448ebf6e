/*
 * Random event that, when drawn, marks one unfortified region of the current player's nation as
 * fortified. The manager calls randomDrawing first, which stores the chosen region in
 * pTargetRegion. It then calls execute, which fortifies that region, refreshes its map view and
 * writes the description. toDictionary and fromDictionary carry the target across a save, and the
 * description is rebuilt on load because the base class does not serialize it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flash info to be activated when a civil defense is fortified.
/// </summary>
public class CivilDefenseRandomEvent : TallenorFlashInfo
{
    protected RegionId pTargetRegion;

    public CivilDefenseRandomEvent(int turnBegin) : base(turnBegin)
    {
        // randomDrawing compares this value against a draw from 0 to 100. A region is picked only
        // when the draw is at or below 0.1: a draw of 0.05 selects it, and a draw of 0.2 skips it.
        this.chanceOfOccuring = 0.1f;
		// noID means no target, and randomDrawing returns true only when a region has replaced it.
		this.pTargetRegion = TallenorId.noID;
        this.type = FlashInfoType.CivilDefense;
        this.title = LocalizeManager.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_CivilDefense_Title);
        this.background = this.type.ToString();
        // With turnBegin 0 this gives turnEnd 4; the manager later reschedules both values from
        // the current turn and keeps the span of 4.
        this.setDuration(4);
    }

    public override void execute(ScenarioController sController)
    {
        // Returning before base.execute leaves executed false, so isNew stays true and the manager
        // tries again on its next update.
        if ( sController == null || sController.players == null || sController.players.current == null || sController.regions == null ) { return; }
        base.execute(sController);
        Region region = pTargetRegion.toRegion();
        // base.execute has already marked the event executed, so a missing region ends it without
        // fortifying anything or setting a description.
        if ( region == null ) { return; }
        region.fortified = true;
        // Only the first view returned for the region is refreshed, both its main view and its
        // anchors.
        RegionView[] rViews = sController.regions.viewForRegion(region);
        if ( rViews != null )
        {
        	rViews[0].updateView();
			rViews[0].updateAnchorsView();
        } 
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_CivilDefense_Description), region.name);
    }

    public override bool randomDrawing(ScenarioController sController)
    {
        if ( sController == null || sController.players == null || sController.regions == null ) { return false; }
        // The base implementation only returns false, and that result is ignored here.
        base.randomDrawing(sController);
        Player player = sController.players.current;
        if ( player == null ) { return false; }
        RegionId[] nationRegions = sController.regions.regionsForNation(player.nationId);
        if ( nationRegions == null ) { return false; }
        // Cleared before the scan so the return value reflects only this draw.
        this.pTargetRegion = TallenorId.noID;
		int count = nationRegions.Length;
        float randFortify = 0.0f;
        // Regions are visited in array order, and each unfortified region gets its own draw.
        // Setting count to 0 stops the loop, so the first region that passes wins.
        for (int i = 0; i < count; i++)
        {
            if ( nationRegions[i].toRegion().fortified ) { continue; }
            randFortify = SystemUtil.randomRange(0f, 100f);
            if ( randFortify > this.chanceOfOccuring  ) { continue; }
            this.pTargetRegion = nationRegions[i];
            // Quiting cause we've found a probable region
            count = 0;
        }
        return ( this.pTargetRegion != TallenorId.noID );
    }
	
	public override Dictionary<string, object> toDictionary() {
        Dictionary<string, object> data = base.toDictionary();
        // The RegionId value itself is stored rather than a string; fromDictionary reads it back
        // with getRegionIdFromDict.
        data["targetRegion"] = this.pTargetRegion;
        return data;
    }
    
    public override void fromDictionary(Dictionary<string, object> parser) {
        base.fromDictionary(parser);
        // If the key is absent, the current target is kept.
        this.pTargetRegion = ParserUtil.getRegionIdFromDict(parser, "targetRegion", this.pTargetRegion);
        Region region = pTargetRegion.toRegion();
        // An unknown region yields an empty name in the description instead of failing.
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_CivilDefense_Description), ((region == null) ? string.Empty : region.name));
    }

}
