/*
 * Base of the forces on the map (Army, Navy, Vehicle): a stack of life points of one nation in one
 * region. One life point stands for Preferences.armyUnitPerLifePoints (navyUnitPerLifePoints) men
 * or ships, see unitCount. Moral, attack and defense are given by the owning nation when it changes
 * (nationChanged in the subclasses); life points and moral never go below 0.
 * Saved in units.json through UnitList as { "type", "id", "lifePoints", "nationId", "regionId",
 * "moral", "attack", "defense", "attackModifier", "defenseModifier" } (+ "transportedUnits" for
 * the subclasses that carry units).
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one force's state in plain fields behind get/set properties; only lifePoints has no
/// setter, so its changes go through setLifePoints, addLifePoints and removeLifePoints. The default
/// constructor gives every field a neutral value, and the other two constructors chain to it first,
/// so any field they don't touch keeps that value. Counts are unsigned: additions stop at
/// uint.MaxValue and removals stop at 0 instead of wrapping. toDictionary and fromDictionary are
/// virtual, so a subclass override can add its own keys on top of these.
/// </summary>
public class Unit
{
	#region Fields
	protected UnitId pId;
	protected UnitType pType;
	protected string pName;
	protected uint pLifePoints;
	protected uint pMoral;
	protected uint pAttack;
	protected uint pDefense;
	protected float pAttackModifier;
	protected float pDefenseModifier;
	protected uint pMoveRange;
	protected Color pColor;
	protected Color pGraphic;
	protected RegionLandType pAuthorizedLandType;
	protected NationId pNationId;
	protected RegionId pRegionId;
	protected UnitId[] pTransportedUnits;
	#endregion

	#region Constructors
	/// <summary>
	/// Ids start as noID objects rather than null, so id checks such as valid() work on a fresh
	/// unit.
	/// </summary>
	public Unit()
	{
		pId = (UnitId)TallenorId.noID;
		pType = UnitType.None;
		pName = string.Empty;
		pLifePoints = 0;
		pMoral = 0;
		pAttack = 0;
		pDefense = 0;
		pAttackModifier = 0f;
		pDefenseModifier = 0f;
		pMoveRange = 0;
		pColor = Color.white;
		pGraphic = Color.white;
		pAuthorizedLandType = RegionLandType.Undefined;
		pNationId = (NationId)TallenorId.noID;
		pRegionId = (RegionId)TallenorId.noID;
		pTransportedUnits = null;
	}

	/// <summary>
	/// A null id or nation becomes noID. Every other field keeps the default constructor's value,
	/// so type, moral, attack and defense stay at 0 until they are set.
	/// </summary>
	public Unit(UnitId id, uint lifePoints, NationId nationId) : this()
	{
		pId = id == null ? (UnitId)TallenorId.noID : id;
		pLifePoints = lifePoints;
		pNationId = nationId == null ? (NationId)TallenorId.noID : nationId;
	}

	/// <summary>
	/// Copies field by field, and a null source yields a default unit. Reference fields such as the
	/// id objects and the transportedUnits array are shared with the source, so changing an element
	/// of that array changes it for both units.
	/// </summary>
	public Unit(Unit unit) : this()
	{
		if (unit == null)
		{
			return;
		}
		pId = unit.pId;
		pType = unit.pType;
		pName = unit.pName;
		pLifePoints = unit.pLifePoints;
		pMoral = unit.pMoral;
		pAttack = unit.pAttack;
		pDefense = unit.pDefense;
		pAttackModifier = unit.pAttackModifier;
		pDefenseModifier = unit.pDefenseModifier;
		pMoveRange = unit.pMoveRange;
		pColor = unit.pColor;
		pGraphic = unit.pGraphic;
		pAuthorizedLandType = unit.pAuthorizedLandType;
		pNationId = unit.pNationId;
		pRegionId = unit.pRegionId;
		pTransportedUnits = unit.pTransportedUnits;
	}
	#endregion

	#region Public properties
	public UnitId id
	{
		get { return pId; }
		set { pId = value; }
	}

	public UnitType type
	{
		get { return pType; }
		set { pType = value; }
	}

	public string name
	{
		get { return pName; }
		set { pName = value; }
	}

	/// <summary>
	/// Read-only, so every change goes through the methods below, and addLifePoints and
	/// removeLifePoints keep the value within the uint range.
	/// </summary>
	public uint lifePoints
	{
		get { return pLifePoints; }
	}

	public uint moral
	{
		get { return pMoral; }
		set { pMoral = value; }
	}

	public uint attack
	{
		get { return pAttack; }
		set { pAttack = value; }
	}

	public uint defense
	{
		get { return pDefense; }
		set { pDefense = value; }
	}

	public float attackModifier
	{
		get { return pAttackModifier; }
		set { pAttackModifier = value; }
	}

	public float defenseModifier
	{
		get { return pDefenseModifier; }
		set { pDefenseModifier = value; }
	}

	public uint moveRange
	{
		get { return pMoveRange; }
		set { pMoveRange = value; }
	}

	public Color color
	{
		get { return pColor; }
		set { pColor = value; }
	}

	public Color graphic
	{
		get { return pGraphic; }
		set { pGraphic = value; }
	}

	public RegionLandType authorizedLandType
	{
		get { return pAuthorizedLandType; }
		set { pAuthorizedLandType = value; }
	}

	public NationId nationId
	{
		get { return pNationId; }
		set { pNationId = value; }
	}

	public RegionId regionId
	{
		get { return pRegionId; }
		set { pRegionId = value; }
	}

	public UnitId[] transportedUnits
	{
		get { return pTransportedUnits; }
		set { pTransportedUnits = value; }
	}
	#endregion

	#region Life points, moral, factors
	public void setLifePoints(uint lifePoints)
	{
		pLifePoints = lifePoints;
	}

	public void addLifePoints(uint lifePointsToAdd)
	{
		// Summed in ulong so the addition can't wrap. Example: 4294967290 + 10 gives 4294967300,
		// which is capped to uint.MaxValue (4294967295).
		ulong total = (ulong)pLifePoints + lifePointsToAdd;
		pLifePoints = total > uint.MaxValue ? uint.MaxValue : (uint)total;
	}

	public void removeLifePoints(uint lifePointsToRemove)
	{
		// Compared before subtracting because uint subtraction would wrap. Example: 5 life points
		// minus 8 gives 0, not a huge value, and 5 minus 3 gives 2.
		pLifePoints = lifePointsToRemove >= pLifePoints ? 0 : pLifePoints - lifePointsToRemove;
	}

	public void setMoral(uint moralValue)
	{
		pMoral = moralValue;
	}

	public void removeMoral(uint moralToRemove)
	{
		// Same floor at 0 as removeLifePoints: moral 10 minus 15 gives 0.
		pMoral = moralToRemove >= pMoral ? 0 : pMoral - moralToRemove;
	}

	public void setAttack(uint attackValue)
	{
		pAttack = attackValue;
	}

	public void setDefense(uint defenseValue)
	{
		pDefense = defenseValue;
	}

	//  Unit count for a unit: one per life point here, the subclasses scale it
	public virtual uint unitCount()
	{
		return pLifePoints;
	}

	//  When nation changed: the subclasses take the new nation's factors
	public virtual void nationChanged()
	{
	}
	#endregion

	#region Serialization
	public virtual Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();

		// Ids are written as their value, and a null id is stored as a null entry rather than left
		// out, so all ten keys are always present.
		parser["type"] = LocalTypes.unitType2Int(pType);
		parser["id"] = pId == null ? null : pId.value;
		parser["lifePoints"] = pLifePoints;
		parser["nationId"] = pNationId == null ? null : pNationId.value;
		parser["regionId"] = pRegionId == null ? null : pRegionId.value;
		parser["moral"] = pMoral;
		parser["attack"] = pAttack;
		parser["defense"] = pDefense;
		parser["attackModifier"] = pAttackModifier;
		parser["defenseModifier"] = pDefenseModifier;

		return parser;
	}

	public virtual bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return false;
		}

		// Each read passes the current field as its fallback, so a missing key leaves that field
		// unchanged. Type, name, colors, move range and transported units are not read here, and
		// the method returns true for any non-null map.
		pId = ParserUtil.getUnitIdFromDict(parser, "id", pId);
		pLifePoints = ParserUtil.getUInt32FromDict(parser, "lifePoints", pLifePoints);
		pNationId = ParserUtil.getNationIdFromDict(parser, "nationId", pNationId);
		pRegionId = ParserUtil.getRegionIdFromDict(parser, "regionId", pRegionId);
		pMoral = ParserUtil.getUInt32FromDict(parser, "moral", pMoral);
		pAttack = ParserUtil.getUInt32FromDict(parser, "attack", pAttack);
		pDefense = ParserUtil.getUInt32FromDict(parser, "defense", pDefense);
		pAttackModifier = ParserUtil.getFloatFromDict(parser, "attackModifier", pAttackModifier);
		pDefenseModifier = ParserUtil.getFloatFromDict(parser, "defenseModifier", pDefenseModifier);

		return true;
	}
	#endregion
}
