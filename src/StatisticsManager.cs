/*
 * Records live in a turn-sorted map of per-player entries, and statFor is the one way in. The
 * writers (addOrderResult, addBattleStats, updatePlayer, fromDictionary) ask it to create missing
 * entries. The readers do not, so a query never adds an empty record. Range queries walk the turns
 * in ascending order through statsFrom and resultsFrom. Treasury sums are added in ulong and
 * capped at int.MaxValue. setCurrentScenario matters only for the season and year labels in
 * logStr.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/*
 * Collects what happened each turn, per player: results of the orders (commands of the turn and the
 * moves executed at its end), the battles fought, and a snapshot of each player at the end of the
 * turn. Windows, the war report, the animations and the achievements read it back; it is saved with a
 * game as stats.json: { "turns": { "<turn>": { "<playerId>": StatisticsPlayer } } }.
 * Queries taking a "from" turn add up every recorded turn from that one on.
 */
public class StatisticsManager : MonoSingleton<StatisticsManager>
{
	#region Fields
	/// <summary>
	/// Turn number mapped to the numeric value of each PlayerId and that player's record. Because
	/// the map is sorted, every walk over it visits turns in ascending order.
	/// </summary>
	protected SortedDictionary<int, Dictionary<uint, StatisticsPlayer>> pTurns = new SortedDictionary<int, Dictionary<uint, StatisticsPlayer>>();
	/// <summary>
	/// Read only by logStr, to turn a turn number into a season and a year.
	/// </summary>
	protected ScenarioModel pCurrentScenario;
	#endregion

	public void setCurrentScenario(ScenarioModel current)
	{
		pCurrentScenario = current;
	}

	#region Records
	/// <summary>
	/// Null for a null or invalid id. When create is false the map is never touched, and a missing
	/// turn or player gives null. When create is true, a missing turn 7 gets an empty player map,
	/// and then player 3 gets a new StatisticsPlayer(7, id).
	/// </summary>
	protected StatisticsPlayer statFor(int turn, PlayerId id, bool create)
	{
		if (id == null || !id.valid())
			return null;
		if (!pTurns.ContainsKey(turn))
		{
			if (!create)
				return null;
			pTurns[turn] = new Dictionary<uint, StatisticsPlayer>();
		}
		Dictionary<uint, StatisticsPlayer> players = pTurns[turn];
		if (!players.ContainsKey(id.value.Value))
		{
			if (!create)
				return null;
			players[id.value.Value] = new StatisticsPlayer(turn, id);
		}
		return players[id.value.Value];
	}

	/// <summary>
	/// A null result is ignored. Otherwise it goes into the record of that turn and player, which
	/// is created if it does not exist.
	/// </summary>
	public void addOrderResult(int turnCount, PlayerId id, OrderResult result)
	{
		if (result == null)
			return;
		StatisticsPlayer stat = statFor(turnCount, id, true);
		if (stat != null)
			stat.addOrderResult(result);
	}

	public void addBattleStats(int turnCount, PlayerId id, RegionId regionId, BattleStats stats)
	{
		// Battles without combat rounds are dropped, so this method only stores battles that have
		// at least one round.
		if (stats == null || stats.combatRounds == null || stats.combatRounds.Length == 0)
			return;
		StatisticsPlayer stat = statFor(turnCount, id, true);
		if (stat != null)
			stat.addBattleStats(regionId, stats);
	}

	public void updatePlayer(Player player, int turnCount)
	{
		if (player == null)
			return;
		// Called for the end-of-turn snapshot: it copies the player's current state into that
		// turn's record.
		StatisticsPlayer stat = statFor(turnCount, player.id, true);
		if (stat != null)
			stat.update(player);
	}

	public StatisticsPlayer statForPlayerId(int turnCount, PlayerId id)
	{
		// Read-only lookup: null when the turn or the player has no record.
		return statFor(turnCount, id, false);
	}

