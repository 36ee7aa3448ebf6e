/*
 * The computer player of a nation (set on a Computer player with Player.setIA when a new game is
 * launched, or when a saved game is read). Player.playIA hands it the scenario at the start of the
 * player's turn: it gives its orders through the same order classes and in the same way as the command
 * windows (GUIBuildForces, GUIFortify, GUISpy, GUIEconomicHelp, GUIMoveForces), so the same rules and
 * treasury checks apply, then stops working; the game scene then ends the player's turn.
 *
 * In Spring, once advanced commands are allowed, it shares the treasury it has at the start of its turn
 * between the kinds of order by the distribution keys (percents) of its AIProperties; a kind is left
 * out while the treasury is under that kind's threshold. It builds in its supply centers, fortifies its
 * threatened regions, spies on its neighbours and helps the minor nations that stand next to its enemies.
 * Every season it then attacks the neighbouring regions it is strong enough to take and moves its spare
 * armies towards its frontiers, while the moves left allow it.
 *
 * A region keeps a garrison of garrisonLPPerRegions army life points (times
 * aiProvisionCenterGarrisonMultiplier in a supply center), or protectionCoeff times the strongest army
 * of another major nation next to it when that is more. A foreign army is known through spying only:
 * a region never spied is taken to hold aiGarrisonSpyThreshold garrisons. An attack needs
 * aiDefBasedAttackMultiplier (aiFortifiedDefBasedAttackMultiplier when fortified) times that army, plus
 * aiWarDeclarationPenalty percent when it declares a war, which it does not do before
 * aiStandardPeaceTurnDuration turns of peace with that nation. The armies and navies it may build in
 * one turn are armyMaxGenerated and navyMaxGenerated units times the nation's aiUnitFactor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TallenorIA
{
	#region Fields
	protected bool pWorking;
	protected AIProperties pProperties;
	protected ScenarioController pScenario;
	protected Player pPlayer;
	protected Nation pNation;
	protected ulong pStartTreasury;
	#endregion

	#region Constructors
	public TallenorIA()
	{
		pWorking = false;
		//  Shares of the treasury in percent (army, navy, fortification, eco help, spy, subversion: no
		//  subversion order yet), treasury thresholds, garrison per region, protection coefficient
		pProperties = new AIProperties(new AIDistKeyPercentProperties(50f, 10f, 15f, 10f, 10f, 0f),
		                               new AIThresholdProperties(0, 2000000, 3000000, 4000000, 2000000, 0),
		                               2, 0.75f);
	}
	#endregion

	#region Public properties
	public bool working
	{
		get { return pWorking; }
	}
	#endregion

	#region Public methods
	/// <summary>
	/// Plays the player's turn: gives every order at once, so working is false again on return.
	/// </summary>
	public void play(ScenarioController scenario, Player player)
	{
		pWorking = true;
		try
		{
			pScenario = scenario;
			pPlayer = player;
			pNation = (player == null || !player.nationId.valid()) ? null : player.nationId.toNation();
			if (!Preferences.enableAI || scenario == null || scenario.current == null || pNation == null || player.eliminated)
			{
				Debugger.Log("[TallenorIA - play] " + (player == null ? string.Empty : player.name) + " gives no order this turn");
				return;
			}

			pStartTreasury = pNation.treasury;
			Debugger.Log("[TallenorIA - play] " + player.name + " plays with a treasury of " + pStartTreasury);
			if (scenario.current.season == SeasonType.Spring && scenario.current.allowAdvCommand)
			{
				playBuild();
				playFortify();
				playSpy();
				playEconomicHelp();
			}
			playMoves();
		}
		finally
		{
			pWorking = false;
		}
	}
	#endregion

	#region Orders
	//  Armies in the supply center that lacks most, navies in the port supply center that has the fewest
	protected void playBuild()
	{
		uint factor = Math.Max(1u, pNation.aiUnitFactor);
		Region armyRegion = null;
		Region navyRegion = null;
		foreach (Region region in ownRegions())
		{
			if (!region.supplyCenter)
			{
				continue;
			}
			if (armyRegion == null || deficit(region) > deficit(armyRegion))
			{
				armyRegion = region;
			}
			if (region.port && (navyRegion == null || Order.lifePointsInRegion(region, UnitType.Navy) < Order.lifePointsInRegion(navyRegion, UnitType.Navy)))
			{
				navyRegion = region;
			}
		}
		build(armyRegion, UnitType.Army, budget(pProperties.distKeyPercentProp.army, pProperties.thresholdProp.army),
		      (uint)Math.Max(0, Preferences.armyMaxGenerated) * factor / Math.Max(1u, Preferences.armyUnitPerLifePoints));
		build(navyRegion, UnitType.Navy, budget(pProperties.distKeyPercentProp.navy, pProperties.thresholdProp.navy),
		      (uint)Math.Max(0, Preferences.navyMaxGenerated) * factor / Math.Max(1u, Preferences.navyUnitPerLifePoints));
	}

	protected void build(Region region, UnitType unitType, ulong money, uint maxLifePoints)
	{
		ulong unitCost = pNation.costForUnitType(unitType, 1);
		if (region == null || unitCost == 0)
		{
			return;
		}
		uint lifePoints = (uint)Math.Min(money / unitCost, (ulong)maxLifePoints);
		if (lifePoints > 0)
		{
			execute(new BuildOrder(pPlayer.id, region.id, unitType, lifePoints), region);
		}
	}

	//  Supply centers first, then the regions facing the strongest armies
	protected void playFortify()
	{
		ulong money = budget(pProperties.distKeyPercentProp.fortification, pProperties.thresholdProp.fortification);
		List<Region> regions = new List<Region>();
		foreach (Region region in ownRegions())
		{
			if (!region.fortified && threat(region) > 0)
			{
				regions.Add(region);
			}
		}
		regions.Sort((a, b) => a.supplyCenter != b.supplyCenter ? (a.supplyCenter ? -1 : 1) : threat(b).CompareTo(threat(a)));

		foreach (Region region in regions)
		{
			if (money < Preferences.fortifyAmount || pNation.treasury <= Preferences.fortifyAmount)
			{
				return;
			}
			if (execute(new FortifyOrder(pPlayer.id, region.id), region))
			{
				money -= Preferences.fortifyAmount;
			}
		}
	}

	//  Neighbours not spied this year, enemies first, then by victory points
	protected void playSpy()
	{
		ulong money = budget(pProperties.distKeyPercentProp.spy, pProperties.thresholdProp.spy);
		List<Region> regions = new List<Region>();
		foreach (Region region in foreignNeighbours())
		{
			if (!pPlayer.spiedOnYear(region.id, pScenario.year))
			{
				regions.Add(region);
			}
		}
		regions.Sort((a, b) => atWarWith(a.nationId) != atWarWith(b.nationId) ? (atWarWith(a.nationId) ? -1 : 1) : b.pvValue.CompareTo(a.pvValue));

		foreach (Region region in regions)
		{
			ulong cost = region.fortified ? Preferences.spyFortifiedRegionCost : Preferences.spyUnfortifiedRegionCost;
			if (cost <= money && execute(new SpyOrder(pPlayer.id, region.id, pScenario.year), region))
			{
				money -= cost;
			}
		}
	}

	//  The weakest minor region next to both this nation and one of its enemies gets the whole share
	protected void playEconomicHelp()
	{
		ulong step = Preferences.economicHelpLoanStep;
		ulong amount = step == 0 ? 0 : budget(pProperties.distKeyPercentProp.ecoHelp, pProperties.thresholdProp.ecoHelp) / step * step;
		if (amount == 0)
		{
			return;
		}

		Region helped = null;
		foreach (Region region in foreignNeighbours())
		{
			Nation nation = region.nationId.toNation();
			if (nation == null || !nation.isMinor || !nextToEnemy(region))
			{
				continue;
			}
			if (helped == null || Order.lifePointsInRegion(region, UnitType.Army) < Order.lifePointsInRegion(helped, UnitType.Army))
			{
				helped = region;
			}
		}
		if (helped != null)
		{
			execute(new EconomicHelpOrder(pPlayer.id, helped.id, amount), helped);
		}
	}

	//  Attacks from the regions with the most spare armies first, then reinforcements towards the frontiers
	protected void playMoves()
	{
		List<Region> regions = new List<Region>(ownRegions());
		string predilection = predilectionTheater(regions);
		regions.Sort((a, b) => spareArmy(b).CompareTo(spareArmy(a)));
		foreach (Region region in regions)
		{
			if (pPlayer.orderCountLeft(UnitType.Army) == 0)
			{
				return;
			}
			attackFrom(region, predilection);
		}

		Dictionary<Region, int> distances = frontierDistances(regions);
		foreach (Region region in regions)
		{
			if (pPlayer.orderCountLeft(UnitType.Army) == 0)
			{
				return;
			}
			reinforceFrom(region, distances);
		}
	}

	//  The best target the spare army can take, by land or else carried by the fleet to another continent
	protected void attackFrom(Region origin, string predilection)
	{
		uint army = spareArmy(origin);
		if (army == 0)
		{
			return;
		}

		Region target = bestTarget(origin, neighbours(origin, RegionConnectionType.AdjacentGround), army, predilection, false);
		if (target != null)
		{
			move(origin, target, army, 0);
			return;
		}

		uint navyLifePoints = Order.lifePointsInRegion(origin, UnitType.Navy);
		uint fleet = navyLifePoints > minAllowed(origin, UnitType.Navy) ? navyLifePoints - minAllowed(origin, UnitType.Navy) : 0;
		if (!origin.port || fleet == 0)
		{
			return;
		}
		army = Math.Min(army, fleet);
		target = bestTarget(origin, neighbours(origin, RegionConnectionType.UnadjacentGroundOtherContinent), army, predilection, true);
		if (target != null)
		{
			move(origin, target, army, fleet);
		}
	}

	protected Region bestTarget(Region origin, List<Region> targets, uint army, string predilection, bool portOnly)
	{
		Region best = null;
		int bestScore = int.MinValue;
		foreach (Region target in targets)
		{
			if ((portOnly && !target.port) || !canAttack(target) || army < attackNeeds(target))
			{
				continue;
			}
			int score = target.pvValue;
			if (target.theater == origin.theater)
			{
				score += Preferences.aiPresenceCountSameTheater;
			}
			if (target.theater == predilection)
			{
				score += atWarWith(target.nationId) ? Preferences.aiPresenceCountPredilectionTheaterWar : Preferences.aiPresenceCountPredilectionTheaterPeace;
			}
			if (score > bestScore)
			{
				best = target;
				bestScore = score;
			}
		}
		return best;
	}

	//  Interior regions send their spare armies one step closer to the frontier, frontier regions help
	//  a neighbouring frontier region that lacks armies
	protected void reinforceFrom(Region origin, Dictionary<Region, int> distances)
	{
		uint army = spareArmy(origin);
		if (army == 0 || !distances.ContainsKey(origin))
		{
			return;
		}

		Region best = null;
		foreach (Region region in neighbours(origin, RegionConnectionType.AdjacentGround))
		{
			if (!isOwn(region) || !distances.ContainsKey(region))
			{
				continue;
			}
			bool closer = distances[region] < distances[origin];
			bool lacking = distances[origin] == 0 && distances[region] == 0 && deficit(region) > 0;
			if ((closer || lacking) && (best == null || deficit(region) > deficit(best)))
			{
				best = region;
			}
		}
		if (best != null)
		{
			move(origin, best, distances[origin] == 0 ? (uint)Math.Min((long)army, deficit(best)) : army, 0);
		}
	}
	#endregion

	#region Order execution
	//  As the command windows do: execute at once, keep the result, update the region's anchors
	protected bool execute(Order order, Region region)
	{
		try
		{
			order.execute(pPlayer.id);
		}
		catch (UnvalidRegionException)
		{
			Debugger.Log("[TallenorIA - execute] " + order.type + " refused in region " + region.name);
			return false;
		}
		catch (NotEnoughTreasuryException)
		{
			Debugger.Log("[TallenorIA - execute] not enough treasury for " + order.type + " in region " + region.name);
			return false;
		}
		MonoSingleton<StatisticsManager>.Instance.addOrderResult(pScenario.turnCount, pPlayer.id, order.result);
		updateView(region);
		Debugger.Log("[TallenorIA - execute] " + pPlayer.name + " " + order.log());
		return true;
	}

	//  As GUIMoveForces.executeMoveOrder does: the order waits in the order list with its move connection
	protected void move(Region origin, Region destination, uint armyLifePoints, uint navyLifePoints)
	{
		if (armyLifePoints == 0 && navyLifePoints == 0)
		{
			return;
		}
		RegionConnection connection = new RegionConnection(origin.nextFreeConnectionId(), destination.id, RegionConnectionType.MoveConnection, 1);
		MoveOrder order = null;
		try
		{
			order = new MoveOrder(pPlayer.id, origin.id, destination.id, armyLifePoints, navyLifePoints);
		}
		catch (UnvalidRegionException)
		{
			Debugger.Log("[TallenorIA - move] move refused from " + origin.name + " to " + destination.name);
			return;
		}
		connection.properties.orderId = order.id;
		order.round = pScenario.orders.orderCountForPlayer(pPlayer.id);
		pScenario.orders.addOrderForPlayer(order, pPlayer.id);
		pScenario.regions.addConnectionUnidirectional(origin.id, connection, true);
		updateView(origin);
		Debugger.Log("[TallenorIA - move] " + pPlayer.name + " " + order.log());
	}

	protected void updateView(Region region)
	{
		RegionView[] views = pScenario.regions.viewForRegion(region);
		if (views != null && views.Length > 0)
		{
			views[0].updateAnchorsView();
		}
	}
	#endregion

	#region Evaluation
	//  Share of the treasury held at the start of the turn, none while the treasury is under the threshold
	protected ulong budget(float percent, uint threshold)
	{
		if (pStartTreasury < threshold)
		{
			return 0;
		}
		return (ulong)(pStartTreasury * (double)percent / 100.0);
	}

	protected uint garrison(Region region)
	{
		uint lifePoints = pProperties.garrisonLPPerRegions * (region.supplyCenter ? Preferences.aiProvisionCenterGarrisonMultiplier : 1u);
		return Math.Max(lifePoints, minAllowed(region, UnitType.Army));
	}

	//  Strongest army of another major nation next to the region
	protected uint threat(Region region)
	{
		uint lifePoints = 0;
		foreach (Region other in neighbours(region, RegionConnectionType.AdjacentGround))
		{
			Nation nation = isForeign(other) ? other.nationId.toNation() : null;
			if (nation != null && !nation.isMinor)
			{
				lifePoints = Math.Max(lifePoints, estimatedArmy(other));
			}
		}
		return lifePoints;
	}

	protected uint needed(Region region)
	{
		return Math.Max(garrison(region), (uint)Mathf.CeilToInt(threat(region) * pProperties.protectionCoeff));
	}

	protected uint spareArmy(Region region)
	{
		uint army = Order.lifePointsInRegion(region, UnitType.Army);
		uint need = needed(region);
		return army > need ? army - need : 0;
	}

	protected long deficit(Region region)
	{
		return (long)needed(region) - Order.lifePointsInRegion(region, UnitType.Army);
	}

	//  What this player knows of a foreign army: its spy data, or aiGarrisonSpyThreshold garrisons
	protected uint estimatedArmy(Region region)
	{
		SpyData data = pPlayer.spyDataForRegionId(region.id);
		return data != null ? data.armyCount : pProperties.garrisonLPPerRegions * Preferences.aiGarrisonSpyThreshold;
	}

	protected ulong attackNeeds(Region target)
	{
		ulong multiplier = target.fortified ? Preferences.aiFortifiedDefBasedAttackMultiplier : Preferences.aiDefBasedAttackMultiplier;
		ulong lifePoints = Math.Max(1ul, estimatedArmy(target) * multiplier);
		if (!atWarWith(target.nationId))
		{
			lifePoints += lifePoints * (ulong)Math.Max(0, Preferences.aiWarDeclarationPenalty) / 100;
		}
		return lifePoints;
	}

	//  At war already, or at peace for long enough to declare a war
	protected bool canAttack(Region target)
	{
		if (!isForeign(target))
		{
			return false;
		}
		NationRelation relation = pScenario.nations.nationRelation(pNation.id, target.nationId);
		return relation.type == NationRelationType.Enemy || pScenario.turnCount - relation.turn >= Preferences.aiStandardPeaceTurnDuration;
	}

	protected bool atWarWith(NationId nationId)
	{
		return pScenario.nations.nationRelation(pNation.id, nationId).type == NationRelationType.Enemy;
	}

	protected bool nextToEnemy(Region region)
	{
		foreach (Region other in neighbours(region, RegionConnectionType.AdjacentGround))
		{
			if (other.nationId.valid() && !isOwn(other) && atWarWith(other.nationId))
			{
				return true;
			}
		}
		return false;
	}

	//  The theater where the nation holds the most regions
	protected string predilectionTheater(List<Region> regions)
	{
		Dictionary<string, int> counts = new Dictionary<string, int>();
		string best = null;
		foreach (Region region in regions)
		{
			string theater = region.theater ?? string.Empty;
			counts[theater] = counts.ContainsKey(theater) ? counts[theater] + 1 : 1;
			if (best == null || counts[theater] > counts[best])
			{
				best = theater;
			}
		}
		return best;
	}

	//  Steps from each own region to the nearest one with a foreign neighbour (0 on the frontier)
	protected Dictionary<Region, int> frontierDistances(List<Region> regions)
	{
		Dictionary<Region, int> distances = new Dictionary<Region, int>();
		Queue<Region> queue = new Queue<Region>();
		foreach (Region region in regions)
		{
			if (neighbours(region, RegionConnectionType.AdjacentGround).Exists(isForeign))
			{
				distances[region] = 0;
				queue.Enqueue(region);
			}
		}
		while (queue.Count > 0)
		{
			Region region = queue.Dequeue();
			foreach (Region other in neighbours(region, RegionConnectionType.AdjacentGround))
			{
				if (isOwn(other) && other.playable && !distances.ContainsKey(other))
				{
					distances[other] = distances[region] + 1;
					queue.Enqueue(other);
				}
			}
		}
		return distances;
	}
	#endregion

	#region Regions
	protected bool isOwn(Region region)
	{
		return Order.sameId(region.nationId, pNation.id);
	}

	//  A playable ground region of another nation
	protected bool isForeign(Region region)
	{
		return region is GroundRegion && region.playable && region.nationId.valid() && !isOwn(region);
	}

	protected uint minAllowed(Region region, UnitType unitType)
	{
		uint lifePoints;
		return (region.minUnitAllowed != null && region.minUnitAllowed.TryGetValue(unitType, out lifePoints)) ? lifePoints : 0u;
	}

	//  The nation's playable ground regions
	protected List<Region> ownRegions()
	{
		List<Region> regions = new List<Region>();
		RegionId[] ids = pScenario.regions.regionsForNation(pNation.id);
		if (ids == null)
		{
			return regions;
		}
		foreach (RegionId id in ids)
		{
			Region region = id.toRegion();
			if (region is GroundRegion && region.playable)
			{
				regions.Add(region);
			}
		}
		return regions;
	}

	protected List<Region> neighbours(Region region, RegionConnectionType connectionType)
	{
		List<Region> regions = new List<Region>();
		RegionConnection[] connections = region.connectionsForType(connectionType);
		if (connections == null)
		{
			return regions;
		}
		foreach (RegionConnection connection in connections)
		{
			Region other = connection.idRegion == null ? null : connection.idRegion.toRegion();
			if (other != null && !regions.Contains(other))
			{
				regions.Add(other);
			}
		}
		return regions;
	}

	//  Foreign regions next to the nation's regions, by land or across the sea, each once
	protected List<Region> foreignNeighbours()
	{
		List<Region> regions = new List<Region>();
		foreach (Region region in ownRegions())
		{
			List<Region> others = neighbours(region, RegionConnectionType.AdjacentGround);
			others.AddRange(neighbours(region, RegionConnectionType.UnadjacentGroundOtherContinent));
			foreach (Region other in others)
			{
				if (isForeign(other) && !regions.Contains(other))
				{
					regions.Add(other);
				}
			}
		}
		return regions;
	}
	#endregion
}
