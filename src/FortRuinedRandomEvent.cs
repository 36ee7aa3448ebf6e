/*
 * Defines a random event that removes the fortification from one region of the current player's
 * nation. randomDrawing rolls once for each fortified region that is not a supply center and
 * stores the first that passes in pTargetRegion. execute then clears the fortified flag on that
 * region and refreshes the anchors of its view. The target is saved so fromDictionary can rebuild
 * the description, and the event is shown for a single turn instead of four.
 */
using System.Collections.Generic;

/// <summary>
/// The <c>FortRuinedRandomEvent</c> class removes the fortification to a region.
/// </summary>
public class FortRuinedRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>Reference to the target region where the fortification will be removed.</summary>
	protected RegionId		pTargetRegion;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public FortRuinedRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		chanceOfOccuring = 1.0f;
		pTargetRegion = TallenorId.noID;
		type = FlashInfoType.FortRuined;
		title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_FortRuined_Title, null);
		background = type.ToString(); setDuration(1);
	}
	#endregion

	#region Events overriden methods
	/// @see TallenorFlashInfo::execute(ScenarioController)
	public override void execute(ScenarioController sController)
	{
		if (sController == null || sController.players == null || sController.players.current == null ||
			sController.regions == null)
			return;

		base.execute (sController);

		Region r = pTargetRegion.toRegion();
		// If the target does not resolve to a region, execute stops without changing anything.
		if (r == null)
			return ;
		r.fortified = false;
		RegionView[] views = sController.regions.viewForRegion(r);
		if (views != null)
			views[0].updateAnchorsView();
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_FortRuined_Description, null), r.name);
	}
	#endregion

	#region Random event override methods
	/// @see TallenorFlashInfo::randomDrawing(ScenarioController)
	public override bool randomDrawing(ScenarioController sController)
	{
		if (sController == null || sController.players == null || sController.regions == null)
			return (false);
		base.randomDrawing (sController);
		Player cp = sController.players.current;
		if (cp == null)
			return (false);
		RegionId[] rIds = sController.regions.regionsForNation(cp.nationId);
		if (rIds == null)
			return (false);
		// Reset so a draw in which nothing passes returns false instead of keeping an older
		// target.
		pTargetRegion = TallenorId.noID;
		int i, iCount = rIds.Length;
		Region tmp = null;
		float randP = 0.0f;
		for (i = 0; i < iCount; ++i)
		{
			tmp = rIds[i].toRegion();
			// Unfortified regions and supply centers are skipped before any roll, so they use no
			// draw; with A a supply center and B and C fortified, only B and C are rolled, B
			// first.
			if (tmp == null || !tmp.fortified || tmp.supplyCenter)
				continue;
			randP = TallenorUnity.Global.Misc.SystemUtil.randomRange(0.0f, 100.0f);
			if (randP > chanceOfOccuring)
				continue;
			pTargetRegion = rIds[i];
			// Zeroing iCount ends the loop at the first passing region.
			iCount = 0;
		}
		return (pTargetRegion != TallenorId.noID);
	}
	#endregion

	#region Parser methods
	/// @see AbstractParser::toDictionary()
	public override Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> p = base.toDictionary();
		p["targetRegion"] = pTargetRegion;
		return p;
	}

	/// @see AbstractParser::fromDictionary(Dictionary<string,object>)
	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary (parser);
		pTargetRegion = ParserUtil.getRegionIdFromDict(parser, "targetRegion", pTargetRegion);

		Region r = pTargetRegion.toRegion();
		// An unresolved target leaves the region name empty instead of failing.
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_FortRuined_Description, null), (r == null) ? string.Empty : r.name);
	}
	#endregion
}
