using System.Collections.Generic;

/// <summary>
/// The <c>EnthousiasmNavyRandomEvent</c> class adds some life points to a navy unit of the player's nation when triggered.
/// </summary>
public class EnthousiasmNavyRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>The number of life points to add to the navy when the event is trigerred.</summary>
	protected int		pNbFreeNavy;
	/// <summary>Reference to the target region when the event has occurred.</summary>
	protected RegionId	pTargetRegion;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public EnthousiasmNavyRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		chanceOfOccuring = 1.0f; pNbFreeNavy = 5;
		type = FlashInfoType.EnthousiasmNavy;
		title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EnthousiasmNavy_Title, null);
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

		RegionId[] supCents = sController.regions.regionsWithAnchorForNation(RegionAnchorType.SupplyCenter,
			sController.players.current.nationId, true);

		if (supCents == null)
			return ;

		int i, iCount = supCents.Length;
		List<RegionId> list = new List<RegionId>(supCents);
		Region tmpR = null;
		for (i = iCount - 1; i >= 0; --i)
		{
			tmpR = list[i].toRegion();
			if (tmpR == null)
				continue;
			if (!tmpR.port)
				list.RemoveAt(i);
		}
		if (list.Count == 0)
			return ;

		tmpR = list[TallenorUnity.Global.Misc.SystemUtil.randomRange(0, list.Count - 1)].toRegion();
		if (tmpR == null)
			return ;
		pTargetRegion = tmpR.id;

		UnitId uid = tmpR.unitIdForType(UnitType.Navy);
		if (uid == null || !uid.valid())
			return ;
		Unit u = uid.toUnit();
		if (u == null)
			return ;
		u.addLifePoints((uint)pNbFreeNavy);
		RegionView[] views = sController.regions.viewForRegion(tmpR);
		if (views != null)
			views[0].updateAnchorsView();
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EnthousiasmNavy_Description, null), tmpR.name, pNbFreeNavy);
	}
	#endregion

	#region Random event overridden Methods
	/// @see TallenorFlashInfo::randomDrawing(ScenarioController)
	public override bool randomDrawing(ScenarioController sController)
	{
		float tmp = TallenorUnity.Global.Misc.SystemUtil.randomRange(0.0f, 100.0f);
		return (tmp < chanceOfOccuring);
	}
	#endregion

	#region Parser methods
	/// @see AbstractParser::toDictionary()
	public override Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> p = base.toDictionary();
		p["nbFreeNavy"]			= pNbFreeNavy;
		p["targetRegion"]		= pTargetRegion;
		return p;
	}

	/// @see AbstractParser::fromDictionary(Dictionary<string,object>)
	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary (parser);
		pNbFreeNavy = ParserUtil.getInt32FromDict(parser, "nbFreeNavy", pNbFreeNavy);
		pTargetRegion = ParserUtil.getRegionIdFromDict(parser, "targetRegion", pTargetRegion);

		Region sc = pTargetRegion.toRegion();
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EnthousiasmNavy_Description, null), (sc == null) ? string.Empty : sc.name, pNbFreeNavy);
	}
	#endregion
}
