/*
 * Defines the sea unit, limited to water regions with an unbounded move range, which also keeps an
 * array of the ids of the units it carries. addUnit and removeUnit build a new array instead of
 * editing the old one. So when the copy constructor shares the array, a later edit through one
 * unit does not alter the other. Serialization writes the carried ids under one key and replays
 * them through addUnit on load.
 */
using System.Collections.Generic;
using UnityEngine;

public class Navy : Unit 
{
	public Navy()
	{
		type 				= UnitType.Navy;
		name				= "Navy";
		moveRange 			= uint.MaxValue;
		moral				= 0;
		attack				= 1;
		defense				= 1;
		attackModifier		= 0;
		defenseModifier		= 0;
		color				= Color.yellow;
		graphic				= Color.yellow;
		authorizedLandType	= RegionLandType.Water;
	}
	public Navy( UnitId id, uint lifePoints, NationId nationId ) : base( id, lifePoints, nationId )
	{
		type 				= UnitType.Navy;
		name				= "Navy";
		moveRange 			= uint.MaxValue;
		moral				= 0;
		attack				= 1;
		defense				= 1;
		attackModifier		= 0;
		defenseModifier		= 0;
		color				= Color.yellow;
		graphic				= Color.yellow;
		authorizedLandType	= RegionLandType.Water;
	}
	public Navy(Unit unit) : base(unit) 
	{ 
		type = UnitType.Navy; 
		// A unit converted from another type starts with no carried units.
		transportedUnits 	= null;
		authorizedLandType	= RegionLandType.Water;
	}
	public Navy(Navy navy) : base(navy) 
	{
		transportedUnits 	= navy.transportedUnits;
	}
	
	//Math
	//  Unit count for a life point
	public static uint unitCountForLifePoints(uint lifePoints)
	{
		// For example, 3 life points with a factor of 10 give 30 units.
		return lifePoints * Preferences.navyUnitPerLifePoints;
	}
	
	//  Unit count for a unit
	public override uint unitCount()
	{
		return base.unitCount() * Preferences.navyUnitPerLifePoints;
	}
	
	//Units
	public void addUnit(UnitId unitId)
	{
		if (!unitId.valid()) return; //Invalid unitId
		
		List<UnitId> units = transportedUnits == null ? new List<UnitId>() : new List<UnitId>(transportedUnits);
		
		// Duplicates are rejected, so each id appears at most once in the carried list.
		if (units.Contains(unitId)) return; //UnitId already added
		
		units.Add(unitId);
		
		transportedUnits = units.ToArray();
	}
	
	public void removeUnit(UnitId unitId)
	{
		if (!unitId.valid()) return; //Invalid unitId
		
		List<UnitId> units = transportedUnits == null ? new List<UnitId>() : new List<UnitId>(transportedUnits);
		
		if (units.Contains(unitId)) units.Remove(unitId); //UnitId found, remove it
		else return; //UnitId not found
		
		transportedUnits = units.ToArray();
	}
	
	//  When nation changed
	public override void nationChanged()
	{
		Region region = regionId.valid() ? regionId.toRegion() : null;
		if (region == null) return;

		Nation nation = region.nationId.valid() ? region.nationId.toNation() : null;
		if (nation == null) return;

		//Apply donation
		setMoral((uint)nation.navy.moral);
		setAttack((uint)nation.navy.offensiveFactor);
		setDefense((uint)nation.navy.defensiveFactor);
	}

	public override Dictionary<string, object> toDictionary()
	{ 
		Dictionary<string, object>	parser = base.toDictionary(); 

		if(transportedUnits != null)
		{
			List<object> unitsParser = new List<object>();

			for(int i = 0, loopCount = transportedUnits.Length; i < loopCount; ++i)
			{
				unitsParser.Add(transportedUnits[i]);
			}

			parser["transportedUnits"] = unitsParser;
		}

		return parser;
	}
	
	public override bool fromDictionary(Dictionary<string, object> parser)
	{ 
		// The base result is ignored and true is returned whenever the call finishes; each stored
		// entry is cast to UnitId, and going through addUnit drops invalid or repeated ids.
		base.fromDictionary(parser); 

		if(parser.ContainsKey("transportedUnits"))
		{
			List<object> unitsParser      = parser["transportedUnits"] as List<object> ;
			
			foreach( UnitId id in unitsParser)
			{
				addUnit(id);
			}
		}

		return true;
	}
}
