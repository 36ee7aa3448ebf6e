/*
 * Spies a region of another nation, once per region and year, for spyFortifiedRegionCost or
 * spyUnfortifiedRegionCost. The player receives the region's income and army/navy life points,
 * each off by a random share drawn within the spyApproxPercent* limits.
 */
public class SpyOrder : Order
{
	public SpyOrder(PlayerId playerId, RegionId regionId, int year)
		: base(playerId, regionId, OrderType.Spy)
	{
		this.year = year;
		result = new OrderResult(OrderType.Spy, regionId);
	}

	public int year { get; protected set; }

	public override void execute(PlayerId playerActiveId)
	{
		Region region = regionDestinationId == null ? null : regionDestinationId.toRegion();
		Player player = playerActiveId == null ? null : playerActiveId.toPlayer();
		Nation nation = nationForPlayer(playerActiveId);
		if (region == null || player == null || nation == null || !region.nationId.valid() ||
		    sameId(region.nationId, nation.id) || player.spiedOnYear(region.id, year))
		{
			throw new UnvalidRegionException();
		}

		ulong cost = region.fortified ? Preferences.spyFortifiedRegionCost : Preferences.spyUnfortifiedRegionCost;
		pay(nation, cost);

		float incomeApprox = approxCoef(Preferences.spyApproxPercentIncomeValueMin, Preferences.spyApproxPercentIncomeValueMax);
		float armyApprox = approxCoef(Preferences.spyApproxPercentArmyCountMin, Preferences.spyApproxPercentArmyCountMax);
		float navyApprox = approxCoef(Preferences.spyApproxPercentNavyCountMin, Preferences.spyApproxPercentNavyCountMax);

		SpyData data = new SpyData(approximate(region.income, incomeApprox),
		                           approximate(lifePointsInRegion(region, UnitType.Army), armyApprox),
		                           approximate(lifePointsInRegion(region, UnitType.Navy), navyApprox),
		                           incomeApprox, armyApprox, navyApprox, year);
		player.addSpyDatas(region.id, data);
		region.spied = true;

		result.treasurySpent = cost;
		Debugger.Log(string.Format("Spied region {0}: income {1} army {2} navy {3}", region.name, data.economicValue, data.armyCount, data.navyCount));
	}

	//  A share between the two percentages, e.g. 10 and 20 give 0.10 .. 0.20
	protected static float approxCoef(int percentMin, int percentMax)
	{
		int low = percentMin < percentMax ? percentMin : percentMax;
		int high = percentMin < percentMax ? percentMax : percentMin;
		return SystemUtil.randomRange(low, high) / 100f;
	}

	//  The value moved up or down by the share
	protected static uint approximate(uint value, float coef)
	{
		float delta = value * coef;
		float approx = SystemUtil.randomRange(0, 1) == 0 ? value - delta : value + delta;
		return approx <= 0f ? 0u : (uint)System.Math.Round(approx);
	}
}
