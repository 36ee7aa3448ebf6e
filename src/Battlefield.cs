using System.Collections.Generic;
using UnityEngine;

/*
 * The battle for one region during the end-of-season rounds. Each attack order that reaches the
 * region brings one unit offense group of its player; after each round the ScenarioController asks
 * the battlefield to fight that player's groups against the units of the region's nation.
 *
 * A round: fleets fight first when both sides have one; an army carried by a fleet (invasion) lands
 * only once the defending fleet is gone. Then the armies ashore fight. Every life point fires one
 * shot with the combat dice (Preferences.diceTypeForCombat); a shot hits when the roll plus the land
 * modifier of the region (attackModifier<Land> for the attacker, defenseModifier<Land> for the
 * defender, none at sea) is at most half the dice faces plus the unit's factor minus one. The army
 * of a supply center fires supplyCenterShotsMultiplier times, the army of a fortified region
 * fortifiedShotsMultiplier times at a group on the round it arrives. Each hit costs one life point.
 * The side that lost the larger share of its life points in the round loses moralRemovedPerRoundLost
 * morale; a side whose morale falls to zero retreats.
 *
 * The attacker takes the region when its army ashore is the only army left (or the defender's army
 * retreats): the region changes nation, the surviving defenders withdraw to an adjacent region of
 * their nation (or are lost), and the attacking groups settle in it (a fleet only in a port). The
 * defender holds when no attacking group can fight any more: beaten groups are lost, retreating
 * ones go back to the region they came from. A fleet that cannot reach anyone ends the battle in a
 * draw and sails home. The winner's nation gains pvAmountWinBattle victory points, the loser's nation
 * loses pvAmountLoseBattle. Every round fought is recorded in the player's BattleStats.
 */
public class Battlefield
{
	#region Fields
	protected Region pRegion;
	protected Dictionary<uint, List<UnitOffenseGroup>> pGroups;
	protected Dictionary<uint, BattleStats> pStats;
	protected Dictionary<UnitType, uint> pDefenderMoral;
	protected Dictionary<UnitType, uint> pDefenderMoralInitial;
	protected NationId pDefenderMoralNation;
	#endregion

	#region Constructors
	public Battlefield(Region region)
	{
		pRegion = region;
		pGroups = new Dictionary<uint, List<UnitOffenseGroup>>();
		pStats = new Dictionary<uint, BattleStats>();
		pDefenderMoral = new Dictionary<UnitType, uint>();
		pDefenderMoralInitial = new Dictionary<UnitType, uint>();
		pDefenderMoralNation = (NationId)TallenorId.noID;
	}
	#endregion

	#region Groups
	//  An attacking group arrives on the battlefield in a round
	public void addUnitOffenseGroup(PlayerId playerId, int round, Unit[] units, RegionId fromRegionId)
	{
		if (playerId == null || !playerId.valid() || units == null || units.Length == 0)
			return;
		uint key = playerId.value.Value;

		UnitOffenseGroup group = new UnitOffenseGroup(round, units, fromRegionId);
		group.state = UnitOffenseGroupState.InBattle;

		if (!pGroups.ContainsKey(key))
			pGroups[key] = new List<UnitOffenseGroup>();
		pGroups[key].Add(group);

		if (!pStats.ContainsKey(key))
			pStats[key] = new BattleStats(playerId, group.infos.fromNationId, pRegion.id);
		pStats[key].addUnitOffenseGroup(group.infos);

		Debugger.Log(string.Format("Battlefield {0}: group {1} of player {2} arrives from {3} (army {4}, navy {5}, invasion {6})",
			pRegion.name, group.id, playerId, fromRegionId, group.lifepoints(UnitType.Army), group.lifepoints(UnitType.Navy), group.invasion));
	}

	public BattleStats battleStats(PlayerId id)
	{
		if (id == null || !id.valid() || !pStats.ContainsKey(id.value.Value))
			return null;
		return pStats[id.value.Value];
	}

	//  End of the season: groups still fighting go back home
	public void cleanBattlefield()
	{
		foreach (KeyValuePair<uint, List<UnitOffenseGroup>> pair in pGroups)
		{
			foreach (UnitOffenseGroup group in pair.Value)
			{
				if (group.state != UnitOffenseGroupState.InBattle)
					continue;
				returnHome(group);
				group.state = UnitOffenseGroupState.Retreated;
			}
		}
		pGroups.Clear();
		pStats.Clear();
		pDefenderMoral.Clear();
		pDefenderMoralInitial.Clear();
		pDefenderMoralNation = (NationId)TallenorId.noID;
	}
	#endregion

