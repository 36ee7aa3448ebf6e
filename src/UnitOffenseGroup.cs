/*
 * Tracks one attacking group of units in a battle, keeping at most one Unit per UnitType plus a
 * UnitOffenseGroupInfos record that logs losses. Mutators such as unitLostInAttack or demoralise
 * first log the amount in infos and then, when the type is held, take life points or morale off
 * the Unit itself, so the record and the live units change together. Queries read the live units
 * for strength and morale and the record for colony points. They combine both to decide whether a
 * type is eliminated, demoralised, colonised or still available, and whether the group can fight
 * on.
 */
using System.Collections.Generic;

public class UnitOffenseGroup {
    /// <summary>
    /// Keyed by each unit's own type; a later unit of the same type in the constructor's array
    /// replaces an earlier one.
    /// </summary>
    protected Dictionary<UnitType, Unit> units;
    
    public UnitOffenseGroup( int roundEnterBattlefield, Unit[] units, RegionId fromRegionId ) {
        infos = new UnitOffenseGroupInfos( roundEnterBattlefield, units, fromRegionId );
        // A null array is treated as empty, and the dictionary's initial capacity is then 1 rather
        // than 0.
        int len = units == null ? 0 : units.Length;
        this.units = new Dictionary<UnitType, Unit>( len == 0 ? 1 : len );
        state = UnitOffenseGroupState.Undefined;
        for ( int i = 0; i < len; ++i ) {
            // Null slots are skipped, so they add no type and cannot set the invasion flag.
            if ( units[ i ] == null ) {
                continue;
            }
            this.units[ units[ i ].type ] = units[ i ];
            // The group counts as an invasion as soon as one unit allowed on water carries a
            // non-empty transportedUnits list; this constructor only ever sets the flag to true.
            if ( (units[ i ].authorizedLandType & RegionLandType.Water) == RegionLandType.Water &&
                 units[ i ].transportedUnits != null &&
                 units[ i ].transportedUnits.Length != 0
            ) {
                infos.invasion = true;
            }
        }
        shouldPass = false;
    }



    public UnitOffenseGroupInfos infos { get; protected set; }
    public bool invasion { get { return infos.invasion; } }
    public bool landed { get { return infos.landed; } set { infos.landed = value; } }
    /// <summary>
    /// The id is the round the group entered, so two groups that entered in the same round report
    /// the same id.
    /// </summary>
    public int id { get { return infos.roundEnterBattlefield; } }
    public int roundEnterBattlefield { get { return infos.roundEnterBattlefield; } }
    public UnitOffenseGroupState state { get; set; }
    public bool shouldPass { get; set; }


