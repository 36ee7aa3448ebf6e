/*
 * Records one player's statistics for one turn and round-trips them through a plain dictionary.
 * Order results are appended as orders run. Battle stats are keyed by region id, and a separate
 * list keeps the order in which regions were first attacked. update copies the end-of-turn figures
 * from the player, its nation and the game controller's region list. fromDictionary replaces all
 * recorded data and rebuilds the battles through addBattleStats, so loaded data obeys the same
 * keying rules as live recording.
 */
using System.Collections.Generic;

/*
 * One player's statistics for one turn: the results of the orders given that turn, the battles the
 * player fought as attacker (one BattleStats per attacked region) and, once the turn has ended, a
 * snapshot of the player's nation (treasury, victory points, regions held, score).
 * Saved as { "turn", "playerId", "nationId", "treasury", "pvScore", "regionCount", "score",
 *            "orders": [ result ], "battles": { "<regionId>": battleStats } }.
 */
public class StatisticsPlayer
{
	#region Fields
	protected List<OrderResult> pOrderResults;
	/// <summary>
	/// Holds each key of pBattles exactly once, in order of first attack. battles(),
	/// attackedRegions(), regionGained() and toDictionary all walk this list, so they share that
	/// order.
	/// </summary>
	protected List<uint> pBattleRegions;
	protected Dictionary<uint, BattleStats> pBattles;
	#endregion

	public StatisticsPlayer(int turn, PlayerId playerId)
	{
		this.turn = turn;
		this.playerId = playerId;
		// Stays at noID until update or fromDictionary sets a nation.
		nationId = (NationId)TallenorId.noID;
		pOrderResults = new List<OrderResult>();
		pBattleRegions = new List<uint>();
		pBattles = new Dictionary<uint, BattleStats>();
	}

	#region Properties
	public int turn { get; protected set; }
	public PlayerId playerId { get; protected set; }
	public NationId nationId { get; protected set; }
	public ulong treasury { get; protected set; }
	public int pvScore { get; protected set; }
	public int regionCount { get; protected set; }
	public int score { get; protected set; }
	#endregion

	#region Records
	public void addOrderResult(OrderResult result)
	{
		if (result != null)
			pOrderResults.Add(result);
	}

	public void addBattleStats(RegionId regionId, BattleStats stats)
	{
		if (regionId == null || !regionId.valid() || stats == null)
			return;
		// A repeated region keeps its first position but takes the newest stats. For example,
		// adding regions 7, 3 and then 7 again gives the order 7, 3, with the second stats stored
		// for 7.
		uint key = regionId.value.Value;
		if (!pBattles.ContainsKey(key))
			pBattleRegions.Add(key);
		pBattles[key] = stats;
	}

	//  Snapshot of the player's nation at the end of the turn
	public void update(Player player)
	{
		if (player == null)
			return;
		nationId = player.nationId;
		score = player.score;
		// Without a valid nation, treasury and pvScore keep whatever values they held before.
		Nation nation = player.nationId.valid() ? player.nationId.toNation() : null;
		if (nation != null)
		{
			treasury = nation.treasury;
			pvScore = nation.pvScore;
		}
		RegionList regions = MonoSingleton<GameController>.Instance.regions;
		// regionCount is 0 when the controller has no region list or the player's nation id is
		// invalid.
		RegionId[] owned = regions == null || !player.nationId.valid() ? null : regions.regionsForNation(player.nationId);
		regionCount = owned == null ? 0 : owned.Length;
	}
	#endregion

	#region Queries
	public OrderResult[] orderResults()
	{
		return pOrderResults.ToArray();
	}

	public BattleStats[] battles()
	{
		List<BattleStats> list = new List<BattleStats>();
		foreach (uint key in pBattleRegions)
			list.Add(pBattles[key]);
		return list.ToArray();
	}

