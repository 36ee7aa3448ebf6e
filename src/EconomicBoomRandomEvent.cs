using System.Collections.Generic;

/// <summary>
/// The <c>EconomicBoomRandomEvent</c> class give a bonus income in
/// a region of the player's nation (for only one turn).
/// </summary>
public class EconomicBoomRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>Reference to the target region when the event has occurred.</summary>
	protected RegionId	pTargetRegion;
	/// <summary>Percentages of the bonus income to give.</summary>
	protected float		pBonusIncomePercent;
	/// <summary>Minimum bonus income given if the percentage give a lower income.</summary>
	protected int		pRoundIncome;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public EconomicBoomRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		chanceOfOccuring = 1.0f; pBonusIncomePercent = 0.1f; pRoundIncome = 500;
		setSeasons(true, false, false, false);
		type = FlashInfoType.EconomicBoom;
		title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EconomicBoom_Title, null);
		background = type.ToString(); setDuration(4);
	}
	#endregion

	#region Events overriden methods
	/// @see TallenorFlashInfo::execute(ScenarioController)
	public override void execute(ScenarioController sController)
	{
		// Avoid null bonus income if no target region is selected.
		if (pTargetRegion == TallenorId.noID)
			return;
		if (!hasSeason(sController.current.season))
			return;
		base.execute (sController);

		Region r = pTargetRegion.toRegion();
		uint income = (uint)((float)r.baseIncome * pBonusIncomePercent);
		if (income < pRoundIncome)
			income = (uint)pRoundIncome;
		Bonus b = new Bonus(BonusType.Income, income, false, type.ToString());
		r.addBonus(b);

		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EconomicBoom_Description, null),
			pBonusIncomePercent * 100.0f, r.name);
	}

	/// @see TallenorFlashInfo::endExecute(ScenarioController)
	public override void endExecute(ScenarioController sController)
	{
		// Avoid bug trying to values on uninitialized targetRegion.
		if (pTargetRegion == TallenorId.noID)
			return;
		base.endExecute (sController);

		Region r = pTargetRegion.toRegion();
		uint income = (uint)((float)r.baseIncome * pBonusIncomePercent);
		if (income < pRoundIncome)
			income = (uint)pRoundIncome;
		Bonus b = new Bonus(BonusType.Income, income, false, type.ToString());
		r.removeBonus(b);
	}
	#endregion

	#region Random event overridden Methods
	/// @see TallenorFlashInfo::randomDrawing(ScenarioController)
	public override bool randomDrawing(ScenarioController sController)
	{
		if (sController == null || sController.players == null || sController.regions == null)
			return (false);
		base.randomDrawing (sController);
		float tmp = TallenorUnity.Global.Misc.SystemUtil.randomRange(0.0f, 100.0f);
		if (tmp > chanceOfOccuring)
			return (false);
		Player cp = sController.players.current;
		if (cp == null)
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
			if (tmpR == null || tmpR.supplyCenter)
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
		p["targetRegion"]		= pTargetRegion;
		p["bonusIncomePercent"]	= pBonusIncomePercent;
		p["roundIncome"]		= pRoundIncome;
		return (p);
	}

	/// @see AbstractParser::fromDictionary(Dictionary<string,object>)
	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary (parser);
		pTargetRegion			= ParserUtil.getRegionIdFromDict(parser, "targetRegion", pTargetRegion);
		pBonusIncomePercent		= ParserUtil.getFloatFromDict(parser, "bonusIncomePercent", pBonusIncomePercent);
		pRoundIncome			= ParserUtil.getInt32FromDict(parser, "roundIncome", pRoundIncome);

		Region r = pTargetRegion.toRegion();
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EconomicBoom_Description, null),
			pBonusIncomePercent * 100.0f, r == null ? string.Empty : r.name);
	}
	#endregion
}