	#region Battle
	public void executeBattle(PlayerId id, int round, int year, SeasonType season)
	{
		if (pRegion == null || id == null || !id.valid() || !pGroups.ContainsKey(id.value.Value))
			return;
		uint key = id.value.Value;

		List<UnitOffenseGroup> groups = new List<UnitOffenseGroup>();
		foreach (UnitOffenseGroup group in pGroups[key])
		{
			if (group.state == UnitOffenseGroupState.InBattle)
				groups.Add(group);
		}
		if (groups.Count == 0)
			return;

		NationId attackerNation = groups[0].infos.fromNationId;

		//  The region is the player's already: the newcomers settle in it
		if (Order.sameId(pRegion.nationId, attackerNation))
		{
			foreach (UnitOffenseGroup group in groups)
				settle(group);
			return;
		}

		BattleStats stats = pStats[key];
		BattlefieldRoundStats roundStats = new BattlefieldRoundStats();
		roundStats.defenderNation = pRegion.nationId;
		updateDefenderMoral();

		Unit defenderArmy = Order.unitInRegion(pRegion, UnitType.Army);
		Unit defenderNavy = Order.unitInRegion(pRegion, UnitType.Navy);
		uint defenderArmyLP = defenderArmy == null ? 0 : defenderArmy.lifePoints;
		uint defenderNavyLP = defenderNavy == null ? 0 : defenderNavy.lifePoints;

		List<int> groupIds = new List<int>();
		foreach (UnitOffenseGroup group in groups)
		{
			roundStats.newUnitOffenseGroupInBattle(group.id);
			groupIds.Add(group.id);
		}

		//  Start of round
		uint attackerArmyLP = total(groups, UnitType.Army, false);
		uint attackerNavyLP = total(groups, UnitType.Navy, false);
		roundStats.addTotalInAttack(UnitType.Army, attackerArmyLP);
		roundStats.addTotalInAttack(UnitType.Navy, attackerNavyLP);
		roundStats.addTotalInDefense(UnitType.Army, defenderArmyLP);
		roundStats.addTotalInDefense(UnitType.Navy, defenderNavyLP);
		roundStats.setAttackerMoral(UnitType.Army, maxMoral(groups, UnitType.Army));
		roundStats.setAttackerMoral(UnitType.Navy, maxMoral(groups, UnitType.Navy));
		roundStats.setDefenderMoral(UnitType.Army, defenderMoral(UnitType.Army));
		roundStats.setDefenderMoral(UnitType.Navy, defenderMoral(UnitType.Navy));

		uint attackerLost = 0;
		uint defenderLost = 0;
		bool navalFight = false;
		bool groundFight = false;

		//  Fleets
		List<UnitOffenseGroup> navalGroups = fighters(groups, UnitType.Navy, false);
		if (navalGroups.Count > 0 && defenderNavyLP > 0)
		{
			navalFight = true;
			uint killed = fire(navalGroups, UnitType.Navy, defenderNavyLP, 0);
			uint lost = returnFire(navalGroups, UnitType.Navy, defenderNavyLP, defenderNavy.defense, 0, round, false);
			defenderNavy.removeLifePoints(killed);
			roundStats.addTotalDefenderKilled(UnitType.Navy, killed);
			roundStats.addTotalAttackerKilled(UnitType.Navy, lost);
			attackerLost += lost;
			defenderLost += killed;
			defenderNavyLP = defenderNavy.lifePoints;
		}

		//  Landing, then armies
		foreach (UnitOffenseGroup group in groups)
		{
			if (group.invasion && defenderNavyLP == 0)
				group.landed = true;
		}
		List<UnitOffenseGroup> groundGroups = fighters(groups, UnitType.Army, true);
		if (groundGroups.Count > 0 && defenderArmyLP > 0)
		{
			groundFight = true;
			uint killed = fire(groundGroups, UnitType.Army, defenderArmyLP, attackModifier(pRegion.landType));
			uint lost = returnFire(groundGroups, UnitType.Army, defenderArmyLP, defenderArmy.defense, defenseModifier(pRegion.landType), round, true);
			defenderArmy.removeLifePoints(killed);
			roundStats.addTotalDefenderKilled(UnitType.Army, killed);
			roundStats.addTotalAttackerKilled(UnitType.Army, lost);
			attackerLost += lost;
			defenderLost += killed;
			defenderArmyLP = defenderArmy.lifePoints;
		}

		//  Morale: the side that lost the larger share of its life points
		if (navalFight || groundFight)
		{
			ulong attackerShare = (ulong)attackerLost * (ulong)System.Math.Max(1u, defenderArmyLP + defenderNavyLP + defenderLost);
			ulong defenderShare = (ulong)defenderLost * (ulong)System.Math.Max(1u, attackerArmyLP + attackerNavyLP);
			if (attackerLost > 0 && attackerShare > defenderShare)
				demoraliseAttacker(groups, roundStats, navalFight, groundFight);
			else if (defenderLost > 0 && defenderShare > attackerShare)
				demoraliseDefender(roundStats, navalFight, groundFight);
		}

		//  Outcome
		List<UnitOffenseGroup> ashore = fighters(groups, UnitType.Army, true);
		bool defenderArmyBroken = defenderArmyLP > 0 && defenderDemoralised(UnitType.Army);
		bool navalFightGoesOn = fighters(groups, UnitType.Navy, false).Count > 0 && defenderNavyLP > 0 && !defenderDemoralised(UnitType.Navy);

		if (ashore.Count > 0 && (defenderArmyLP == 0 || defenderArmyBroken))
		{
			roundStats.attackerWinGround = true;
			roundStats.attackerWinNaval = navalFight && defenderNavyLP == 0;
			if (defenderArmyBroken)
			{
				roundStats.defenderRetreat = true;
				roundStats.moralVictory = true;
			}
			conquer(groups, roundStats, attackerNation, year);
		}
		else if (!(ashore.Count > 0 && defenderArmyLP > 0) && !navalFightGoesOn)
		{
			bool alive = false;
			bool beaten = false;
			foreach (UnitOffenseGroup group in groups)
			{
				foreach (UnitType type in new UnitType[] { UnitType.Army, UnitType.Navy })
				{
					if (group.lifepoints(type) > 0)
						alive = true;
					if (broken(group, type) && group.lifepoints(type) > 0)
						beaten = true;
					if (group.infos.lifepointsInitial(type) > 0 && group.lifepoints(type) == 0)
						beaten = true;
				}
			}

			if (!alive || beaten)
			{
				//  The attack failed
				roundStats.attackerRetreat = alive;
				roundStats.moralVictory = alive;
				roundStats.defenderWinGround = groundFight || !navalFight;
				roundStats.defenderWinNaval = navalFight;
				defend(groups, roundStats);
			}
			else
			{
				//  Only fleets are left and none can reach the enemy any more
				if (navalFight && defenderNavyLP == 0)
					roundStats.attackerWinNaval = true;
				else
					roundStats.draw = true;
				foreach (UnitOffenseGroup group in groups)
				{
					returnHome(group);
					group.state = UnitOffenseGroupState.Retreated;
				}
			}
		}

		if (navalFight || groundFight || roundStats.battleEnded)
			stats.addRound(round, roundStats, groupIds.ToArray());

		Debugger.Log(string.Format("Battle for {0} round {1} ({2} {3}): attacker lost {4}, defender lost {5}, ended {6}, attacker won {7}",
			pRegion.name, round, season, year, attackerLost, defenderLost, roundStats.battleEnded, roundStats.attackerWin), Debugger.ColorLogType.cyan);
	}
	#endregion

