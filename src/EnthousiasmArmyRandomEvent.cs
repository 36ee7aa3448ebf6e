using System.Collections.Generic;

/// <summary>
/// The <c>EnthousiasmArmyRandomEvent</c> class adds some life points to an army of the player's nation when triggered.
/// </summary>
public class EnthousiasmArmyRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>The number of life points to add to the army when the event is trigerred.</summary>
	protected int pNbFreeArmy;
	/// <summary>Reference to the target region when the event has occurred.</summary>
	protected RegionId pTargetRegion;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public EnthousiasmArmyRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		chanceOfOccuring = 1.0f; pNbFreeArmy = 15;
		type = FlashInfoType.EnthousiasmArmy;
		title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EnthousiasmArmy_Title, null);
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
			return;
		Region sc = supCents[TallenorUnity.Global.Misc.SystemUtil.randomRange(0, supCents.Length - 1)].toRegion();
		if (sc == null)
			return;
		pTargetRegion = sc.id;

		UnitId uid = sc.unitIdForType(UnitType.Army);
		if (uid == null || !uid.valid())
			return;
		Unit u = uid.toUnit();
		if (u == null)
			return;
		u.addLifePoints((uint)pNbFreeArmy);
		RegionView[] views = sController.regions.viewForRegion(sc);
		if (views != null)
			views[0].updateAnchorsView();
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EnthousiasmArmy_Description, null), sc.name, pNbFreeArmy);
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
		p["targetRegion"]	= pTargetRegion;
		p["nbFreeArmy"]		= pNbFreeArmy;
		return p;
	}

	/// @see AbstractParser::fromDictionary(Dictionary<string,object>)
	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary (parser);
		pNbFreeArmy = ParserUtil.getInt32FromDict(parser, "nbFreeArmy", pNbFreeArmy);
		pTargetRegion = ParserUtil.getRegionIdFromDict(parser, "targetRegion", pTargetRegion);

		Region sc = pTargetRegion.toRegion();
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EnthousiasmArmy_Description, null), (sc == null) ? string.Empty : sc.name, pNbFreeArmy);
	}
	#endregion
}