	//  The player's records of every turn from fromTurn on
	protected List<StatisticsPlayer> statsFrom(int fromTurn, PlayerId id)
	{
		List<StatisticsPlayer> stats = new List<StatisticsPlayer>();
		// Example: with turns 1 to 5 recorded and fromTurn 3, this gives the player's records for
		// turns 3, 4 and 5, skipping any turn the player has no record in.
		foreach (int turn in pTurns.Keys)
		{
			if (turn < fromTurn)
				continue;
			StatisticsPlayer stat = statFor(turn, id, false);
			if (stat != null)
				stats.Add(stat);
		}
		return stats;
	}
	#endregion

	#region Orders
	/// <summary>
	/// Looks at a single turn, not a range. The array is empty when there is no record.
	/// </summary>
	public OrderResult[] ordersForType(int turnCount, PlayerId id, OrderType orderType)
	{
		List<OrderResult> results = new List<OrderResult>();
		StatisticsPlayer stat = statFor(turnCount, id, false);
		if (stat != null)
		{
			foreach (OrderResult result in stat.orderResults())
			{
				if (result.orderType == orderType)
					results.Add(result);
			}
		}
		return results.ToArray();
	}

	//  The player's order results of every turn from fromTurn on
	protected List<OrderResult> resultsFrom(int fromTurn, PlayerId id)
	{
		List<OrderResult> results = new List<OrderResult>();
		foreach (StatisticsPlayer stat in statsFrom(fromTurn, id))
			results.AddRange(stat.orderResults());
		return results;
	}

	public int nbOrdersForType(int fromTurn, PlayerId id, OrderType orderType)
	{
		// Counts matching results over every recorded turn from fromTurn on.
		return resultsFrom(fromTurn, id).FindAll(result => result.orderType == orderType).Count;
	}

	public int orderTreasurySpent(int fromTurn, PlayerId id, OrderType orderType)
	{
		ulong spent = 0;
		foreach (OrderResult result in resultsFrom(fromTurn, id))
		{
			if (result.orderType == orderType)
				spent += result.treasurySpent;
		}
		// The ulong sum cannot wrap in practice; a total of 3,000,000,000 comes back as
		// 2147483647.
		return (int)System.Math.Min(spent, (ulong)int.MaxValue);
	}

	public int treasurySpent(int fromTurn, PlayerId id)
	{
		ulong spent = 0;
		foreach (OrderResult result in resultsFrom(fromTurn, id))
			spent += result.treasurySpent;
		return (int)System.Math.Min(spent, (ulong)int.MaxValue);
	}
	#endregion

	#region Economic help
	protected List<OrderResult> ecoHelps(int turnCount, PlayerId id, RegionId regionId)
	{
		// Economic help results of a single turn whose destination region matches regionId.
		List<OrderResult> helps = new List<OrderResult>();
		foreach (OrderResult result in ordersForType(turnCount, id, OrderType.EconomicHelp))
		{
			if (Order.sameId(result.destinationRegion, regionId))
				helps.Add(result);
		}
		return helps;
	}

	public bool ecoHelped(int turnCount, PlayerId id, RegionId regionId)
	{
		return ecoHelps(turnCount, id, regionId).Count > 0;
	}

	public int totalRegionEconomicHelpCashAmount(int turnCount, PlayerId id, Region region)
	{
		if (region == null)
			return 0;
		ulong amount = 0;
		foreach (OrderResult result in ecoHelps(turnCount, id, region.id))
			amount += result.treasurySpent;
		return (int)System.Math.Min(amount, (ulong)int.MaxValue);
	}

	public uint totalRegionEconomicHelpUnitAmount(int turnCount, PlayerId id, Region region)
	{
		if (region == null)
			return 0;
		// Adds up the unit life points of the matching helps, with no cap.
		uint lifePoints = 0;
		foreach (OrderResult result in ecoHelps(turnCount, id, region.id))
			lifePoints += result.unitLifePoints;
		return lifePoints;
	}
	#endregion

	#region Battles
	public BattleStats statsForAttackedRegion(int turnCount, PlayerId id, RegionId regionId)
	{
		StatisticsPlayer stat = statFor(turnCount, id, false);
		// Null when there is no record for that turn and player, or when the record has no battle
		// for the region.
		return stat == null ? null : stat.battleForRegion(regionId);
	}