	#region Fire
	//  Attacker fire: every group shoots, kills are shared out until the defender has no life points left
	protected uint fire(List<UnitOffenseGroup> groups, UnitType type, uint targetLifePoints, int landModifier)
	{
		uint killed = 0;
		foreach (UnitOffenseGroup group in groups)
		{
			uint groupHits = hits(group.lifepoints(type), group.attackFactor(type), landModifier);
			uint left = targetLifePoints - killed;
			if (groupHits > left)
				groupHits = left;
			group.unitKilledInAttack(type, groupHits);
			killed += groupHits;
		}
		return killed;
	}

	//  Defender fire: shots shared between the groups by their life points; supply centers and forts fire more
	protected uint returnFire(List<UnitOffenseGroup> groups, UnitType type, uint shots, uint factor, int landModifier, int round, bool ground)
	{
		uint totalLP = total(groups, type, ground);
		uint lost = 0;
		uint shotsLeft = shots;
		for (int i = 0; i < groups.Count; i++)
		{
			UnitOffenseGroup group = groups[i];
			uint lifePoints = group.lifepoints(type);
			uint groupShots = i == groups.Count - 1 || totalLP == 0 ? shotsLeft : (uint)((ulong)shots * lifePoints / totalLP);
			if (groupShots > shotsLeft)
				groupShots = shotsLeft;
			shotsLeft -= groupShots;

			uint multiplier = 1;
			if (ground && pRegion.supplyCenter)
				multiplier = Preferences.supplyCenterShotsMultiplier;
			else if (ground && pRegion.fortified && group.roundEnterBattlefield == round)
				multiplier = Preferences.fortifiedShotsMultiplier;

			uint hitsInAttack = hits(groupShots, factor, landModifier);
			uint hitsInDefense = multiplier > 1 ? hits(groupShots * (multiplier - 1), factor, landModifier) : 0;
			if (hitsInAttack > lifePoints)
				hitsInAttack = lifePoints;
			if (hitsInDefense > lifePoints - hitsInAttack)
				hitsInDefense = lifePoints - hitsInAttack;

			if (hitsInAttack > 0)
				group.unitLostInAttack(type, hitsInAttack);
			if (hitsInDefense > 0)
				group.unitLostInDefense(type, hitsInDefense);
			lost += hitsInAttack + hitsInDefense;
		}
		return lost;
	}

