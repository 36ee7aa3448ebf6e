/*
 * Keeps one UnitStats per unit type in a dictionary keyed by that type. The constructor seeds it
 * from the units given, and every reader and writer below looks the type up through stats(). For a
 * type the group never had, readers return 0 and writers do nothing, so callers need no presence
 * check. The header values are plain auto-properties, set by the constructor or by fromDictionary,
 * which rebuilds the whole record from the map that toDictionary produces.
 */
using System.Collections.Generic;

/*
 * The record of one unit offense group on a battlefield: where it came from, the round it entered,
 * and for each unit type a UnitStats with its initial life points and morale, what it lost (in attack,
 * in defense, missing), what it killed, what retreated home and what settled in the conquered region.
 * The group's id is the round it entered the battlefield.
 */
public class UnitOffenseGroupInfos
{
	#region Fields
	/// <summary>
	/// Keyed by unit type: if two units of the same type are given to the constructor, only the
	/// last one's stats are kept.
	/// </summary>
	protected Dictionary<UnitType, UnitStats> pStats;
	#endregion

	#region Constructors
	public UnitOffenseGroupInfos(int roundEnterBattlefield, Unit[] units, RegionId fromRegionId)
	{
		this.roundEnterBattlefield = roundEnterBattlefield;
		// id starts equal to the entry round, but both stay settable on their own afterwards.
		id = roundEnterBattlefield;
		this.fromRegionId = fromRegionId;
		fromNationId = (NationId)TallenorId.noID;
		invasion = false;
		landed = false;
		// Two is only the starting capacity, and the dictionary grows if more types are added.
		pStats = new Dictionary<UnitType, UnitStats>(2);

		int len = units == null ? 0 : units.Length;
		for (int i = 0; i < len; i++)
		{
			if (units[i] == null)
				continue;
			pStats[units[i].type] = new UnitStats(units[i]);
			// The nation comes from the first non-null unit; later units don't change it, even
			// when their nation differs.
			if (!fromNationId.valid())
				fromNationId = units[i].nationId;
		}
	}
	#endregion

	#region Properties
	public int id { get; set; }
	public int roundEnterBattlefield { get; set; }
	public RegionId fromRegionId { get; set; }
	public NationId fromNationId { get; set; }
	public bool invasion { get; set; }
	public bool landed { get; set; }

	public UnitType[] types
	{
		// Returns a fresh array on each call, in the dictionary's enumeration order, so editing it
		// does not change the group.
		get { return new List<UnitType>(pStats.Keys).ToArray(); }
	}

	//  Every life point of the group was lost: nothing retreated, nothing settled
	public bool annihilated
	{
		get
		{
			foreach (KeyValuePair<UnitType, UnitStats> pair in pStats)
			{
				// Types that started with 0 life points are skipped. If every type is skipped, or
				// the group has no types, the result is true. Example: 5 initial and 5 lost, plus
				// another type with 0 initial, gives true; 5 initial and 4 lost gives false.
				if (pair.Value.unitLifePointsInitial == 0)
					continue;
				if (pair.Value.unitLifePointsLost < pair.Value.unitLifePointsInitial)
					return false;
			}
			return true;
		}
	}
	#endregion

	#region Readers
	protected UnitStats stats(UnitType unitType)
	{
		return pStats.ContainsKey(unitType) ? pStats[unitType] : null;
	}

	public uint lifepointsInitial(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitLifePointsInitial;
	}

	public uint moralInitial(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitMoralInitial;
	}

	public uint lifepointsLost(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitLifePointsLost;
	}

	public uint lifepointsLostInAttack(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitLifePointsLostInAttack;
	}

	public uint lifepointsLostInDefense(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitLifePointsLostInDefense;
	}

	public uint lifepointsLostMIA(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitLifePointsLostMIA;
	}

	public uint lifepointsRetreated(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitLifePointsRetreated;
	}

	public uint lifepointsInColony(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitLifePointsInColony;
	}

	public uint moralLost(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitMoralPointsLost;
	}

	/// <summary>
	/// Reads the opponent total kept in UnitStats itself; it is not summed here from the attack and
	/// defense totals.
	/// </summary>
	public uint unitKilled(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitOpponentLifePointsKilled;
	}

