/*
 * Records the running figures of a battle round and works out its outcome from them. Callers add
 * unit counts and losses per UnitType, set morale before morale lost, and register each unit
 * offense group. Each group's victory points live in two maps keyed by group id, one per side,
 * created on first use. The win, draw and retreat flags are set from outside; attackerWin,
 * defenderWin, hasWinner and battleEnded only combine them. toDictionary writes the values that
 * differ from their defaults, and fromDictionary reads the counters, flags and nation back, using
 * defaults for anything absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class BattlefieldRoundStats
{
  /// <summary>
  /// Per-side, per-unit-type counters. reset sets them all to zero, and after that they change only
  /// through the add and set methods below or through fromDictionary.
  /// </summary>
  protected uint totalAttackerArmyLost;
  protected uint totalDefenderArmyLost;
  protected uint totalArmyAttacker;
  protected uint totalArmyDefender;
  protected uint totalAttackerNavyLost;
  protected uint totalDefenderNavyLost;
  protected uint totalNavyAttacker;
  protected uint totalNavyDefender;
  protected uint totalDefenderArmyMoral;
  protected uint totalDefenderNavyMoral;
  protected uint totalDefenderArmyMoralLost;
  protected uint totalDefenderNavyMoralLost;
  protected uint totalAttackerArmyMoral;
  protected uint totalAttackerNavyMoral;
  protected uint totalAttackerArmyMoralLost;
  protected uint totalAttackerNavyMoralLost;

  public BattlefieldRoundStats()
  {
    this.reset();
  }

  /// <summary>
  /// Victory points per unit offense group id. The map is null until the first set or add call, and
  /// reset sets it back to null, so readers treat null as "no groups".
  /// </summary>
  protected Dictionary<int, int> pAttackerVP { get; set; }

  protected Dictionary<int, int> pDefenderVP { get; set; }

  public bool attackerRetreat { get; set; }

  public bool attackerWinNaval { get; set; }

  public bool attackerWinGround { get; set; }

  public bool defenderRetreat { get; set; }

  public bool defenderWinNaval { get; set; }

  public bool defenderWinGround { get; set; }

  public bool draw { get; set; }

  public bool moralVictory { get; set; }

  public NationId defenderNation { get; set; }

  /// <summary>
  /// Simply the negation of attackerWin, so it is true whenever the attacker has not won. That
  /// includes a round with no flag set yet and a round marked as a draw.
  /// </summary>
  public bool defenderWin
  {
    get
    {
      return !this.attackerWin;
    }
  }

  /// <summary>
  /// The attacker wins only if it has not retreated, holds at least one of the naval or ground win
  /// flags, and the round is not a draw. For example, attackerWinGround true with draw true gives
  /// false, which makes defenderWin true.
  /// </summary>
  public bool attackerWin
  {
    get
    {
      if (this.attackerRetreat)
        return false;
      if (!this.attackerWinNaval && !this.attackerWinGround)
        return false;
      return !this.draw;
    }
  }

  /// <summary>
  /// True when any retreat or win flag is set on either side. A draw alone does not count, which is
  /// why battleEnded checks draw separately.
  /// </summary>
  public bool hasWinner
  {
    get
    {
      return this.attackerRetreat || this.attackerWinNaval || (this.attackerWinGround || this.defenderRetreat) || (this.defenderWinNaval || this.defenderWinGround);
    }
  }

  public bool battleEnded
  {
    get
    {
      return this.hasWinner || this.draw;
    }
  }

  /// <summary>
  /// Returns every counter and flag to zero or false and drops both VP maps. defenderNation is left
  /// as it is. The constructor relies on this method for the initial values.
  /// </summary>
  public void reset()
  {
    this.totalAttackerArmyLost = 0U;
    this.totalDefenderArmyLost = 0U;
    this.totalArmyAttacker = 0U;
    this.totalArmyDefender = 0U;
    this.totalAttackerNavyLost = 0U;
    this.totalDefenderNavyLost = 0U;
    this.totalNavyAttacker = 0U;
    this.totalNavyDefender = 0U;
    this.totalDefenderArmyMoral = 0U;
    this.totalDefenderNavyMoral = 0U;
    this.totalDefenderArmyMoralLost = 0U;
    this.totalDefenderNavyMoralLost = 0U;
    this.totalAttackerArmyMoral = 0U;
    this.totalAttackerNavyMoral = 0U;
    this.totalAttackerArmyMoralLost = 0U;
    this.totalAttackerNavyMoralLost = 0U;
    this.attackerRetreat = false;
    this.attackerWinNaval = false;
    this.attackerWinGround = false;
    this.defenderRetreat = false;
    this.defenderWinNaval = false;
    this.defenderWinGround = false;
    this.moralVictory = false;
    this.draw = false;
    this.pAttackerVP = null;
    this.pDefenderVP = null;
  }

  /// <summary>
  /// Registers the group on both sides with zero points, overwriting any points it already held.
  /// After this call, unitOffenseGroupFought reports true for the id.
  /// </summary>
  public void newUnitOffenseGroupInBattle(int uOGId)
  {
    Debugger.Log("newUnitOffenseGroupInBattle " + uOGId, Debugger.ColorLogType.cyan, false, false);
    this.setAttackerVP(uOGId, 0);
    this.setDefenderVP(uOGId, 0);
  }

  /// <summary>
  /// Overwrites the group's points instead of adding to them, and creates the map on first use.
  /// </summary>
  public void setAttackerVP(int unitOffenseGroupId, int vP)
  {
    if (this.pAttackerVP == null)
      this.pAttackerVP = new Dictionary<int, int>();
    this.pAttackerVP[unitOffenseGroupId] = vP;
    Debugger.Log("setAttackerVP " + unitOffenseGroupId + " Count = " + this.pAttackerVP.Count, Debugger.ColorLogType.cyan, false, false);
  }

  /// <summary>
  /// Adds vP to an existing entry, or creates the entry with vP. A negative vP lowers the total,
  /// which is how removeAttackerVP works.
  /// </summary>
  public void addAttackerVP(int unitOffenseGroupId, int vP)
  {
    if (this.pAttackerVP == null)
      this.pAttackerVP = new Dictionary<int, int>();
    if (this.pAttackerVP.ContainsKey(unitOffenseGroupId))
      this.pAttackerVP[unitOffenseGroupId] += vP;
    else
      this.pAttackerVP[unitOffenseGroupId] = vP;
  }

  /// <summary>
  /// Adds the negated amount, so a group's points can fall below zero. For example, 5 points
  /// followed by a removal of 8 leaves -3.
  /// </summary>
  public void removeAttackerVP(int unitOffenseGroupId, int vP)
  {
    this.addAttackerVP(unitOffenseGroupId, -vP);
  }

  /// <summary>
  /// Works like setAttackerVP on the defender's map, without the log line.
  /// </summary>
  public void setDefenderVP(int unitOffenseGroupId, int vP)
  {
    if (this.pDefenderVP == null)
      this.pDefenderVP = new Dictionary<int, int>();
    this.pDefenderVP[unitOffenseGroupId] = vP;
  }

  public void addDefenderVP(int unitOffenseGroupId, int vP)
  {
    if (this.pDefenderVP == null)
      this.pDefenderVP = new Dictionary<int, int>();
    if (this.pDefenderVP.ContainsKey(unitOffenseGroupId))
      this.pDefenderVP[unitOffenseGroupId] += vP;
    else
      this.pDefenderVP[unitOffenseGroupId] = vP;
  }

  public void removeDefenderVP(int unitOffenseGroupId, int vP)
  {
    this.addDefenderVP(unitOffenseGroupId, -vP);
  }

  /// <summary>
  /// Sums the points of all groups, or returns 0 when no map exists. For example, entries {3: 5, 7:
  /// -2} give 3.
  /// </summary>
  public int attackerVP
  {
    get
    {
      if (this.pAttackerVP == null)
        return 0;
      int total = 0;
      using (Dictionary<int, int>.Enumerator enumerator = this.pAttackerVP.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          KeyValuePair<int, int> current = enumerator.Current;
          total += current.Value;
        }
      }
      return total;
    }
  }

  public int defenderVP
  {
    get
    {
      if (this.pDefenderVP == null)
        return 0;
      int total = 0;
      using (Dictionary<int, int>.Enumerator enumerator = this.pDefenderVP.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          KeyValuePair<int, int> current = enumerator.Current;
          total += current.Value;
        }
      }
      return total;
    }
  }

  /// <summary>
  /// Returns 0 both for an unregistered group and for a group registered with zero points, so it
  /// cannot tell them apart. Use unitOffenseGroupFought to make that distinction.
  /// </summary>
  public int attackerVPForUnitOffenseGroup(int uOGId)
  {
    if (this.pAttackerVP == null || !this.pAttackerVP.ContainsKey(uOGId))
      return 0;
    return this.pAttackerVP[uOGId];
  }

  public int defenderVPForUnitOffenseGroup(int uOGId)
  {
    if (this.pDefenderVP == null || !this.pDefenderVP.ContainsKey(uOGId))
      return 0;
    return this.pDefenderVP[uOGId];
  }

  /// <summary>
  /// Only Army and Navy have counters. Any other type yields 0 here and in the matching getters
  /// below.
  /// </summary>
  public uint totalAttackerUnitLost(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalAttackerArmyLost;
    if (type == UnitType.Navy)
      return this.totalAttackerNavyLost;
    return 0;
  }

  public uint totalDefenderUnitLost(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalDefenderArmyLost;
    if (type == UnitType.Navy)
      return this.totalDefenderNavyLost;
    return 0;
  }

  public uint totalDefenderMoral(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalDefenderArmyMoral;
    if (type == UnitType.Navy)
      return this.totalDefenderNavyMoral;
    return 0;
  }

  public uint totalDefenderMoralLost(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalDefenderArmyMoralLost;
    if (type == UnitType.Navy)
      return this.totalDefenderNavyMoralLost;
    return 0;
  }

  public uint totalAttackerMoral(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalAttackerArmyMoral;
    if (type == UnitType.Navy)
      return this.totalAttackerNavyMoral;
    return 0;
  }

  public uint totalAttackerMoralLost(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalAttackerArmyMoralLost;
    if (type == UnitType.Navy)
      return this.totalAttackerNavyMoralLost;
    return 0;
  }

  public uint totalInAttack(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalArmyAttacker;
    if (type == UnitType.Navy)
      return this.totalNavyAttacker;
    return 0;
  }

  public uint totalInDefense(UnitType type)
  {
    if (type == UnitType.Army)
      return this.totalArmyDefender;
    if (type == UnitType.Navy)
      return this.totalNavyDefender;
    return 0;
  }

  /// <summary>
  /// Army adds to the army counter and Navy adds to the navy counter; any other type changes
  /// nothing. The other add and set methods follow the same pattern.
  /// </summary>
  public void addTotalAttackerKilled(UnitType type, uint killed)
  {
    if (type == UnitType.Army)
      this.totalAttackerArmyLost += killed;
    if (type != UnitType.Navy)
      return;
    this.totalAttackerNavyLost += killed;
  }

  public void addTotalDefenderKilled(UnitType type, uint killed)
  {
    if (type == UnitType.Army)
      this.totalDefenderArmyLost += killed;
    if (type != UnitType.Navy)
      return;
    this.totalDefenderNavyLost += killed;
  }

  public void addTotalInAttack(UnitType type, uint inAttack)
  {
    if (type == UnitType.Army)
      this.totalArmyAttacker += inAttack;
    if (type != UnitType.Navy)
      return;
    this.totalNavyAttacker += inAttack;
  }

  public void addTotalInDefense(UnitType type, uint inDefense)
  {
    if (type == UnitType.Army)
      this.totalArmyDefender += inDefense;
    if (type != UnitType.Navy)
      return;
    this.totalNavyDefender += inDefense;
  }

  public void setDefenderMoral(UnitType type, uint moral)
  {
    if (type == UnitType.Army)
      this.totalDefenderArmyMoral = moral;
    if (type != UnitType.Navy)
      return;
    this.totalDefenderNavyMoral = moral;
  }

  /// <summary>
  /// Stores the value SystemUtil.subConstraint computes from the stored morale and moralLost, not
  /// moralLost itself. So setDefenderMoral must be called first for that type. Changing the morale
  /// afterwards does not recompute this field.
  /// </summary>
  public void setDefenderMoralLost(UnitType type, uint moralLost)
  {
    if (type == UnitType.Army)
      this.totalDefenderArmyMoralLost = SystemUtil.subConstraint(this.totalDefenderArmyMoral, moralLost);
    if (type != UnitType.Navy)
      return;
    this.totalDefenderNavyMoralLost = SystemUtil.subConstraint(this.totalDefenderNavyMoral, moralLost);
  }

  public void setAttackerMoral(UnitType type, uint moral)
  {
    if (type == UnitType.Army)
      this.totalAttackerArmyMoral = moral;
    if (type != UnitType.Navy)
      return;
    this.totalAttackerNavyMoral = moral;
  }

  /// <summary>
  /// Same rule as the defender version: the attacker morale for the type must already be set when
  /// this runs.
  /// </summary>
  public void setAttackerMoralLost(UnitType type, uint moralLost)
  {
    if (type == UnitType.Army)
      this.totalAttackerArmyMoralLost = SystemUtil.subConstraint(this.totalAttackerArmyMoral, moralLost);
    if (type != UnitType.Navy)
      return;
    this.totalAttackerNavyMoralLost = SystemUtil.subConstraint(this.totalAttackerNavyMoral, moralLost);
  }

  /// <summary>
  /// Checks only the attacker map. Its keys come from newUnitOffenseGroupInBattle or any attacker
  /// VP call, so a group with only a defender entry is not reported.
  /// </summary>
  public bool unitOffenseGroupFought(int uOGId)
  {
    if (this.pAttackerVP != null)
      return this.pAttackerVP.ContainsKey(uOGId);
    return false;
  }

  /// <summary>
  /// Copies the attacker map's keys into a new array in dictionary enumeration order. Returns null,
  /// not an empty array, when no group was ever registered.
  /// </summary>
  public int[] unitOffenseGroupFoughtList()
  {
    if (this.pAttackerVP != null)
      return new List<int>(this.pAttackerVP.Keys).ToArray();
    return null;
  }

  /// <summary>
  /// Builds a sparse map that leaves out zero counters, false flags and an unset defender nation.
  /// fromDictionary turns each missing key back into the same default.
  /// </summary>
  public Dictionary<string, object> toDictionary()
  {
    Dictionary<string, object> parser = new Dictionary<string, object>(1);
    if (this.totalAttackerArmyLost != 0)
      parser["totalAttackerArmyLost"] = this.totalAttackerArmyLost;
    if (this.totalDefenderArmyLost != 0)
      parser["totalDefenderArmyLost"] = this.totalDefenderArmyLost;
    if (this.totalArmyAttacker != 0)
      parser["totalArmyAttacker"] = this.totalArmyAttacker;
    if (this.totalArmyDefender != 0)
      parser["totalArmyDefender"] = this.totalArmyDefender;
    if (this.totalAttackerNavyLost != 0)
      parser["totalAttackerNavyLost"] = this.totalAttackerNavyLost;
    if (this.totalDefenderNavyLost != 0)
      parser["totalDefenderNavyLost"] = this.totalDefenderNavyLost;
    if (this.totalNavyAttacker != 0)
      parser["totalNavyAttacker"] = this.totalNavyAttacker;
    if (this.totalNavyDefender != 0)
      parser["totalNavyDefender"] = this.totalNavyDefender;
    if (this.totalDefenderArmyMoral != 0)
      parser["totalDefenderArmyMoral"] = this.totalDefenderArmyMoral;
    if (this.totalDefenderNavyMoral != 0)
      parser["totalDefenderNavyMoral"] = this.totalDefenderNavyMoral;
    if (this.totalDefenderArmyMoralLost != 0)
      parser["totalDefenderArmyMoralLost"] = this.totalDefenderArmyMoralLost;
    if (this.totalDefenderNavyMoralLost != 0)
      parser["totalDefenderNavyMoralLost"] = this.totalDefenderNavyMoralLost;
    if (this.totalAttackerArmyMoral != 0)
      parser["totalAttackerArmyMoral"] = this.totalAttackerArmyMoral;
    if (this.totalAttackerNavyMoral != 0)
      parser["totalAttackerNavyMoral"] = this.totalAttackerNavyMoral;
    if (this.totalAttackerArmyMoralLost != 0)
      parser["totalAttackerArmyMoralLost"] = this.totalAttackerArmyMoralLost;
    if (this.totalAttackerNavyMoralLost != 0)
      parser["totalAttackerNavyMoralLost"] = this.totalAttackerNavyMoralLost;
    if (this.attackerRetreat)
      parser["attackerRetreat"] = this.attackerRetreat;
    if (this.attackerWinNaval)
      parser["attackerWinNaval"] = this.attackerWinNaval;
    if (this.attackerWinGround)
      parser["attackerWinGround"] = this.attackerWinGround;
    if (this.defenderRetreat)
      parser["defenderRetreat"] = this.defenderRetreat;
    if (this.defenderWinNaval)
      parser["defenderWinNaval"] = this.defenderWinNaval;
    if (this.defenderWinGround)
      parser["defenderWinGround"] = this.defenderWinGround;
    if (this.moralVictory)
      parser["moralVictory"] = this.moralVictory;
    if (this.draw)
      parser["draw"] = this.draw;
    // The nation is stored as its raw value, and only when it differs from TallenorId.noID.
    if (this.defenderNation != (NationId) TallenorId.noID)
      parser["defenderNation"] = this.defenderNation.value;
    // Each VP map is written as a nested string-keyed map, with group ids converted to strings. A
    // map that exists but is empty is still written.
    if (this.pAttackerVP != null)
    {
      Dictionary<string, object> vpParser = new Dictionary<string, object>(this.pAttackerVP.Count);
      using (Dictionary<int, int>.Enumerator enumerator = this.pAttackerVP.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          KeyValuePair<int, int> current = enumerator.Current;
          vpParser[current.Key.ToString()] = current.Value;
        }
      }
      parser["attackerVP"] = vpParser;
    }
    if (this.pDefenderVP != null)
    {
      Dictionary<string, object> vpParser = new Dictionary<string, object>(this.pDefenderVP.Count);
      using (Dictionary<int, int>.Enumerator enumerator = this.pDefenderVP.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          KeyValuePair<int, int> current = enumerator.Current;
          vpParser[current.Key.ToString()] = current.Value;
        }
      }
      parser["defenderVP"] = vpParser;
    }
    return parser;
  }

  /// <summary>
  /// A null parser leaves the object unchanged. Any key missing from the parser falls back to zero,
  /// false or TallenorId.noID, which matches what toDictionary leaves out. The attackerVP and
  /// defenderVP entries are not read, so the VP maps keep whatever they held before the call.
  /// </summary>
  public void fromDictionary(Dictionary<string, object> parser)
  {
    if (parser == null)
      return;
    // The morale-lost fields are read directly into storage and do not pass through subConstraint,
    // so the morale is not needed first on this path.
    this.totalAttackerArmyLost = ParserUtil.getUInt32FromDict(parser, "totalAttackerArmyLost", 0U);
    this.totalDefenderArmyLost = ParserUtil.getUInt32FromDict(parser, "totalDefenderArmyLost", 0U);
    this.totalArmyAttacker = ParserUtil.getUInt32FromDict(parser, "totalArmyAttacker", 0U);
    this.totalArmyDefender = ParserUtil.getUInt32FromDict(parser, "totalArmyDefender", 0U);
    this.totalAttackerNavyLost = ParserUtil.getUInt32FromDict(parser, "totalAttackerNavyLost", 0U);
    this.totalDefenderNavyLost = ParserUtil.getUInt32FromDict(parser, "totalDefenderNavyLost", 0U);
    this.totalNavyAttacker = ParserUtil.getUInt32FromDict(parser, "totalNavyAttacker", 0U);
    this.totalNavyDefender = ParserUtil.getUInt32FromDict(parser, "totalNavyDefender", 0U);
    this.totalDefenderArmyMoral = ParserUtil.getUInt32FromDict(parser, "totalDefenderArmyMoral", 0U);
    this.totalDefenderNavyMoral = ParserUtil.getUInt32FromDict(parser, "totalDefenderNavyMoral", 0U);
    this.totalDefenderArmyMoralLost = ParserUtil.getUInt32FromDict(parser, "totalDefenderArmyMoralLost", 0U);
    this.totalDefenderNavyMoralLost = ParserUtil.getUInt32FromDict(parser, "totalDefenderNavyMoralLost", 0U);
    this.totalAttackerArmyMoral = ParserUtil.getUInt32FromDict(parser, "totalAttackerArmyMoral", 0U);
    this.totalAttackerNavyMoral = ParserUtil.getUInt32FromDict(parser, "totalAttackerNavyMoral", 0U);
    this.totalAttackerArmyMoralLost = ParserUtil.getUInt32FromDict(parser, "totalAttackerArmyMoralLost", 0U);
    this.totalAttackerNavyMoralLost = ParserUtil.getUInt32FromDict(parser, "totalAttackerNavyMoralLost", 0U);
    this.attackerRetreat = ParserUtil.getBooleanFromDict(parser, "attackerRetreat", false);
    this.attackerWinNaval = ParserUtil.getBooleanFromDict(parser, "attackerWinNaval", false);
    this.attackerWinGround = ParserUtil.getBooleanFromDict(parser, "attackerWinGround", false);
    this.defenderRetreat = ParserUtil.getBooleanFromDict(parser, "defenderRetreat", false);
    this.defenderWinNaval = ParserUtil.getBooleanFromDict(parser, "defenderWinNaval", false);
    this.defenderWinGround = ParserUtil.getBooleanFromDict(parser, "defenderWinGround", false);
    this.moralVictory = ParserUtil.getBooleanFromDict(parser, "moralVictory", false);
    this.draw = ParserUtil.getBooleanFromDict(parser, "draw", false);
    this.defenderNation = ParserUtil.getNationIdFromDict(parser, "defenderNation", (NationId) TallenorId.noID);
  }
}