	//  Number of hits out of a number of shots
	protected static uint hits(uint shots, uint factor, int landModifier)
	{
		int faces = LocalTypes.diceType2Int(Preferences.diceTypeForCombat);
		int threshold = faces / 2 + (int)factor - 1;
		uint count = 0;
		for (uint i = 0; i < shots; i++)
		{
			if (LocalTypes.diceRandomValue(Preferences.diceTypeForCombat) + landModifier <= threshold)
				count++;
		}
		return count;
	}

	protected static int attackModifier(RegionLandType landType)
	{
		switch (landType)
		{
			case RegionLandType.Plain: return Preferences.attackModifierPlain;
			case RegionLandType.Forest: return Preferences.attackModifierForest;
			case RegionLandType.Mountain: return Preferences.attackModifierMountain;
			case RegionLandType.Desert: return Preferences.attackModifierDesert;
			case RegionLandType.Jungle: return Preferences.attackModifierJungle;
		}
		return 0;
	}

	protected static int defenseModifier(RegionLandType landType)
	{
		switch (landType)
		{
			case RegionLandType.Plain: return Preferences.defenseModifierPlain;
			case RegionLandType.Forest: return Preferences.defenseModifierForest;
			case RegionLandType.Mountain: return Preferences.defenseModifierMountain;
			case RegionLandType.Desert: return Preferences.defenseModifierDesert;
			case RegionLandType.Jungle: return Preferences.defenseModifierJungle;
		}
		return 0;
	}
	#endregion

	#region Morale
	//  A unit whose morale started above zero and fell to zero no longer fights
	protected static bool broken(UnitOffenseGroup group, UnitType type)
	{
		return group.moral(type) == 0 && group.infos.moralInitial(type) > 0;
	}

	protected void updateDefenderMoral()
	{
		if (Order.sameId(pDefenderMoralNation, pRegion.nationId))
			return;
		pDefenderMoralNation = pRegion.nationId;
		pDefenderMoral.Clear();
		pDefenderMoralInitial.Clear();
		foreach (UnitType type in new UnitType[] { UnitType.Army, UnitType.Navy })
		{
			Unit unit = Order.unitInRegion(pRegion, type);
			uint moral = unit == null ? 0 : unit.moral;
			pDefenderMoral[type] = moral;
			pDefenderMoralInitial[type] = moral;
		}
	}

	protected uint defenderMoral(UnitType type)
	{
		return pDefenderMoral.ContainsKey(type) ? pDefenderMoral[type] : 0;
	}

	protected bool defenderDemoralised(UnitType type)
	{
		return defenderMoral(type) == 0 && pDefenderMoralInitial.ContainsKey(type) && pDefenderMoralInitial[type] > 0;
	}

