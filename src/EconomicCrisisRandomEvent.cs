using System.Collections.Generic;

/// <summary>
/// The <c>EconomicCrisisRandomEvent</c> class removes income from a region (for only one turn)
/// when triggered by a random event.
/// </summary>
public class EconomicCrisisRandomEvent : TallenorFlashInfo
{
	#region Attributes
	/// <summary>Reference to the target region when the event has occurred. Remove income from it.</summary>
	protected RegionId	pTargetRegion;
	/// <summary>Percentage of the income to remove.</summary>
	protected float		pBonusIncomePercent;
	/// <summary>Minimum of income to remove if percentage gives a lower value.</summary>
	protected int		pRoundIncome;
	#endregion

	#region Init methods
	/// Initialize this instance with its turn begin value.
	/// <param name="turnBegin">The turn number at which the event occurs.</param>
	public EconomicCrisisRandomEvent(int turnBegin = 0)
		: base(turnBegin)
	{
		chanceOfOccuring = 1.0f; pBonusIncomePercent = 0.1f; pRoundIncome = 500;
		type = FlashInfoType.EconomicCrisis;
		title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EconomicCrisis_Title, null);
		background = type.ToString(); setDuration(4);
	}
	#endregion

	#region Events overidden methods
	/// @see TallenorFlashInfo::execute(ScenarioController)
	public override void execute(ScenarioController sController)
	{
		// Avoid null bonus income if no target region is selected.
		if (pTargetRegion == TallenorId.noID)
			return;
		base.execute (sController);
		Region r = pTargetRegion.toRegion();
		uint income = (uint)((float)r.baseIncome * pBonusIncomePercent);
		if (income < pRoundIncome)
			income = (uint)pRoundIncome;
		Bonus b = new Bonus(BonusType.Income, income, true, type.ToString());
		r.addBonus(b);
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EconomicCrisis_Description, null),
			pBonusIncomePercent * 100.0f, r.name);
	}

	/// @see TallenorFlashInfo::endExecute(ScenarioController)
	public override void endExecute(ScenarioController sController)
	{
		// Avoid null bonus income if no target region is selected.
		if (pTargetRegion == TallenorId.noID)
			return;
		base.endExecute (sController);
		Region r = pTargetRegion.toRegion();
		uint income = (uint)((float)r.baseIncome * pBonusIncomePercent);
		if (income < pRoundIncome)
			income = (uint)pRoundIncome;
		Bonus b = new Bonus(BonusType.Income, income, true, type.ToString());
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
		Player cp = sController.players.current;
		if (cp == null)
			return (false);
		RegionId[] rIds = sController.regions.regionsForNation(cp.nationId);
		if (rIds == null)
			return (false);
		pTargetRegion = TallenorId.noID;
		int i, iCount = rIds.Length;
		float tmp = 0.0f;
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
		description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_EconomicCrisis_Description, null),
			pBonusIncomePercent * 100.0f, r == null ? string.Empty : r.name);
	}
	#endregion
}
