/*
 * Keeps one player's battle for one region as three maps that addRound and addUnitOffenseGroup
 * fill, or that fromDictionary rebuilds: round stats by round, group ids by round, and group infos
 * by group id. combatRounds is rebuilt from the sorted round keys after every change, so first and
 * last round lookups read its ends. Round queries fall back in one of two ways. The start-of-round
 * figures fall back to the first round fought when the round is unknown; losses, outcomes and
 * group lists give 0, false or null instead. Totals add up either the group infos (attacker life
 * points) or every recorded round (losses, morale, victory points).
 */
using System.Collections.Generic;
using System.Text;

/*
 * The battle one player fought for one region during a season, round by round: for each round in
 * which combat took place, the BattlefieldRoundStats (units at the start of the round, losses, morale,
 * victory points, outcome flags, defending nation) and the unit offense groups that fought in it; and
 * the UnitOffenseGroupInfos of every group the player sent. Built by the region's Battlefield, kept by
 * the StatisticsManager (stats.json) and read by the war report and the battle animations.
 * Saved as { "attacker", "attackerNation", "region", "groups": [ infos ],
 *            "rounds": { "<round>": { "stats": roundStats, "groups": [ groupId ] } } }.
 */
public class BattleStats
{
	#region Fields
	/// <summary>
	/// Sorted by round number, so enumeration, serialization and the log all follow the order of
	/// play.
	/// </summary>
	protected SortedDictionary<int, BattlefieldRoundStats> pRounds;
	/// <summary>
	/// Has exactly the same keys as pRounds: addRound and fromDictionary always write both entries
	/// together.
	/// </summary>
	protected Dictionary<int, List<int>> pRoundGroups;
	/// <summary>
	/// Keyed by the group's own id; adding a group whose id is already present replaces the earlier
	/// infos.
	/// </summary>
	protected SortedDictionary<int, UnitOffenseGroupInfos> pGroups;
	#endregion

	#region Constructors
	public BattleStats(PlayerId attacker, NationId attackerNation, RegionId region)
	{
		this.attacker = attacker;
		this.attackerNation = attackerNation;
		this.region = region;
		pRounds = new SortedDictionary<int, BattlefieldRoundStats>();
		pRoundGroups = new Dictionary<int, List<int>>();
		pGroups = new SortedDictionary<int, UnitOffenseGroupInfos>();
		combatRounds = new int[0];
	}
	#endregion

	#region Properties
	public PlayerId attacker { get; protected set; }
	public NationId attackerNation { get; protected set; }
	public RegionId region { get; protected set; }

	//  Rounds in which combat took place, in order
	public int[] combatRounds;
	#endregion

	#region Building
	public void addUnitOffenseGroup(UnitOffenseGroupInfos infos)
	{
		if (infos != null)
			pGroups[infos.id] = infos;
	}

	/// <summary>
	/// A null roundStats is ignored. Recording the same round again replaces both its stats and its
	/// group list.
	/// </summary>
	public void addRound(int round, BattlefieldRoundStats roundStats, int[] groupIds)
	{
		if (roundStats == null)
			return;
		pRounds[round] = roundStats;
		// The ids are copied into a new list, so later changes to the caller's array do not reach
		// the stored round.
		pRoundGroups[round] = groupIds == null ? new List<int>() : new List<int>(groupIds);
		// Rebuilt from the sorted keys, so it stays ascending; for example, rounds added as 3 then
		// 1 give [1, 3].
		combatRounds = new List<int>(pRounds.Keys).ToArray();
	}
	#endregion

	#region Rounds
	public int firstBattleRound()
	{
		return combatRounds.Length == 0 ? -1 : combatRounds[0];
	}

	/// <summary>
	/// Both ends return -1 when no round was recorded, and battlefieldRoundStatsForRound(-1) then
	/// finds nothing.
	/// </summary>
	public int lastBattleRound()
	{
		return combatRounds.Length == 0 ? -1 : combatRounds[combatRounds.Length - 1];
	}

	public BattlefieldRoundStats battlefieldRoundStatsForRound(int round)
	{
		return pRounds.ContainsKey(round) ? pRounds[round] : null;
	}

	//  The round's stats, or the first round's when the round is unknown (-1 asks for the battle's start)
	protected BattlefieldRoundStats roundOrFirst(int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		if (stats == null && combatRounds.Length > 0)
			stats = pRounds[combatRounds[0]];
		return stats;
	}