	protected void demoraliseAttacker(List<UnitOffenseGroup> groups, BattlefieldRoundStats roundStats, bool navalFight, bool groundFight)
	{
		uint removed = Preferences.moralRemovedPerRoundLost;
		uint armyLost = 0;
		uint navyLost = 0;
		foreach (UnitOffenseGroup group in groups)
		{
			if (groundFight && group.lifepoints(UnitType.Army) > 0 && (!group.invasion || group.landed))
			{
				uint lost = System.Math.Min(removed, group.moral(UnitType.Army));
				group.demoralise(UnitType.Army, lost);
				armyLost = System.Math.Max(armyLost, lost);
			}
			if (navalFight && group.lifepoints(UnitType.Navy) > 0)
			{
				uint lost = System.Math.Min(removed, group.moral(UnitType.Navy));
				group.demoralise(UnitType.Navy, lost);
				navyLost = System.Math.Max(navyLost, lost);
			}
		}
		roundStats.setAttackerMoralLost(UnitType.Army, armyLost);
		roundStats.setAttackerMoralLost(UnitType.Navy, navyLost);
	}

	protected void demoraliseDefender(BattlefieldRoundStats roundStats, bool navalFight, bool groundFight)
	{
		uint removed = Preferences.moralRemovedPerRoundLost;
		if (groundFight)
		{
			uint lost = System.Math.Min(removed, defenderMoral(UnitType.Army));
			pDefenderMoral[UnitType.Army] = defenderMoral(UnitType.Army) - lost;
			roundStats.setDefenderMoralLost(UnitType.Army, lost);
		}
		if (navalFight)
		{
			uint lost = System.Math.Min(removed, defenderMoral(UnitType.Navy));
			pDefenderMoral[UnitType.Navy] = defenderMoral(UnitType.Navy) - lost;
			roundStats.setDefenderMoralLost(UnitType.Navy, lost);
		}
	}
	#endregion

	#region Outcome
	protected void conquer(List<UnitOffenseGroup> groups, BattlefieldRoundStats roundStats, NationId attackerNation, int year)
	{
		NationId defenderNation = pRegion.nationId;

		//  The defenders left withdraw
		foreach (UnitType type in new UnitType[] { UnitType.Army, UnitType.Navy })
		{
			Unit unit = Order.unitInRegion(pRegion, type);
			if (unit == null || unit.lifePoints == 0)
				continue;
			uint lifePoints = unit.lifePoints;
			unit.removeLifePoints(lifePoints);
			Region refuge = refugeFor(defenderNation, type);
			if (refuge != null)
				Order.addLifePointsToRegion(refuge, type, lifePoints);
			else
				roundStats.addTotalDefenderKilled(type, lifePoints);
		}

		pRegion.changeNationality(attackerNation, year);
		pRegion.newlyAcquired = true;
		foreach (UnitType type in new UnitType[] { UnitType.Army, UnitType.Navy })
		{
			Unit unit = Order.unitInRegion(pRegion, type);
			if (unit != null && !Order.sameId(unit.nationId, attackerNation))
			{
				unit.nationId = attackerNation;
				unit.nationChanged();
			}
		}

		foreach (UnitOffenseGroup group in groups)
			settle(group);

		//  A theater the conquest completes is announced to the conqueror's human player at its turn start
		Player conqueror = GameController.Instance.players.playerForNation(attackerNation);
		if (conqueror != null && conqueror.playerType == PlayerType.Human && GameController.Instance.regions.theaterFullForRegion(pRegion.id))
		{
			TallenorFlashInfoTheaterConquered flashInfo = new TallenorFlashInfoTheaterConquered(GameController.Instance.scenario.turnCount);
			flashInfo.setTheaterCompleted(pRegion.theater);
			MonoSingleton<TallenorFlashInfoManager>.Instance.addFlashInfo(conqueror.id, flashInfo);
		}

		scoreBattle(roundStats, groups, attackerNation, defenderNation, true);
		Debugger.Log(string.Format("Region {0} taken by nation {1}", pRegion.name, attackerNation), Debugger.ColorLogType.cyan);
	}

	protected void defend(List<UnitOffenseGroup> groups, BattlefieldRoundStats roundStats)
	{
		foreach (UnitOffenseGroup group in groups)
		{
			bool eradicated = group.eradicated();
			returnHome(group);
			group.state = eradicated ? UnitOffenseGroupState.Eradicated : UnitOffenseGroupState.Retreated;
		}
		pRegion.burning = true;
		scoreBattle(roundStats, groups, groups[0].infos.fromNationId, pRegion.nationId, false);
		Debugger.Log(string.Format("Region {0} held by nation {1}", pRegion.name, pRegion.nationId), Debugger.ColorLogType.cyan);
	}

