using System.Collections.Generic;
using UnityEngine;

/*
 * A move of army and/or navy life points from one of the player's regions to another region. The
 * troops leave the origin when the order is given (so they cannot be ordered twice, and a cancel gives
 * them back); at the end of the season, in the order's round, they reach the destination: a region of
 * the player's nation or a free (sea) region receives them, a region of another nation is attacked and
 * they enter its battlefield as one unit offense group.
 */
public class MoveOrder : Order
{
	#region Constructors
	//  Empty order, filled by fromDictionary
	public MoveOrder() : base()
	{
		regionOriginId = (RegionId)TallenorId.noID;
		nationId = (NationId)TallenorId.noID;
		movedArmyUnitLifePoints = 0;
		movedNavyUnitLifePoints = 0;
		round = 0;
		done = false;
	}

	public MoveOrder(PlayerId playerId, RegionId regionOriginId, RegionId regionDestinationId, uint armyLifePoints, uint navyLifePoints)
		: base(playerId, regionDestinationId, OrderType.Move)
	{
		Region origin = regionOriginId == null ? null : regionOriginId.toRegion();
		Region destination = regionDestinationId == null ? null : regionDestinationId.toRegion();
		Nation nation = nationForPlayer(playerId);
		if (origin == null || destination == null || nation == null || !sameId(origin.nationId, nation.id))
			throw new UnvalidRegionException();

		this.regionOriginId = regionOriginId;
		nationId = nation.id;
		round = 0;
		done = false;
		type = isAttackOn(destination) ? OrderType.Attack : OrderType.Move;

		//  The troops leave their region now
		movedArmyUnitLifePoints = removeLifePointsFromRegion(origin, UnitType.Army, armyLifePoints);
		movedNavyUnitLifePoints = removeLifePointsFromRegion(origin, UnitType.Navy, navyLifePoints);

		Debugger.Log("New " + log());
	}
	#endregion

	#region Properties
	public RegionId regionOriginId { get; protected set; }
	public NationId nationId { get; protected set; }
	public uint movedArmyUnitLifePoints { get; protected set; }
	public uint movedNavyUnitLifePoints { get; protected set; }
	public int round { get; set; }
	public bool done { get; protected set; }
	#endregion

	#region Execution
	//  An order moves only once, and not when it was cancelled or disabled
	public bool canBeExecuted()
	{
		if (done || canceled || !enabled)
			return false;
		return regionOriginId != null && regionOriginId.valid() && regionDestinationId != null && regionDestinationId.valid();
	}

	public override void execute(PlayerId executingPlayerId)
	{
		if (!canBeExecuted())
			return;

		Region destination = regionDestinationId.toRegion();
		if (destination == null)
		{
			enabled = false;
			return;
		}

		type = isAttackOn(destination) ? OrderType.Attack : OrderType.Move;

		MoveOrderResult moveResult = new MoveOrderResult(type, regionOriginId, regionDestinationId);
		moveResult.originNation = nationId;
		moveResult.destinationNation = destination.nationId;
		moveResult.initialDestRegionArmyUnitLifePoints = lifePointsInRegion(destination, UnitType.Army);
		moveResult.initialDestRegionNavyUnitLifePoints = lifePointsInRegion(destination, UnitType.Navy);
		moveResult.movedArmyUnitLifePoints = movedArmyUnitLifePoints;
		moveResult.movedNavyUnitLifePoints = movedNavyUnitLifePoints;
		result = moveResult;

		if (type == OrderType.Move)
		{
			addLifePointsToRegion(destination, UnitType.Army, movedArmyUnitLifePoints);
			addLifePointsToRegion(destination, UnitType.Navy, movedNavyUnitLifePoints);
		}
		else
		{
			destination.battlefield.addUnitOffenseGroup(executingPlayerId, round, offenseUnits(), regionOriginId);
		}

		done = true;
		Debugger.Log("Executed " + log() + " " + moveResult.log());
	}

