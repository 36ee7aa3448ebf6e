/*
 * Defines a four-turn flash info of the FalseReports type with a fixed English title.
 * randomDrawing picks a region of the current player's nation into pTargetRegion, and toDictionary
 * and fromDictionary save and restore it. execute runs only the base behavior and logs a warning
 * naming the type, and no description is built.
 */
using System.Collections.Generic;

/// <summary>
/// The <c>FalseReportsRandomEvent</c> class doesnt have any effects yet.
/// </summary>
public class FalseReportsRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>Reference to the target region when the event has occurred.</summary>
	protected RegionId		pTargetRegion;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public FalseReportsRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		chanceOfOccuring = 1.0f; pTargetRegion = TallenorId.noID;
		type = FlashInfoType.FalseReports;
		title = "False Reports";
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
		// The warning is logged after base.execute, so the base behavior of the event still runs.
		Debugger.LogWarning("Execution not defined for this event : " + type.ToString(), null);
	}
	#endregion

	#region Random event overridden Methods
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
		// Cleared before the loop so the return value reflects only this draw.
		pTargetRegion = TallenorId.noID;
		int i, iCount = rIds.Length;
		float tmp = 0.0f;
		// Each region gets its own roll against chanceOfOccuring, 1.0 out of 100; the first pass
		// sets the target and zeroing iCount stops the loop, so earlier regions in the array are
		// favoured.
		for (i = 0; i < iCount; ++i)
		{
			tmp = TallenorUnity.Global.Misc.SystemUtil.randomRange(0.0f, 100.0f);
			if (tmp > chanceOfOccuring)
				continue;
			pTargetRegion = rIds[i];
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
		p["targetRegion"]		= pTargetRegion;
		return p;
	}

	/// @see AbstractParser::fromDictionary(Dictionary<string,object>)
	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary (parser);
		pTargetRegion			= ParserUtil.getRegionIdFromDict(parser, "targetRegion", pTargetRegion);
	}
	#endregion
}
