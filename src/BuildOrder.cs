/*
 * Builds army or navy life points in one of the player's regions, paid at once from the nation's
 * treasury at the nation's unit cost. A navy needs a port.
 */
public class BuildOrder : Order
{
	public BuildOrder(PlayerId playerId, RegionId regionId, UnitType unitType, uint lifePointsToBuild)
		: base(playerId, regionId, OrderType.Build)
	{
		this.unitType = unitType;
		this.lifePointsToBuild = lifePointsToBuild;
		result = new OrderResult(OrderType.Build, regionId);
	}

	public UnitType unitType { get; protected set; }
	public uint lifePointsToBuild { get; protected set; }

	public override void execute(PlayerId playerActiveId)
	{
		Region region = regionDestinationId == null ? null : regionDestinationId.toRegion();
		Nation nation = nationForPlayer(playerActiveId);
		if (region == null || nation == null || !sameId(region.nationId, nation.id) ||
		    (unitType != UnitType.Army && unitType != UnitType.Navy) ||
		    (unitType == UnitType.Navy && !region.port))
		{
			throw new UnvalidRegionException();
		}

		ulong cost = nation.costForUnitType(unitType, lifePointsToBuild);
		pay(nation, cost);
		addLifePointsToRegion(region, unitType, lifePointsToBuild);

		result.treasurySpent = cost;
		result.unitLifePoints = lifePointsToBuild;
		Debugger.Log(string.Format("Build {0} {1} LP in {2} for {3}", lifePointsToBuild, unitType, region.name, cost));
	}
}