	protected void scoreBattle(BattlefieldRoundStats roundStats, List<UnitOffenseGroup> groups, NationId attackerNation, NationId defenderNation, bool attackerWon)
	{
		int groupId = groups[0].id;
		int attackerPoints = attackerWon ? Preferences.pvAmountWinBattle : -Preferences.pvAmountLoseBattle;
		int defenderPoints = attackerWon ? -Preferences.pvAmountLoseBattle : Preferences.pvAmountWinBattle;
		roundStats.addAttackerVP(groupId, attackerPoints);
		roundStats.addDefenderVP(groupId, defenderPoints);
		addNationScore(attackerNation, attackerPoints);
		addNationScore(defenderNation, defenderPoints);
	}

	protected static void addNationScore(NationId nationId, int points)
	{
		Nation nation = nationId != null && nationId.valid() ? nationId.toNation() : null;
		if (nation == null)
			return;
		nation.pvScore = System.Math.Max(0, nation.pvScore + points);
	}

	//  An adjacent region of the nation where beaten units can withdraw (a port for a fleet)
	protected Region refugeFor(NationId nationId, UnitType type)
	{
		if (nationId == null || !nationId.valid())
			return null;
		RegionConnection[] connections = pRegion.connectionsForType(RegionConnectionType.AdjacentGround);
		int count = connections == null ? 0 : connections.Length;
		for (int i = 0; i < count; i++)
		{
			Region neighbour = connections[i] == null || connections[i].idRegion == null ? null : connections[i].idRegion.toRegion();
			if (neighbour == null || !Order.sameId(neighbour.nationId, nationId))
				continue;
			if (type == UnitType.Navy && !neighbour.port)
				continue;
			return neighbour;
		}
		return null;
	}

	//  The group's units join the region's units (a fleet stays only in a port or at sea)
	protected void settle(UnitOffenseGroup group)
	{
		uint army = group.lifepoints(UnitType.Army);
		if (army > 0)
		{
			group.unitLifepointsInColony(UnitType.Army, army);
			Order.addLifePointsToRegion(pRegion, UnitType.Army, army);
		}
		uint navy = group.lifepoints(UnitType.Navy);
		if (navy > 0)
		{
			if (pRegion.port || pRegion.type == RegionType.Sea)
			{
				group.unitLifepointsInColony(UnitType.Navy, navy);
				Order.addLifePointsToRegion(pRegion, UnitType.Navy, navy);
			}
			else
			{
				returnHome(group, UnitType.Navy);
			}
		}
		group.state = UnitOffenseGroupState.Colonised;
	}

	//  The group's life points go back to the region they came from, or are lost when it fell
	protected void returnHome(UnitOffenseGroup group)
	{
		returnHome(group, UnitType.Army);
		returnHome(group, UnitType.Navy);
	}

	protected void returnHome(UnitOffenseGroup group, UnitType type)
	{
		uint lifePoints = group.lifepoints(type);
		if (lifePoints == 0)
			return;
		Region origin = group.infos.fromRegionId == null ? null : group.infos.fromRegionId.toRegion();
		if (origin != null && Order.sameId(origin.nationId, group.infos.fromNationId))
		{
			group.unitRetreated(type, lifePoints);
			group.unit(type).removeLifePoints(lifePoints);
			Order.addLifePointsToRegion(origin, type, lifePoints);
		}
		else
		{
			group.unitMIA(type, lifePoints);
		}
	}
	#endregion

	#region Totals
	//  Groups whose units of that type can fight (ashore only: invasions must have landed)
	protected static List<UnitOffenseGroup> fighters(List<UnitOffenseGroup> groups, UnitType type, bool ashore)
	{
		List<UnitOffenseGroup> found = new List<UnitOffenseGroup>();
		foreach (UnitOffenseGroup group in groups)
		{
			if (group.state != UnitOffenseGroupState.InBattle || group.lifepoints(type) == 0 || broken(group, type))
				continue;
			if (ashore && group.invasion && !group.landed)
				continue;
			found.Add(group);
		}
		return found;
	}

	protected static uint total(List<UnitOffenseGroup> groups, UnitType type, bool ashore)
	{
		uint sum = 0;
		foreach (UnitOffenseGroup group in fighters(groups, type, ashore))
			sum += group.lifepoints(type);
		return sum;
	}

	protected static uint maxMoral(List<UnitOffenseGroup> groups, UnitType type)
	{
		uint moral = 0;
		foreach (UnitOffenseGroup group in groups)
		{
			if (group.lifepoints(type) > 0)
				moral = System.Math.Max(moral, group.moral(type));
		}
		return moral;
	}
	#endregion
}