	public bool attackerWonAtRound(int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		return stats != null && stats.attackerWin;
	}

	/// <summary>
	/// Unlike attackerWonAtRound, this also needs battleEnded: a round the battle went on after is
	/// not a defender win.
	/// </summary>
	public bool defenderWonAtRound(int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		return stats != null && stats.battleEnded && !stats.attackerWin;
	}

	public bool attackerWonLastBattle()
	{
		return attackerWonAtRound(lastBattleRound());
	}

	//  The defender holds the region unless the attacker won the last round fought
	public bool defenderWonLastBattle()
	{
		// Only the attacker's win is checked, so a last round that ended with no outcome also
		// counts as held by the defender.
		return combatRounds.Length > 0 && !attackerWonLastBattle();
	}

	public NationId defenderRegionNationForRound(int round)
	{
		BattlefieldRoundStats stats = roundOrFirst(round);
		// With no round recorded at all, the defender nation is reported as noID.
		return stats == null ? (NationId)TallenorId.noID : stats.defenderNation;
	}
	#endregion

	#region Unit offense groups
	public int unitOffenseGroupInfosCount()
	{
		return pGroups.Count;
	}

	/// <summary>
	/// A round with no entry gives null, while a known round whose ids are all absent from pGroups
	/// gives an empty array.
	/// </summary>
	public UnitOffenseGroupInfos[] unitOffenseGroupForRound(int round)
	{
		if (!pRoundGroups.ContainsKey(round))
			return null;
		List<UnitOffenseGroupInfos> infos = new List<UnitOffenseGroupInfos>();
		foreach (int groupId in pRoundGroups[round])
		{
			if (pGroups.ContainsKey(groupId))
				infos.Add(pGroups[groupId]);
		}
		return infos.ToArray();
	}

	protected UnitOffenseGroupInfos[] unitOffenseGroups()
	{
		return new List<UnitOffenseGroupInfos>(pGroups.Values).ToArray();
	}

	/// <summary>
	/// Indexing pRoundGroups directly relies on every combatRounds entry having a group list, which
	/// the shared keys guarantee.
	/// </summary>
	public int[] unitOffenseGroupPresenceRounds(int id)
	{
		List<int> rounds = new List<int>();
		foreach (int round in combatRounds)
		{
			if (pRoundGroups[round].Contains(id))
				rounds.Add(round);
		}
		return rounds.ToArray();
	}

	//  Regions the groups fighting in the round came from (every group's region when the round is unknown)
	public RegionId[] attackerRegionsOriginForRound(int round)
	{
		UnitOffenseGroupInfos[] infos = unitOffenseGroupForRound(round);
		if (infos == null)
			infos = unitOffenseGroups();
		List<RegionId> regions = new List<RegionId>();
		foreach (UnitOffenseGroupInfos info in infos)
		{
			// The list is scanned linearly with Order.sameId, so the first group seen from a
			// region keeps its place and later ones from that region are dropped.
			bool known = false;
			foreach (RegionId regionId in regions)
				known = known || Order.sameId(regionId, info.fromRegionId);
			if (!known)
				regions.Add(info.fromRegionId);
		}
		return regions.ToArray();
	}
	#endregion

	#region Totals
	/// <summary>
	/// The attacker sums come from the group infos over the whole battle, not from the per-round
	/// stats.
	/// </summary>
	public uint totalAttackerUnit(UnitType unitType)
	{
		uint total = 0;
		foreach (UnitOffenseGroupInfos infos in pGroups.Values)
			total += infos.lifepointsInitial(unitType);
		return total;
	}

	public uint totalAttackerUnitLost(UnitType unitType)
	{
		uint total = 0;
		foreach (UnitOffenseGroupInfos infos in pGroups.Values)
			total += infos.lifepointsLost(unitType);
		return total;
	}

	/// <summary>
	/// The defender and morale sums add every recorded round, whatever the defending nation was in
	/// each one.
	/// </summary>
	public uint totalDefenderUnitLost(UnitType unitType)
	{
		uint total = 0;
		foreach (BattlefieldRoundStats stats in pRounds.Values)
			total += stats.totalDefenderUnitLost(unitType);
		return total;
	}

	public uint totalAttackerMoralLost(UnitType unitType)
	{
		uint total = 0;
		foreach (BattlefieldRoundStats stats in pRounds.Values)
			total += stats.totalAttackerMoralLost(unitType);
		return total;
	}