    /// <summary>
    /// Returns null for a type the group does not hold; the numeric getters below return 0 in the
    /// same case.
    /// </summary>
    public Unit unit( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return null;
        }
        return units[ type ];
    }


    public uint lifepoints( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return 0;
        }
        return units[ type ].lifePoints;
    }


    public uint moral( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return 0;
        }
        return units[ type ].moral;
    }


    /// <summary>
    /// Loss counters come from the infos record, not from the units, so they do not depend on a
    /// unit's current life points.
    /// </summary>
    public uint lifepointsLost( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.lifepointsLost( type );
    }


    public uint lifepointsLostInAttack( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.lifepointsLostInAttack( type );
    }


    public uint lifepointsLostInDefense( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.lifepointsLostInDefense( type );
    }


    public uint lifepointsInColony( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.lifepointsInColony( type );
    }


    public uint lifepointsLostMIA( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.lifepointsLostMIA( type );
    }


    public uint lifepointsRetreated( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.lifepointsRetreated( type );
    }


    public uint moralLost( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.moralLost( type );
    }


    public uint unitKilled( UnitType type ) {
        if ( infos == null ) {
            return 0;
        }
        return infos.unitKilled( type );
    }


    public void unitKilledInAttack( UnitType type, uint lifePointsKilled ) {
        if ( infos == null ) {
            return;
        }
        infos.unitKilledInAttack( type, lifePointsKilled );
    }


    public void unitKilledInDefense( UnitType type, uint lifePointsKilled ) {
        if ( infos == null ) {
            return;
        }
        infos.unitKilledInDefense( type, lifePointsKilled );
    }


    public uint attackFactor( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return 0;
        }
        return units[ type ].attack;
    }


    public uint defenseFactor( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return 0;
        }
        return units[ type ].defense;
    }


    /// <summary>
    /// The colonised amount is logged in infos even when the type is absent from the group, and
    /// only then subtracted from the live unit.
    /// </summary>
    public void unitLifepointsInColony( UnitType type, uint lifepointsInColony ) {
        infos.unitInColony( type, lifepointsInColony );
        if ( !units.ContainsKey( type ) ) {
            return;
        }
        units[ type ].removeLifePoints( lifepointsInColony );
    }


    /// <summary>
    /// Each loss is logged before the unit's life points drop, so the record keeps the full amount
    /// whether or not the type is held.
    /// </summary>
    public void unitLostInAttack( UnitType type, uint lifePointsLost ) {
        infos.unitLostInAttack( type, lifePointsLost );
        lostLifePoints( type, lifePointsLost );
    }
    public void unitLostInDefense( UnitType type, uint lifePointsLost ) {
        infos.unitLostInDefense( type, lifePointsLost );
        lostLifePoints( type, lifePointsLost );
    }
    /// <summary>
    /// A retreat is only logged; unlike the loss methods, it leaves the unit's life points as they
    /// are.
    /// </summary>
    public void unitRetreated( UnitType type, uint lifePointsRetreated ) {
        infos.unitRetreated( type, lifePointsRetreated );
    }
    public void unitMIA( UnitType type, uint lifePointsMIA ) {
        infos.unitMIA( type, lifePointsMIA );
        lostLifePoints( type, lifePointsMIA );
    }
    public void demoralise( UnitType type, uint moralPointsLost ) {
        infos.demoralise( type, moralPointsLost );
        lostMoral( type, moralPointsLost );
    }


    /// <summary>
    /// A type is demoralised only while it still has life points but zero morale; with 0 life
    /// points it is not counted here.
    /// </summary>
    public bool demoralised( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return false;
        }
        return units[ type ].lifePoints > 0 && units[ type ].moral == 0;
    }


    /// <summary>
    /// Returns a new array, possibly empty, of every held type that passes the single-type test.
    /// </summary>
    public UnitType[] demoralised() {
        BetterList<UnitType> types = new BetterList<UnitType>();
        foreach ( KeyValuePair<UnitType, Unit> pair in units ) {
            if ( demoralised( pair.Value.type ) ) {
                types.Add( pair.Value.type );
            }
        }
        return types.ToArray();
    }


    /// <summary>
    /// A missing type counts as eliminated. A held type with 0 life points is still not eliminated
    /// while infos records colony points for it, e.g. 0 life points and 3 in colony gives false.
    /// </summary>
    public bool eliminated( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return true;
        }
        return units[ type ].lifePoints == 0 && infos.lifepointsInColony( type ) == 0;
    }


    /// <summary>
    /// A missing type counts as colonised, so together with eliminated it makes available return
    /// false for any type the group does not hold.
    /// </summary>
    public bool colonised( UnitType type ) {
        if ( !units.ContainsKey( type ) ) {
            return true;
        }
        return infos.lifepointsInColony( type ) != 0;
    }


    /// <summary>
    /// During an invasion only the army decides: once it is eliminated the group cannot fight even
    /// if its navy survives. Otherwise a surviving army or navy is enough.
    /// </summary>
    public bool canStillFight() {
        if ( invasion && !eliminated( UnitType.Army ) ) {
            return true;
        }
        if ( !invasion ) {
            if ( !eliminated( UnitType.Army ) ||
                 !eliminated( UnitType.Navy )
            ) {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// An empty group counts as eradicated, since the loop finds no surviving type.
    /// </summary>
    public bool eradicated() {
        foreach ( KeyValuePair<UnitType, Unit> pair in units ) {
            if ( !eliminated( pair.Value.type ) ) {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Also true for an empty group; a single held type without colony points makes it false.
    /// </summary>
    public bool colonised() {
        foreach ( KeyValuePair<UnitType, Unit> pair in units ) {
            if ( !colonised( pair.Value.type ) ) {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// A type is available only when it is held, has life points and morale above zero and nothing
    /// in colony; e.g. 5 life points with 0 morale gives false.
    /// </summary>
    public bool available( UnitType type ) {
        return !eliminated( type ) && !demoralised( type ) && !colonised( type );
    }


    /// <summary>
    /// Builds a fresh array of the held types on each read, so callers may change it without
    /// touching the group.
    /// </summary>
    public UnitType[] types { get { return new List<UnitType>( units.Keys ).ToArray(); } }


    /// <summary>
    /// Types the group does not hold are ignored; the caller has already updated the infos record
    /// by this point.
    /// </summary>
    protected void lostLifePoints( UnitType type, uint lp ) {
        if ( !units.ContainsKey( type ) ) {
            return;
        }
        units[ type ].removeLifePoints( lp );
    }


    protected void lostMoral( UnitType type, uint lp ) {
        if ( !units.ContainsKey( type ) ) {
            return;
        }
        units[ type ].removeMoral( lp );
    }
}
