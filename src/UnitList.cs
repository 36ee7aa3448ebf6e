/*
 * Holds the game's units in an array that this class rebuilds, rather than edits in place, each
 * time a unit is added or removed. It answers lookups by id, by region and type, and by nation.
 * New units either get a generated id or are inserted as given, as when loading. Serialization
 * writes each unit's own dictionary under one key; loading clears the list and rebuilds units from
 * their stored type. The event handlers at the end do nothing.
 */
using System.Collections.Generic;
using UnityEngine;


public class UnitList 
{
	//Computed properties
	//  Arrays
	protected Unit[] pUnits         { get; set; }
	
	public Unit[] list              { get { return pUnits; } }
	
	//Creation
	//  Add unit
	public T addUnit<T>(uint lifePoints, NationId nationId) where T : Unit, new()
	{
		if (!nationId.valid()) return null; //Invalid nationId
		
		T unit = new T();
		// The id search starts at the current count and steps up until no unit holds that id; for
		// example, with ids 0 and 2 present, 2 is taken, so the unit gets id 3.
		unit.id = (uint)count();
		while (unitWithId(unit.id) != null) unit.id = (uint)(unit.id.value + 1);
		unit.nationId = nationId;
		unit.nationChanged();
		unit.addLifePoints(lifePoints);

		List<Unit> units;
		
		if (pUnits == null) units = new List<Unit>();
		else units = new List<Unit>(pUnits);
		
		units.Add(unit);
		
		pUnits = units.ToArray();

		units = null; 
		
		return unit;
	}

	public void addUnit(Unit unit)
	{
		if( unit == null ) return;

		List<Unit> units;
		
		if (pUnits == null) units = new List<Unit>();
		else units = new List<Unit>(pUnits);
		
		units.Add(unit);
		
		pUnits = units.ToArray();		

		units = null; 
	}
	
	//  Remove unit
	public bool removeUnit(UnitId unitId)
	{
		if (!unitId.valid()) return false; //Invalid unitId
		if (pUnits == null) return false; //No units
		
		List<Unit> units = new List<Unit>(pUnits);
		int count = pUnits.Length;
		int initialCount = count;
		
		int i;
		// Setting count to the matched index ends the loop, so only the first unit with the id is
		// removed; the result is true when the length changed.
		for (i = 0; i < count; i++) 
		{
			if (pUnits[i].id == unitId) 
			{
				units.Remove(pUnits[i]);
				pUnits = units.ToArray();
				count = i;
			}
		}
		
		units = null;
		return pUnits.Length != initialCount;
	}
	
	//  Unit count
	public int count()
	{
		return pUnits == null ? 0 : pUnits.Length;
	}
	
	//  Unit from id
	public Unit unitWithId(UnitId unitId)
	{
		if (!unitId.valid()) return null; //Invalid UnitId
		if (pUnits == null) return null; //No units
		
		int loopTo = pUnits.Length;
		for (int i = 0; i < loopTo; i++)
			if (pUnits[i].id == unitId) return pUnits[i];
		
		return null;
	}

	public Unit unitOnRegionId(RegionId regionId, UnitType type)
	{
		if (!regionId.valid()) return null; //Invalid region id
		if (pUnits == null) return null; //No units
		
		int count = pUnits.Length;

		for (int i = 0; i < count; i++) 
		{
			if (pUnits[i].regionId == regionId && pUnits[i].type == type) {
				// As in removeUnit, count = i stops the loop at the first match; if none matched,
				// count still equals the length and null is returned.
				count = i;
			}
		}
		
		return count == pUnits.Length ? null : pUnits[count];
	}
	
	public uint unitCountForNation(NationId nationId, UnitType type)
	{
		if (!nationId.valid()) return 0; //Invalid nation id
		if (pUnits == null) return 0; //No units
		
		int count = pUnits.Length;
		uint unitCount = 0;
		
		for (int i = 0; i < count; i++) 
		{
			// This sums life points, not the scaled unit counts from unitCount.
			if (pUnits[i].nationId == nationId && pUnits[i].type == type) unitCount += pUnits[i].lifePoints;
		}
		
		return unitCount;
	}	

	public void clearUnitList()
	{
		pUnits = null;
	}

	public void reset() { clearUnitList(); }
	public void turnEndedEvent() {}
	public void onSeasonChanged() {}
	public void newYearEvent() {}
	
	public void regionSelectedChangedEvent() {}
	
	public void gameStartedEvent() {}
	public void gameEndedEvent() {}
	
	public void onChangeLocalization(SystemLanguage locale) {}

	public Dictionary<string, object> toDictionary()
	{ 
		Dictionary<string, object>	parser = new Dictionary<string, object>(); 

		if(pUnits != null)
		{
			List<object> unitsParser = new List<object>();
			
			for(int i = 0, loopCount = pUnits.Length; i < loopCount; ++i)
			{
				unitsParser.Add(pUnits[i].toDictionary());
			}
			 
			parser["units"] = unitsParser;
		}

		return parser;
	}
	public bool fromDictionary(Dictionary<string, object> parser)
	{ 
		if(parser == null)
		{
			return false;
		}

		List<object>         unitsParser;
		if(parser.ContainsKey("units"))
		{
			unitsParser  = parser["units"] as List<object>;
		}
		else
		{
			return false;
		}

		// Existing units are dropped only after the "units" key is found; without that key, false
		// is returned and the list is kept.
		reset();

		Unit unit = null;
		
		foreach( Dictionary<string, object> unitParser in unitsParser)
		{
			UnitType type = LocalTypes.int2UnitType(ParserUtil.getInt32FromDict   (unitParser, "type", LocalTypes.unitType2Int(UnitType.None)));
			UnitId id     = ParserUtil.getUnitIdFromDict (unitParser, "id", UnitId.noID);
			uint lifePoints 		  = ParserUtil.getUInt32FromDict  (unitParser, "lifePoints");
			NationId nationId  		  = ParserUtil.getNationIdFromDict(unitParser, "nationId", NationId.noID);

			if(type == UnitType.Army)
			{
				unit = new Army(id, lifePoints, nationId);
			} 
			else if(type == UnitType.Navy)
			{
				unit = new Navy(id, lifePoints, nationId);
			} 
			else if(type == UnitType.Vehicle)
			{
				unit = new Vehicle(id, lifePoints, nationId);
			}
			else
			{
				continue;
			}

			// The unit joins the list before it reads its remaining fields; entries of any other
			// type are skipped.
			addUnit(unit);

			unit.fromDictionary(unitParser);
		}

		unitsParser = null;

		unit = null;

		return true;
	}
}