	public BattleStats battleForRegion(RegionId regionId)
	{
		if (regionId == null || !regionId.valid() || !pBattles.ContainsKey(regionId.value.Value))
			return null;
		return pBattles[regionId.value.Value];
	}

	public RegionId[] attackedRegions()
	{
		List<RegionId> regions = new List<RegionId>();
		foreach (uint key in pBattleRegions)
			regions.Add((RegionId)key);
		return regions.ToArray();
	}

	//  Regions taken in battle during the turn
	public RegionId[] regionGained()
	{
		List<RegionId> regions = new List<RegionId>();
		foreach (uint key in pBattleRegions)
		{
			// Only regions whose stats report a win for the attacker in the last battle are
			// listed.
			if (pBattles[key].attackerWonLastBattle())
				regions.Add((RegionId)key);
		}
		return regions.ToArray();
	}

	public uint attackerLifePointsLost(UnitType unitType, RegionId region)
	{
		BattleStats stats = battleForRegion(region);
		// A null, invalid or never-attacked region yields 0.
		return stats == null ? 0 : stats.totalAttackerUnitLost(unitType);
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		parser["turn"] = turn;
		if (playerId != null && playerId.valid())
			parser["playerId"] = playerId.value;
		if (nationId != null && nationId.valid())
			parser["nationId"] = nationId.value;
		parser["treasury"] = treasury;
		parser["pvScore"] = pvScore;
		parser["regionCount"] = regionCount;
		parser["score"] = score;

		List<object> ordersParser = new List<object>();
		foreach (OrderResult result in pOrderResults)
			ordersParser.Add(result.toDictionary());
		parser["orders"] = ordersParser;

		Dictionary<string, object> battlesParser = new Dictionary<string, object>();
		// Each key is the region id written as a decimal string, so fromDictionary must parse it
		// back to uint.
		foreach (uint key in pBattleRegions)
			battlesParser[key.ToString()] = pBattles[key].toDictionary();
		parser["battles"] = battlesParser;
		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
			return;
		turn = ParserUtil.getInt32FromDict(parser, "turn", turn);
		playerId = ParserUtil.getPlayerIdFromDict(parser, "playerId", playerId);
		// Unlike playerId and turn, every field from here on resets to its default when its key is
		// absent, instead of keeping the previous value.
		nationId = ParserUtil.getNationIdFromDict(parser, "nationId", (NationId)TallenorId.noID);
		treasury = ParserUtil.getUInt64FromDict(parser, "treasury", 0);
		pvScore = ParserUtil.getInt32FromDict(parser, "pvScore", 0);
		regionCount = ParserUtil.getInt32FromDict(parser, "regionCount", 0);
		score = ParserUtil.getInt32FromDict(parser, "score", 0);

		// Results and battles are replaced, not merged. A result that OrderResult.create returns
		// as null is dropped by addOrderResult.
		pOrderResults = new List<OrderResult>();
		List<object> ordersParser = parser.ContainsKey("orders") ? parser["orders"] as List<object> : null;
		if (ordersParser != null)
		{
			foreach (object resultParser in ordersParser)
				addOrderResult(OrderResult.create(resultParser as Dictionary<string, object>));
		}

		pBattleRegions = new List<uint>();
		pBattles = new Dictionary<uint, BattleStats>();
		Dictionary<string, object> battlesParser = parser.ContainsKey("battles") ? parser["battles"] as Dictionary<string, object> : null;
		if (battlesParser != null)
		{
			foreach (KeyValuePair<string, object> pair in battlesParser)
			{
				uint key;
				// Keys that do not parse as uint are skipped. Each BattleStats is built with this
				// player's ids before its own fields are loaded.
				if (!uint.TryParse(pair.Key, out key))
					continue;
				BattleStats stats = new BattleStats(playerId, nationId, (RegionId)key);
				stats.fromDictionary(pair.Value as Dictionary<string, object>);
				addBattleStats((RegionId)key, stats);
			}
		}
	}
	#endregion
}
