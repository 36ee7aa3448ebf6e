/*
 * Fortifies one of the player's regions for Preferences.fortifyAmount. A fortified region's army
 * fires fortifiedShotsMultiplier times on the round an attacking group arrives.
 */
public class FortifyOrder : Order
{
	public FortifyOrder(PlayerId playerId, RegionId regionId)
		: base(playerId, regionId, OrderType.Fortify)
	{
		result = new OrderResult(OrderType.Fortify, regionId);
	}

	public override void execute(PlayerId playerActiveId)
	{
		Region region = regionDestinationId == null ? null : regionDestinationId.toRegion();
		Nation nation = nationForPlayer(playerActiveId);
		if (region == null || nation == null || region.fortified || !sameId(region.nationId, nation.id))
			throw new UnvalidRegionException();

		pay(nation, Preferences.fortifyAmount);
		region.fortified = true;

		result.treasurySpent = Preferences.fortifyAmount;
		Debugger.Log("Fortified region " + region.name);
	}
}
