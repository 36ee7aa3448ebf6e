/*
 * Pays agents to weaken the army of a minor nation's region: each try costs subversionAmountStep
 * and takes subversionArmyLifePointsRemovedPerStep life points from the region's army. The
 * subversion succeeds when it took life points (the region had an army to weaken); the region is
 * then marked subverted for the season. The tries are paid either way.
 */
public class SubversionOrder : Order
{
	public SubversionOrder(PlayerId playerId, RegionId regionId, uint tries)
		: base(playerId, regionId, OrderType.Subversion)
	{
		this.tries = tries;
		result = new SubversionOrderResult();
		result.destinationRegion = regionId;
	}

	public uint tries { get; protected set; }

	public override void execute(PlayerId playerActiveId)
	{
		Region region = regionDestinationId == null ? null : regionDestinationId.toRegion();
		Nation nation = nationForPlayer(playerActiveId);
		Nation subverted = region == null || !region.nationId.valid() ? null : region.nationId.toNation();
		if (nation == null || subverted == null || !subverted.isMinor || tries == 0)
			throw new UnvalidRegionException();

		ulong cost = (ulong)tries * Preferences.subversionAmountStep;
		pay(nation, cost);
		result.treasurySpent = cost;

		uint removed = removeLifePointsFromRegion(region, UnitType.Army, tries * Preferences.subversionArmyLifePointsRemovedPerStep);
		bool succeed = removed > 0;
		((SubversionOrderResult)result).succeed = succeed;
		if (succeed)
			region.subverted = true;
		Debugger.Log(string.Format("Subversion of {0} ({1} tries): {2} army LP removed", region.name, tries, removed));
	}
}
