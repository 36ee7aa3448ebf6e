/*
 * Defines a vehicle unit with fixed base stats and a list of ids of the units it carries. addUnit
 * and removeUnit rebuild that id array on each change, skipping the noID marker and duplicates.
 * toDictionary and fromDictionary carry the list under transportedUnits on top of the base Unit
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Vehicle : Unit {
    /// <summary>
    /// Null until the first addUnit; removing every id afterwards leaves an empty array rather than
    /// null.
    /// </summary>
    protected int[] pTransportedUnits;


    /// <summary>
    /// Both constructors set the same stats, so a change to one needs the same change in the other.
    /// </summary>
    public Vehicle() : base() {
        type = UnitType.Vehicle;
        name = "Vehicle";
        moveRange = 2;
        moral = 0;
        attack    = 1;
        defense   = 1;
        attackModifier  = 0.0f;
        defenseModifier = 0.0f;
        color = Color.yellow;
        graphic = Color.yellow;
        authorizedLandType = RegionLandType.Plain;
    }
	
	
    public Vehicle( UnitId id, uint lifePoints, NationId nationId ) : base( id, lifePoints, nationId ) {
        type = UnitType.Vehicle;
        name = "Vehicle";
        moveRange = 2;
        moral = 0;
        attack    = 1;
        defense   = 1;
        attackModifier  = 0.0f;
        defenseModifier = 0.0f;
        color = Color.yellow;
        graphic = Color.yellow;
        authorizedLandType = RegionLandType.Plain;
    }
	

    public void addUnit( int unitId ) {
        if ( unitId == LocalTypes.noID ) {
            return;
        }
        // The array is copied into an ArrayList, extended and turned back into a new int array, so
        // insertion order is kept and an id already present is not added twice.
        ArrayList list = pTransportedUnits == null ? new ArrayList() : new ArrayList( pTransportedUnits );
        if ( list.Contains( unitId ) ) {
            return;
        }
        list.Add( unitId );
        pTransportedUnits = list.ToArray( typeof( int ) ) as int[];
    }
	
	
    public void removeUnit( int unitId ) {
        if ( unitId == LocalTypes.noID ) {
            return;
        }
        ArrayList list = pTransportedUnits == null ? new ArrayList() : new ArrayList( pTransportedUnits );
        if ( list.Contains( unitId ) ) {
            list.Remove( unitId );
        } else {
            return;
        }
        pTransportedUnits = list.ToArray( typeof( int ) ) as int[];
    }


    /// <summary>
    /// Ids are boxed into a list of objects, the shape fromDictionary reads back; with no array
    /// yet, the key is left out.
    /// </summary>
    public override Dictionary<string, object> toDictionary() {
        Dictionary<string, System.Object> dict = base.toDictionary();
        if ( pTransportedUnits != null ) {
            List<System.Object> units = new List<System.Object>();
            for ( int i = 0, length = pTransportedUnits.Length; i < length; ++i ) {
                units.Add( pTransportedUnits[ i ] );
            }
            dict[ "transportedUnits" ] = units;
            units = null;
        }


        return dict;
    }


    /// <summary>
    /// Ids are added one by one through addUnit, so they append to any existing list, drop
    /// duplicates and noID, and accept any numeric value Convert.ToInt32 can convert. Returns true
    /// whatever the base call returned.
    /// </summary>
    public override bool fromDictionary( Dictionary<string, object> parser ) {
        base.fromDictionary( parser );
        if ( parser.ContainsKey( "transportedUnits" ) ) {
            List<object> tUnits = parser[ "transportedUnits" ] as List<object>;
            foreach ( object i in tUnits ) {
                addUnit( Convert.ToInt32( i ) );
            }
        }
        return true;
    }
}
