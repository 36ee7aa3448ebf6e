/*
 * Holds the record of one battle round: the region and nation of each side, army and navy
 * UnitStats for attacker and defender, victory-point scores won and lost for units and regions,
 * and outcome flags.
 */
using System.Collections.Generic;

public class RoundStats
{
  protected Dictionary<RegionId, UnitOffenseGroup[]> pUnitsBattleFieldHistory;

  public RoundStats(int round)
  {
    this.round = round;
  }

  public int round { get; set; }

  /// <summary>
  /// Every property below round has a protected setter, so only this class or a subclass can fill
  /// it in.
  /// </summary>
  public RegionId regionDefender { get; protected set; }

  public RegionId regionAttacker { get; protected set; }

  public NationId nationDefender { get; protected set; }

  public NationId nationAttacker { get; protected set; }

  public UnitStats armyAttacker { get; protected set; }

  public UnitStats navyAttacker { get; protected set; }

  public UnitStats armyDefender { get; protected set; }

  public UnitStats navyDefender { get; protected set; }

  public int pvScoreWonUnit { get; protected set; }

  public int pvScoreWonRegion { get; protected set; }

  public int pvScoreLostUnit { get; protected set; }

  public int pvScoreLostRegion { get; protected set; }

  public bool subverted { get; protected set; }

  public bool opponentWin { get; protected set; }

  public bool opponentAttack { get; protected set; }
}