	//  Gives the troops back to their region (when it is still the nation's) and marks the order cancelled
	public void cancel()
	{
		if (canceled || done)
			return;
		Region origin = regionOriginId.toRegion();
		if (origin != null && sameId(origin.nationId, nationId))
		{
			addLifePointsToRegion(origin, UnitType.Army, movedArmyUnitLifePoints);
			addLifePointsToRegion(origin, UnitType.Navy, movedNavyUnitLifePoints);
		}
		canceled = true;
		Debugger.Log("Cancelled " + log());
	}

	protected bool isAttackOn(Region destination)
	{
		return destination != null && destination.nationId != null && destination.nationId.valid() && !sameId(destination.nationId, nationId);
	}

	//  The units that enter the battlefield: the army carried by the fleet when both move
	protected Unit[] offenseUnits()
	{
		Region origin = regionOriginId.toRegion();
		List<Unit> units = new List<Unit>(2);
		Unit army = null;
		if (movedArmyUnitLifePoints > 0)
		{
			army = offenseUnit(UnitType.Army, movedArmyUnitLifePoints, unitInRegion(origin, UnitType.Army));
			units.Add(army);
		}
		if (movedNavyUnitLifePoints > 0)
		{
			Unit navy = offenseUnit(UnitType.Navy, movedNavyUnitLifePoints, unitInRegion(origin, UnitType.Navy));
			if (army != null)
				navy.transportedUnits = new UnitId[] { army.id };
			units.Add(navy);
		}
		return units.ToArray();
	}

	protected Unit offenseUnit(UnitType unitType, uint lifePoints, Unit originUnit)
	{
		UnitId unitId = originUnit != null ? originUnit.id : (UnitId)(uint)(unitType == UnitType.Army ? 0 : 1);
		Unit unit = unitType == UnitType.Army ? (Unit)new Army(unitId, lifePoints, nationId) : (Unit)new Navy(unitId, lifePoints, nationId);
		unit.regionId = regionOriginId;
		if (originUnit != null)
		{
			unit.setMoral(originUnit.moral);
			unit.setAttack(originUnit.attack);
			unit.setDefense(originUnit.defense);
		}
		else
		{
			unit.nationChanged();
		}
		return unit;
	}
	#endregion

	#region Serialization
	public override Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = base.toDictionary();
		if (regionOriginId != null && regionOriginId.valid())
			parser["regionOriginId"] = regionOriginId.value;
		if (nationId != null && nationId.valid())
			parser["nationId"] = nationId.value;
		if (movedArmyUnitLifePoints != 0)
			parser["movedArmyUnitLifePoints"] = movedArmyUnitLifePoints;
		if (movedNavyUnitLifePoints != 0)
			parser["movedNavyUnitLifePoints"] = movedNavyUnitLifePoints;
		parser["round"] = round;
		if (done)
			parser["done"] = done;
		return parser;
	}

	public override bool fromDictionary(Dictionary<string, object> parser)
	{
		if (!base.fromDictionary(parser))
			return false;
		regionOriginId = ParserUtil.getRegionIdFromDict(parser, "regionOriginId", (RegionId)TallenorId.noID);
		nationId = ParserUtil.getNationIdFromDict(parser, "nationId", (NationId)TallenorId.noID);
		movedArmyUnitLifePoints = ParserUtil.getUInt32FromDict(parser, "movedArmyUnitLifePoints", 0);
		movedNavyUnitLifePoints = ParserUtil.getUInt32FromDict(parser, "movedNavyUnitLifePoints", 0);
		round = ParserUtil.getInt32FromDict(parser, "round", 0);
		done = ParserUtil.getBooleanFromDict(parser, "done", false);
		return true;
	}
	#endregion

	public override string log()
	{
		return string.Format("[MoveOrder id:{0} player:{1} type:{2} round:{3} from:{4} to:{5} army:{6} navy:{7} done:{8} canceled:{9} enabled:{10}]",
			id, playerId, type, round, regionOriginId, regionDestinationId, movedArmyUnitLifePoints, movedNavyUnitLifePoints, done, canceled, enabled);
	}
}