	public RegionId[] attackedRegionId(int turnCount, PlayerId id)
	{
		StatisticsPlayer stat = statFor(turnCount, id, false);
		RegionId[] regions = stat == null ? null : stat.attackedRegions();
		// An empty array is turned into null, so callers only need a null check.
		return regions == null || regions.Length == 0 ? null : regions;
	}

	//  Battles of the turn the player fought, attacking or defending one of its regions
	public int nbBattle(int turnCount, PlayerId id)
	{
		// Scans the records of every player for that turn. A battle counts when it sits in this
		// player's own record, or when its first-round defender nation is this player's nation. A
		// single battle adds at most one.
		if (!pTurns.ContainsKey(turnCount) || id == null || !id.valid())
			return 0;
		Player player = id.toPlayer();
		NationId nationId = player == null ? null : player.nationId;
		int count = 0;
		foreach (KeyValuePair<uint, StatisticsPlayer> pair in pTurns[turnCount])
		{
			foreach (BattleStats stats in pair.Value.battles())
			{
				if (pair.Key == id.value.Value || Order.sameId(stats.defenderRegionNationForRound(stats.firstBattleRound()), nationId))
					count++;
			}
		}
		return count;
	}

	public int attackerLifePointsLost(int fromTurn, PlayerId id, UnitType unitType)
	{
		uint lost = 0;
		// Only battles stored in this player's own records count, and each adds the attacker's
		// losses of the given unit type.
		foreach (StatisticsPlayer stat in statsFrom(fromTurn, id))
		{
			foreach (BattleStats stats in stat.battles())
				lost += stats.totalAttackerUnitLost(unitType);
		}
		return (int)lost;
	}

	public int defenderLifePointsLost(int fromTurn, PlayerId id, UnitType unitType)
	{
		uint lost = 0;
		// Same battles as attackerLifePointsLost, but this sums the defender's losses in them.
		foreach (StatisticsPlayer stat in statsFrom(fromTurn, id))
		{
			foreach (BattleStats stats in stat.battles())
				lost += stats.totalDefenderUnitLost(unitType);
		}
		return (int)lost;
	}

	//  Life points lost in the battles fought for the player's regions: by its own units (defender) or by the attackers
	public int defenseLifePointsLost(int fromTurn, PlayerId id, UnitType unitType, bool defender)
	{
		// The player's nation is needed to match defenders. If the player cannot be found, every
		// turn is skipped and the result is 0.
		Player player = id == null || !id.valid() ? null : id.toPlayer();
		uint lost = 0;
		foreach (KeyValuePair<int, Dictionary<uint, StatisticsPlayer>> turn in pTurns)
		{
			if (turn.Key < fromTurn || player == null)
				continue;
			// Unlike the two methods above, this reads the battles recorded for every player,
			// because the defender of the player's region is found in the attacker's record.
			foreach (StatisticsPlayer stat in turn.Value.Values)
			{
				foreach (BattleStats stats in stat.battles())
				{
					if (Order.sameId(stats.defenderRegionNationForRound(stats.firstBattleRound()), player.nationId))
						lost += defender ? stats.totalDefenderUnitLost(unitType) : stats.totalAttackerUnitLost(unitType);
				}
			}
		}
		return (int)lost;
	}
	#endregion