	public uint unitKilledInAttack(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitOpponentLifePointsKilledInAttack;
	}

	public uint unitKilledInDefense(UnitType unitType)
	{
		UnitStats s = stats(unitType);
		return s == null ? 0 : s.unitOpponentLifePointsKilledInDefense;
	}
	#endregion

	#region Writers
	/// <summary>
	/// Writers add to running totals, so repeated calls for one type accumulate. Example: killing 3
	/// and then 4 in attack records 7.
	/// </summary>
	public void unitKilledInAttack(UnitType type, uint lifePointsKilled)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitOpponentLifePointsKilledInAttack += lifePointsKilled;
	}

	public void unitKilledInDefense(UnitType type, uint lifePointsKilled)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitOpponentLifePointsKilledInDefense += lifePointsKilled;
	}

	public void unitLostInAttack(UnitType type, uint lifePointsLost)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitLifePointsLostInAttack += lifePointsLost;
	}

	public void unitLostInDefense(UnitType type, uint lifePointsLost)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitLifePointsLostInDefense += lifePointsLost;
	}

	public void unitMIA(UnitType type, uint lifePointsMIA)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitLifePointsLostMIA += lifePointsMIA;
	}

	public void unitRetreated(UnitType type, uint lifePointsRetreated)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitLifePointsRetreated += lifePointsRetreated;
	}

	public void unitInColony(UnitType type, uint lifepointsInColony)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitLifePointsInColony += lifepointsInColony;
	}

	public void demoralise(UnitType type, uint moralPointsLost)
	{
		UnitStats s = stats(type);
		if (s != null)
			s.unitMoralPointsLost += moralPointsLost;
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		// id and the entry round are always written. The ids are written only when valid, and the
		// flags only when true, so a reader must default missing keys to noID and false, as
		// fromDictionary does.
		parser["id"] = id;
		parser["roundEnterBattlefield"] = roundEnterBattlefield;
		if (fromRegionId != null && fromRegionId.valid())
			parser["fromRegionId"] = fromRegionId.value;
		if (fromNationId != null && fromNationId.valid())
			parser["fromNationId"] = fromNationId.value;
		if (invasion)
			parser["invasion"] = invasion;
		if (landed)
			parser["landed"] = landed;
		Dictionary<string, object> unitsParser = new Dictionary<string, object>();
		foreach (KeyValuePair<UnitType, UnitStats> pair in pStats)
			unitsParser[LocalTypes.unitType2Int(pair.Key).ToString()] = pair.Value.toDictionary();
		parser["units"] = unitsParser;
		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
			return;
		id = ParserUtil.getInt32FromDict(parser, "id", 0);
		// A missing entry round falls back to the id just read, which matches the constructor,
		// where both are equal.
		roundEnterBattlefield = ParserUtil.getInt32FromDict(parser, "roundEnterBattlefield", id);
		fromRegionId = ParserUtil.getRegionIdFromDict(parser, "fromRegionId", (RegionId)TallenorId.noID);
		fromNationId = ParserUtil.getNationIdFromDict(parser, "fromNationId", (NationId)TallenorId.noID);
		invasion = ParserUtil.getBooleanFromDict(parser, "invasion", false);
		landed = ParserUtil.getBooleanFromDict(parser, "landed", false);
		// The stats are rebuilt from scratch, so any type held before this call is dropped, even
		// when "units" is missing.
		pStats = new Dictionary<UnitType, UnitStats>(2);
		Dictionary<string, object> unitsParser = parser.ContainsKey("units") ? parser["units"] as Dictionary<string, object> : null;
		if (unitsParser == null)
			return;
		foreach (KeyValuePair<string, object> pair in unitsParser)
		{
			int typeValue;
			// Keys that don't parse as integers are skipped; this parse reverses the ToString in
			// toDictionary.
			if (!int.TryParse(pair.Key, out typeValue))
				continue;
			// Built with a null unit and then filled from its entry. An entry that isn't a map
			// reaches fromDictionary as null.
			UnitStats s = new UnitStats(null);
			s.fromDictionary(pair.Value as Dictionary<string, object>);
			pStats[LocalTypes.int2UnitType(typeValue)] = s;
		}
	}
	#endregion
}
