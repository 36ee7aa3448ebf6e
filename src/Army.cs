/*
 * Defines the land unit, allowed on water or ground regions, with a move range of one, white
 * colours and base attack and defence of one. Its unit count scales life points by a preference
 * factor. When its nation changes, it takes morale, attack and defence from the army settings of
 * the nation that owns its current region.
 */
using System.Collections.Generic;
using UnityEngine;

public class Army : Unit 
{
	public Army()
	{
		type 				= UnitType.Army;
		name				= "Army";
		moveRange 			= 1;
		moral				= 0;
		attack				= 1;
		defense				= 1;
		attackModifier		= 0;
		defenseModifier		= 0;
		color				= Color.white;
		graphic				= Color.white;
		authorizedLandType	= RegionLandType.Water|RegionLandType.Ground;
	}
	public Army( UnitId id, uint lifePoints, NationId nationId ) : base( id, lifePoints, nationId )
	{
		type 				= UnitType.Army;
		name				= "Army";
		moveRange 			= 1;
		moral				= 0;
		attack				= 1;
		defense				= 1;
		attackModifier		= 0;
		defenseModifier		= 0;
		color				= Color.white;
		graphic				= Color.white;
		authorizedLandType	= RegionLandType.Water|RegionLandType.Ground;
	}
	/// <summary>
	/// Copies the shared state through the base constructor, then sets the type and the allowed
	/// land so a converted unit behaves as an army.
	/// </summary>
	public Army(Unit unit) : base(unit) 
	{ 
		type = UnitType.Army; 
		authorizedLandType	= RegionLandType.Water|RegionLandType.Ground;
	}
	public Army(Army army) : base(army) { }
	
	//Math
	//  Unit count for a life point
	public static uint unitCountForLifePoints(uint lifePoints)
	{
		return lifePoints * Preferences.armyUnitPerLifePoints;
	}
	
	//  Unit count for a unit
	public override uint unitCount()
	{
		return base.unitCount() * Preferences.armyUnitPerLifePoints;
	}
	
	//  When nation changed
	public override void nationChanged()
	{
		// Stats come from the owner of the region the unit stands in, not from the unit's own
		// nationId; without a valid region or nation nothing changes.
		Region region = regionId.valid() ? regionId.toRegion() : null;
		if (region == null) return;
		
		Nation nation = region.nationId.valid() ? region.nationId.toNation() : null;
		if (nation == null) return;
		
		//Apply donation
		setMoral((uint)nation.army.moral);
		setAttack((uint)nation.army.offensiveFactor);
		setDefense((uint)nation.army.defensiveFactor);
	}

	public override Dictionary<string, object> toDictionary()
	{ 
		Dictionary<string, object>	parser = base.toDictionary(); 
		
		return parser;
	}
	
	public override bool fromDictionary(Dictionary<string, object> parser)
	{ 
		return base.fromDictionary(parser);
	}
}