	#region Log
	public string logStr(int fromTurn, PlayerId id)
	{
		// Builds one block per turn from fromTurn on: a snapshot line, the orders grouped by type
		// with their count and total spend, then one line per battle.
		StringBuilder sb = new StringBuilder();
		Player player = id == null ? null : id.toPlayer();
		sb.AppendFormat("Statistics of {0}", player == null ? "player " + id : player.name);
		foreach (StatisticsPlayer stat in statsFrom(fromTurn, id))
		{
			sb.AppendFormat("\n\nTurn {0}", stat.turn);
			if (pCurrentScenario != null)
				sb.AppendFormat(" ({0} {1})", pCurrentScenario.turn2Season(stat.turn), pCurrentScenario.turn2Year(stat.turn));
			sb.AppendFormat("\n  Treasury {0}  Victory points {1}  Regions {2}  Score {3}", stat.treasury, stat.pvScore, stat.regionCount, stat.score);

			Dictionary<OrderType, int> counts = new Dictionary<OrderType, int>();
			ulong spent = 0;
			foreach (OrderResult result in stat.orderResults())
			{
				// Counts each order type seen in this turn's results, starting at 1 the first time
				// a type appears.
				counts[result.orderType] = counts.ContainsKey(result.orderType) ? counts[result.orderType] + 1 : 1;
				spent += result.treasurySpent;
			}
			sb.AppendFormat("\n  Orders:");
			foreach (KeyValuePair<OrderType, int> pair in counts)
				sb.AppendFormat(" {0} x{1}", pair.Key, pair.Value);
			sb.AppendFormat("  Treasury spent {0}", spent);

			foreach (BattleStats stats in stat.battles())
			{
				Region region = stats.region == null ? null : stats.region.toRegion();
				// If the region id does not resolve to a region, the battle line shows the id
				// itself instead of the region name.
				sb.AppendFormat("\n  Battle for {0}: {1} (rounds {2}) army {3} (-{4}) navy {5} (-{6}), defender lost army {7} navy {8}",
					region == null ? stats.region.ToString() : region.name,
					stats.attackerWonLastBattle() ? "won" : "lost",
					stats.combatRounds.Length,
					stats.totalAttackerUnit(UnitType.Army), stats.totalAttackerUnitLost(UnitType.Army),
					stats.totalAttackerUnit(UnitType.Navy), stats.totalAttackerUnitLost(UnitType.Navy),
					stats.totalDefenderUnitLost(UnitType.Army), stats.totalDefenderUnitLost(UnitType.Navy));
			}
		}
		return sb.ToString();
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		// The turn numbers and player ids become strings because they serve as keys of a JSON
		// object.
		Dictionary<string, object> turnsParser = new Dictionary<string, object>();
		foreach (KeyValuePair<int, Dictionary<uint, StatisticsPlayer>> turn in pTurns)
		{
			Dictionary<string, object> playersParser = new Dictionary<string, object>();
			foreach (KeyValuePair<uint, StatisticsPlayer> pair in turn.Value)
				playersParser[pair.Key.ToString()] = pair.Value.toDictionary();
			turnsParser[turn.Key.ToString()] = playersParser;
		}
		Dictionary<string, object> parser = new Dictionary<string, object>();
		parser["turns"] = turnsParser;
		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		// Existing records are dropped first, so loading replaces everything. A null dictionary,
		// or one with no "turns", leaves the manager empty.
		pTurns = new SortedDictionary<int, Dictionary<uint, StatisticsPlayer>>();
		Dictionary<string, object> turnsParser = parser == null || !parser.ContainsKey("turns") ? null : parser["turns"] as Dictionary<string, object>;
		if (turnsParser == null)
			return;
		foreach (KeyValuePair<string, object> turn in turnsParser)
		{
			int turnCount;
			Dictionary<string, object> playersParser = turn.Value as Dictionary<string, object>;
			// A turn whose key is not an integer, or whose value is not a dictionary, is skipped
			// whole.
			if (!int.TryParse(turn.Key, out turnCount) || playersParser == null)
				continue;
			foreach (KeyValuePair<string, object> pair in playersParser)
			{
				uint key;
				// A player key that is not an unsigned integer is skipped.
				if (!uint.TryParse(pair.Key, out key))
					continue;
				// Records are rebuilt through statFor, so loaded data uses the same keys as data
				// recorded during play.
				StatisticsPlayer stat = statFor(turnCount, (PlayerId)key, true);
				stat.fromDictionary(pair.Value as Dictionary<string, object>);
			}
		}
		Debugger.Log("Statistics loaded for " + pTurns.Count + " turn(s)");
	}
	#endregion
}
