/*
 * Defines a random event that drops the army in one region of the current player's nation to a
 * single life point. randomDrawing makes one roll for the whole event, then picks among regions
 * that are not supply centers and whose originNationId differs from the player's nation, storing
 * the pick in pTargetRegion. execute runs only in the season enabled by setSeasons, and only after
 * that target has been set by a draw or by fromDictionary.
 */
using System.Collections.Generic;

/// <summary>
/// The <c>GeneralUprisingRandomEvent</c> class reduces the army of a region not originally
/// belonging to the player's nation to one point of life.
/// </summary>
public class GeneralUprisingRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>Reference to the target region when the event has occurred.</summary>
	protected RegionId	pTargetRegion;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public GeneralUprisingRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		chanceOfOccuring = 1.0f;
		// Only the first of the four season flags is enabled; execute checks it before doing
		// anything.
		setSeasons(true, false, false, false);
		pTargetRegion = TallenorId.noID;
		type = FlashInfoType.GeneralUprising;
		title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_GeneralUprising_Title, null);
		background = type.ToString(); setDuration(4);
	}
	#endregion

	#region Events overriden methods
	/// @see TallenorFlashInfo::execute(ScenarioController)
	public override void execute(ScenarioController sController)
	{
		if (sController == null || sController.players == null || sController.players.current == null ||
			sController.regions == null)
			return;

		// The season check comes before base.execute, so outside the enabled season the base
		// behavior is skipped too.
		if (!hasSeason(sController.current.season))
			return ;

		base.execute (sController);

		Region r = pTargetRegion.toRegion();
		if (r == null)
			return ;
		UnitId uid = r.unitIdForType(UnitType.Army);
		if (uid == null || !uid.valid())
			return ;
		Unit u = uid.toUnit();
		if (u == null)
			return ;
		// The life points are set rather than reduced, so an army at 1 stays at 1 and one at 20
		// drops to 1.
		u.setLifePoints(1);
		RegionView[] views = sController.regions.viewForRegion(r);
		if (views != null)
			views[0].updateAnchorsView();
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_GeneralUprising_Description, null), r.name, 1);
	}
	#endregion

	#region Random event overridden Methods
	/// @see TallenorFlashInfo::randomDrawing(ScenarioController)
	public override bool randomDrawing(ScenarioController sController)
	{
		if (sController == null || sController.players == null || sController.regions == null)
			return (false);
		base.randomDrawing (sController);
		// This single roll gates the whole draw: a value under 1.0 out of 100 continues, anything
		// above returns false before any region is examined.
		float tmp = TallenorUnity.Global.Misc.SystemUtil.randomRange(0.0f, 100.0f);
		if (tmp > chanceOfOccuring)
			return (false);
		Player cp = sController.players.current;
		if (cp == null)
			return (false);
		Nation n = sController.players.current.nationId.toNation();
		if (n == null)
			return (false);
		RegionId[] rIds = sController.regions.regionsForNation(cp.nationId);
		if (rIds == null)
			return (false);
		List<RegionId> goodIds = new List<RegionId>();
		int i, iCount = rIds.Length;
		Region tmpR;
		for (i = 0; i < iCount; ++i)
		{
			tmpR = rIds[i].toRegion();
			// Regions whose origin is the player's own nation are skipped, so only regions that
			// originated with another nation are candidates.
			if (tmpR == null || tmpR.supplyCenter || tmpR.originNationId == n.id)
				continue;
			goodIds.Add(tmpR.id);
		}
		if (goodIds.Count == 0)
			return (false);
		pTargetRegion = goodIds[TallenorUnity.Global.Misc.SystemUtil.randomRange(0, goodIds.Count - 1)];
		return (true);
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
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_GeneralUprising_Description, null), (r == null) ? string.Empty : r.name, 1);
	}
	#endregion
}
