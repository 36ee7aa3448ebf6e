/*
 * Records per-unit combat results: starting morale and life points taken from the unit, life
 * points lost in attack, in defence and missing in action, those retreated or placed in a colony,
 * morale lost, and opponent life points killed. Two read-only sums combine the losses and the
 * kills. The counters are saved to and loaded from a string-keyed dictionary. Zero values, and a
 * retreat region equal to noID, are left out.
 */
using System.Collections.Generic;
using UnityEngine;


public class UnitStats 
{

	public UnitStats( Unit unit )
	{
 		regionRetreated 					= RegionId.noID;
		unitLifePointsLostInAttack 			= 0;
		unitLifePointsLostInDefense 		= 0;
		unitLifePointsLostMIA 				= 0;
		unitLifePointsRetreated 			= 0;
		unitLifePointsInColony				= 0;
		unitMoralPointsLost 				= 0;
		// A null unit is accepted and gives zero starting morale and life points.
		unitMoralInitial                    = unit != null ? unit.moral        : 0;
		unitLifePointsInitial               = unit != null ? unit.lifePoints   : 0;
		unitOpponentLifePointsKilledInAttack  = 0;
		unitOpponentLifePointsKilledInDefense = 0;
	}


	/// <summary>
	/// Private, and written here only by the constructor and fromDictionary, so it moves off noID
	/// only when loaded.
	/// </summary>
	RegionId regionRetreated { get; set; }

	public uint unitLifePointsInitial { get; set; }
	public uint unitMoralInitial { get; set; }

	public uint unitLifePointsLostInAttack        { get; set; }
	public uint unitLifePointsLostInDefense       { get; set; }
	public uint unitLifePointsLostMIA             { get; set; }
	public uint unitLifePointsRetreated           { get; set; }
	public uint unitLifePointsInColony   		  { get; set; }
	public uint unitOpponentLifePointsKilledInAttack  { get; set; }
	public uint unitOpponentLifePointsKilledInDefense { get; set; }

	public uint unitMoralPointsLost               { get; set; }

	public uint unitLifePointsLost
	{ 
		get
		{
			// For example, 3 lost in attack, 2 in defence and 1 missing give 6; retreated and
			// colony points are not counted.
			return unitLifePointsLostInAttack + unitLifePointsLostInDefense + unitLifePointsLostMIA;
		} 
	}

	public uint unitOpponentLifePointsKilled
	{ 
		get
		{
			return unitOpponentLifePointsKilledInAttack + unitOpponentLifePointsKilledInDefense;
		} 
	}


	public Dictionary<string, object> toDictionary()
	{ 
		// Keys are written only for non-zero values, so a record built from a null unit with no
		// later changes saves as an empty dictionary.
		Dictionary<string, object>	parser = new Dictionary<string, object>(1); 
		if(regionRetreated != RegionId.noID)
		{
			parser["regionRetreated"] = regionRetreated.value;
		}

		if(unitLifePointsLostInAttack != 0)
		{
			parser["unitLifePointsLostInAttack"] = unitLifePointsLostInAttack;
		}
		
		if(unitLifePointsLostInDefense != 0)
		{
			parser["unitLifePointsLostInDefense"] = unitLifePointsLostInDefense;
		}
		
		if(unitLifePointsLostMIA != 0)
		{
			parser["unitLifePointsLostMIA"] = unitLifePointsLostMIA;
		}

		if(unitOpponentLifePointsKilledInAttack != 0)
		{
			// The kill counters are stored under keys without "Opponent"; fromDictionary reads
			// these same keys, so both must change together.
			parser["unitLifePointsKilledInAttack"] = unitOpponentLifePointsKilledInAttack;
		}
		
		if(unitOpponentLifePointsKilledInDefense != 0)
		{
			parser["unitLifePointsKilledInDefense"] = unitOpponentLifePointsKilledInDefense;
		}

		if(unitLifePointsRetreated != 0)
		{
			parser["unitLifePointsRetreated"] = unitLifePointsRetreated;
		}

		if(unitLifePointsInColony != 0)
		{
			parser["unitLifePointsInColony"] = unitLifePointsInColony;
		}

		if(unitMoralPointsLost != 0)
		{
			parser["unitMoralPointsLost"] = unitMoralPointsLost;
		}

		if(unitMoralInitial != 0)
		{
			parser["unitMoralInitial"] = unitMoralInitial;
		}

		if(unitLifePointsInitial != 0)
		{
			parser["unitLifePointsInitial"] = unitLifePointsInitial;
		}

		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{ 
		if(parser == null)
		{
			return;
		}
		
		// Every field is overwritten, including those whose keys were left out when saving; the
		// retreat region falls back to noID.
		regionRetreated      = ParserUtil.getRegionIdFromDict(parser, "regionRetreated", RegionId.noID);
		unitLifePointsLostInAttack  = ParserUtil.getUInt32FromDict(parser, "unitLifePointsLostInAttack");
		unitLifePointsLostInDefense = ParserUtil.getUInt32FromDict(parser, "unitLifePointsLostInDefense");
		unitLifePointsLostMIA       = ParserUtil.getUInt32FromDict(parser, "unitLifePointsLostMIA");
		unitOpponentLifePointsKilledInAttack  = ParserUtil.getUInt32FromDict(parser, "unitLifePointsKilledInAttack");
		unitOpponentLifePointsKilledInDefense = ParserUtil.getUInt32FromDict(parser, "unitLifePointsKilledInDefense");
		unitLifePointsRetreated     = ParserUtil.getUInt32FromDict(parser, "unitLifePointsRetreated");
		unitLifePointsInColony      = ParserUtil.getUInt32FromDict(parser, "unitLifePointsInColony");
		unitMoralPointsLost         = ParserUtil.getUInt32FromDict(parser, "unitMoralPointsLost");
		unitMoralInitial			= ParserUtil.getUInt32FromDict(parser, "unitMoralInitial");
		unitLifePointsInitial		= ParserUtil.getUInt32FromDict(parser, "unitLifePointsInitial");
	}
	
}