	public uint totalDefenderMoralLost(UnitType unitType)
	{
		uint total = 0;
		foreach (BattlefieldRoundStats stats in pRounds.Values)
			total += stats.totalDefenderMoralLost(unitType);
		return total;
	}

	//  Victory points the attacker won in this region against that nation
	public int attackerVP(RegionId regionId, NationId nationId)
	{
		// Gives 0 when asked about another region; otherwise only rounds whose defender was that
		// nation count.
		if (!Order.sameId(regionId, region))
			return 0;
		int total = 0;
		foreach (BattlefieldRoundStats stats in pRounds.Values)
		{
			if (Order.sameId(stats.defenderNation, nationId))
				total += stats.attackerVP;
		}
		return total;
	}

	/// <summary>
	/// Unlike attackerVP, this sums every round with no region or nation filter.
	/// </summary>
	public int totalDefenderVP()
	{
		int total = 0;
		foreach (BattlefieldRoundStats stats in pRounds.Values)
			total += stats.defenderVP;
		return total;
	}
	#endregion

	#region Per round figures
	/// <summary>
	/// These start-of-round figures use roundOrFirst, so -1 or an unknown round reads the battle's
	/// first round.
	/// </summary>
	public uint initialAttackerUnitForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = roundOrFirst(round);
		return stats == null ? 0 : stats.totalInAttack(unitType);
	}

	public uint initialDefenderUnitForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = roundOrFirst(round);
		return stats == null ? 0 : stats.totalInDefense(unitType);
	}

	public uint initialAttackerMoralForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = roundOrFirst(round);
		return stats == null ? 0 : stats.totalAttackerMoral(unitType);
	}

	public uint initialDefenderMoralForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = roundOrFirst(round);
		return stats == null ? 0 : stats.totalDefenderMoral(unitType);
	}

	/// <summary>
	/// Losses read only the exact round and give 0 when it is unknown, never the first round's
	/// losses.
	/// </summary>
	public uint attackerUnitLostForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		return stats == null ? 0 : stats.totalAttackerUnitLost(unitType);
	}

	public uint defenderUnitLostForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		return stats == null ? 0 : stats.totalDefenderUnitLost(unitType);
	}

	public uint attackerMoralLostForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		return stats == null ? 0 : stats.totalAttackerMoralLost(unitType);
	}

	public uint defenderMoralLostForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		return stats == null ? 0 : stats.totalDefenderMoralLost(unitType);
	}

	//  Initial life points of the groups fighting in the round
	public uint totalInitialAttackerUnitForRound(UnitType unitType, int round)
	{
		UnitOffenseGroupInfos[] infos = unitOffenseGroupForRound(round);
		uint total = 0;
		if (infos != null)
		{
			foreach (UnitOffenseGroupInfos info in infos)
				total += info.lifepointsInitial(unitType);
		}
		return total;
	}

	//  Attacker life points left at the end of the round
	public uint totalStillAliveAttackerUnitForRound(UnitType unitType, int round)
	{
		BattlefieldRoundStats stats = battlefieldRoundStatsForRound(round);
		if (stats == null)
			return 0;
		uint inAttack = stats.totalInAttack(unitType);
		uint lost = stats.totalAttackerUnitLost(unitType);
		// Clamped because the values are unsigned: 5 in attack with 7 lost gives 0 rather than a
		// wrapped-around value.
		return inAttack > lost ? inAttack - lost : 0;
	}
	#endregion

	#region Serialization
	/// <summary>
	/// Null or invalid ids are left out of the dictionary, and fromDictionary then reads them back
	/// as noID.
	/// </summary>
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		if (attacker != null && attacker.valid())
			parser["attacker"] = attacker.value;
		if (attackerNation != null && attackerNation.valid())
			parser["attackerNation"] = attackerNation.value;
		if (region != null && region.valid())
			parser["region"] = region.value;

		List<object> groupsParser = new List<object>();
		foreach (UnitOffenseGroupInfos infos in pGroups.Values)
			groupsParser.Add(infos.toDictionary());
		parser["groups"] = groupsParser;

		Dictionary<string, object> roundsParser = new Dictionary<string, object>();
		foreach (KeyValuePair<int, BattlefieldRoundStats> pair in pRounds)
		{
			Dictionary<string, object> roundParser = new Dictionary<string, object>();
			roundParser["stats"] = pair.Value.toDictionary();
			List<object> ids = new List<object>();
			foreach (int groupId in pRoundGroups[pair.Key])
				ids.Add(groupId);
			roundParser["groups"] = ids;
			// Round numbers become string keys because JSON object keys are strings;
			// fromDictionary parses them back with int.TryParse.
			roundsParser[pair.Key.ToString()] = roundParser;
		}
		parser["rounds"] = roundsParser;
		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
			return;
		// All three maps are replaced rather than merged, so a load discards anything recorded
		// earlier.
		attacker = ParserUtil.getPlayerIdFromDict(parser, "attacker", (PlayerId)TallenorId.noID);
		attackerNation = ParserUtil.getNationIdFromDict(parser, "attackerNation", (NationId)TallenorId.noID);
		region = ParserUtil.getRegionIdFromDict(parser, "region", (RegionId)TallenorId.noID);

		pGroups = new SortedDictionary<int, UnitOffenseGroupInfos>();
		List<object> groupsParser = parser.ContainsKey("groups") ? parser["groups"] as List<object> : null;
		if (groupsParser != null)
		{
			foreach (object groupParser in groupsParser)
			{
				// Each group is built empty and then filled from its entry; two entries with the
				// same id leave only the later one.
				UnitOffenseGroupInfos infos = new UnitOffenseGroupInfos(0, null, (RegionId)TallenorId.noID);
				infos.fromDictionary(groupParser as Dictionary<string, object>);
				pGroups[infos.id] = infos;
			}
		}

		pRounds = new SortedDictionary<int, BattlefieldRoundStats>();
		pRoundGroups = new Dictionary<int, List<int>>();
		Dictionary<string, object> roundsParser = parser.ContainsKey("rounds") ? parser["rounds"] as Dictionary<string, object> : null;
		if (roundsParser != null)
		{
			foreach (KeyValuePair<string, object> pair in roundsParser)
			{
				int round;
				Dictionary<string, object> roundParser = pair.Value as Dictionary<string, object>;
				// A key that is not an integer, or a value that is not an object, skips the round
				// silently.
				if (!int.TryParse(pair.Key, out round) || roundParser == null)
					continue;
				BattlefieldRoundStats stats = new BattlefieldRoundStats();
				// A missing stats entry passes null to BattlefieldRoundStats.fromDictionary.
				stats.fromDictionary(roundParser.ContainsKey("stats") ? roundParser["stats"] as Dictionary<string, object> : null);
				List<int> ids = new List<int>();
				List<object> idsParser = roundParser.ContainsKey("groups") ? roundParser["groups"] as List<object> : null;
				if (idsParser != null)
				{
					foreach (object value in idsParser)
						ids.Add(System.Convert.ToInt32(value));
				}
				pRounds[round] = stats;
				pRoundGroups[round] = ids;
			}
		}
		// Rebuilt here as well, because the rounds were loaded without going through addRound.
		combatRounds = new List<int>(pRounds.Keys).ToArray();
	}
	#endregion

	public string log()
	{
		StringBuilder sb = new StringBuilder();
		// Writes one header line, then one line per round in round order with the army and navy
		// figures side by side.
		sb.AppendFormat("[BattleStats attacker:{0} (nation {1}) region:{2} rounds:{3} groups:{4}]", attacker, attackerNation, region, combatRounds.Length, pGroups.Count);
		foreach (KeyValuePair<int, BattlefieldRoundStats> pair in pRounds)
		{
			BattlefieldRoundStats s = pair.Value;
			sb.AppendFormat("\n round {0}: defender {1} | attacker army {2} (-{3}) navy {4} (-{5}) | defender army {6} (-{7}) navy {8} (-{9}) | attackerWin {10} battleEnded {11} retreat A/D {12}/{13} draw {14} VP A/D {15}/{16}",
				pair.Key, s.defenderNation,
				s.totalInAttack(UnitType.Army), s.totalAttackerUnitLost(UnitType.Army), s.totalInAttack(UnitType.Navy), s.totalAttackerUnitLost(UnitType.Navy),
				s.totalInDefense(UnitType.Army), s.totalDefenderUnitLost(UnitType.Army), s.totalInDefense(UnitType.Navy), s.totalDefenderUnitLost(UnitType.Navy),
				s.attackerWin, s.battleEnded, s.attackerRetreat, s.defenderRetreat, s.draw, s.attackerVP, s.defenderVP);
		}
		return sb.ToString();
	}
}
