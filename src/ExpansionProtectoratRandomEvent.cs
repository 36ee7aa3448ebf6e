/*
 * Defines a random event that hands one minor-nation region bordering the current player's nation
 * over to that nation. randomDrawing gives each adjacent minor region its own roll and stores the
 * first that passes in pTargetRegion. execute then changes that region's nationality for the
 * current year and refreshes its view, so randomDrawing, or fromDictionary on load, has to set the
 * target before execute does anything. The saved target also lets fromDictionary rebuild the
 * description.
 */
using System.Collections.Generic;

/// <summary>
/// The <c>ExpansionProtectoratRandomEvent</c> class changes the nationality of a minor nation neighbour to the player nation's nationality.
/// </summary>
public class ExpansionProtectoratRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>Reference to the target region when the event has occurred.</summary>
	protected RegionId		pTargetRegion;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public ExpansionProtectoratRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		// At 0.1 against a draw between 0 and 100, each adjacent region passes roughly one time in
		// a thousand.
		chanceOfOccuring = 0.1f; pTargetRegion = TallenorId.noID; type = FlashInfoType.ExpansionProtectorat;
		title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_ExpansionProtectorat_Title, null);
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

		base.execute (sController);

		// Without a valid target from a draw or a load, execute stops after the base call and
		// changes nothing.
		if (!pTargetRegion.valid())
			return;
		Region minNat = pTargetRegion.toRegion();
		minNat.changeNationality(sController.players.current.nationId, sController.year);
		RegionView[] views = sController.regions.viewForRegion(minNat);
		if (views != null) {
			views[0].updateView();
			views[0].updateAnchorsView();
			views[0].updateConnectionsView();
		}

		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_ExpansionProtectorat_Description, null), pTargetRegion.toRegion().name);
	}
	#endregion

	#region Random event Override methods
	/// @see TallenorFlashInfo::randomDrawing(ScenarioController)
	public override bool randomDrawing(ScenarioController sController)
	{
		if (sController == null || sController.players == null || sController.regions == null)
			return (false);
		base.randomDrawing (sController);
		Player cp = sController.players.current;
		if (cp == null)
			return (false);
		RegionId[] rIds = sController.regions.adjacentMinorRegionForNation(cp.nationId);
		if (rIds == null)
			return (false);
		// Reset first so a failed draw returns false instead of reusing a target from an earlier
		// draw.
		pTargetRegion = TallenorId.noID;
		int i, iCount = rIds.Length;
		float tmp = 0.0f;
		for (i = 0; i < iCount; ++i)
		{
			tmp = TallenorUnity.Global.Misc.SystemUtil.randomRange(0.0f, 100.0f);
			if (tmp > chanceOfOccuring)
				continue;
			pTargetRegion = rIds[i];
			// Setting iCount to 0 ends the loop, so the first region in array order whose roll
			// passes wins; with regions A, B and C where only B and C pass, B is chosen.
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
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_ExpansionProtectorat_Description, null), r == null ? string.Empty : r.name);
	}
	#endregion
}
