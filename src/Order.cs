using System.Collections.Generic;
using UnityEngine;

/*
 * Base of every order a player gives: an id unique in the game, the player who gave it, the region it
 * targets, its kind and the result of its execution. Move orders wait in the OrderList until the end
 * of the season; the Spring commands (build, fortify, spy, economic help) are executed at once by their
 * window. The static helpers move life points between the map's units and the player's treasury.
 */
public class Order
{
	#region Fields
	protected static uint pLastId = 0;
	#endregion

	#region Constructors
	public Order()
	{
		id = (OrderId)TallenorId.noID;
		playerId = (PlayerId)TallenorId.noID;
		regionDestinationId = (RegionId)TallenorId.noID;
		type = OrderType.Undefined;
		canceled = false;
		enabled = true;
		result = null;
	}

	public Order(PlayerId playerId, RegionId regionDestinationId, OrderType type) : this()
	{
		this.id = (OrderId)nextId();
		this.playerId = playerId;
		this.regionDestinationId = regionDestinationId;
		this.type = type;
	}
	#endregion

	#region Properties
	public OrderId id { get; protected set; }
	public PlayerId playerId { get; protected set; }
	public RegionId regionDestinationId { get; protected set; }
	public OrderType type { get; set; }
	public bool canceled { get; set; }
	public bool enabled { get; set; }
	public OrderResult result { get; protected set; }
	#endregion

	#region Execution
	public virtual void execute(PlayerId id)
	{
	}
	#endregion

	#region Ids
	protected static uint nextId()
	{
		return ++pLastId;
	}

	//  Keeps the counter above the ids read back from a save
	protected static void idUsed(OrderId orderId)
	{
		if (orderId != null && orderId.valid() && orderId.value.Value > pLastId)
			pLastId = orderId.value.Value;
	}
	#endregion

	#region Helpers
	public static bool sameId(TallenorId a, TallenorId b)
	{
		if (a == null || b == null || !a.valid() || !b.valid())
			return false;
		return a.value.Value == b.value.Value;
	}

	public static Nation nationForPlayer(PlayerId playerId)
	{
		Player player = playerId == null ? null : playerId.toPlayer();
		if (player == null || !player.nationId.valid())
			return null;
		return player.nationId.toNation();
	}

	//  Unit of a type standing in a region, or null
	public static Unit unitInRegion(Region region, UnitType type)
	{
		UnitList units = MonoSingleton<GameController>.Instance.units;
		return region == null || units == null ? null : units.unitOnRegionId(region.id, type);
	}

	public static uint lifePointsInRegion(Region region, UnitType type)
	{
		Unit unit = unitInRegion(region, type);
		return unit == null ? 0 : unit.lifePoints;
	}

	//  Adds life points to the region's unit of that type, creating the unit when the region has none
	public static void addLifePointsToRegion(Region region, UnitType type, uint lifePoints)
	{
		if (region == null || lifePoints == 0)
			return;

		Unit unit = unitInRegion(region, type);
		if (unit != null)
		{
			unit.addLifePoints(lifePoints);
			return;
		}

		UnitList units = MonoSingleton<GameController>.Instance.units;
		if (units == null)
			return;

		if (type == UnitType.Army)
			unit = new Army((UnitId)(uint)units.count(), lifePoints, region.nationId);
		else if (type == UnitType.Navy)
			unit = new Navy((UnitId)(uint)units.count(), lifePoints, region.nationId);
		else if (type == UnitType.Vehicle)
			unit = new Vehicle((UnitId)(uint)units.count(), lifePoints, region.nationId);
		else
			return;

		unit.regionId = region.id;
		unit.nationId = region.nationId;
		units.addUnit(unit);
		unit.nationChanged();
		Debugger.Log("New " + type + " unit (" + lifePoints + " LP) in region " + region.name);
	}

	//  Removes at most lifePoints from the region's unit of that type and returns what was removed
	public static uint removeLifePointsFromRegion(Region region, UnitType type, uint lifePoints)
	{
		Unit unit = unitInRegion(region, type);
		if (unit == null || lifePoints == 0)
			return 0;
		uint removed = lifePoints > unit.lifePoints ? unit.lifePoints : lifePoints;
		unit.removeLifePoints(removed);
		return removed;
	}

	//  Takes an amount from the nation's treasury, or throws when it is not there
	public static void pay(Nation nation, ulong amount)
	{
		if (nation == null)
			throw new UnvalidRegionException();
		if (nation.treasury < amount)
			throw new NotEnoughTreasuryException();
		nation.treasury -= amount;
	}
	#endregion

	#region Serialization
	public virtual Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		if (id != null && id.valid())
			parser["id"] = id.value;
		if (playerId != null && playerId.valid())
			parser["playerId"] = playerId.value;
		if (regionDestinationId != null && regionDestinationId.valid())
			parser["regionDestinationId"] = regionDestinationId.value;
		parser["type"] = type.ToString();
		if (canceled)
			parser["canceled"] = canceled;
		if (!enabled)
			parser["enabled"] = enabled;
		if (result != null)
			parser["result"] = result.toDictionary();
		return parser;
	}

	public virtual bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
			return false;
		id = ParserUtil.getOrderIdFromDict(parser, "id", (OrderId)TallenorId.noID);
		idUsed(id);
		playerId = ParserUtil.getPlayerIdFromDict(parser, "playerId", (PlayerId)TallenorId.noID);
		regionDestinationId = ParserUtil.getRegionIdFromDict(parser, "regionDestinationId", (RegionId)TallenorId.noID);
		type = LocalTypes.str2OrderType(ParserUtil.getStringFromDict(parser, "type", OrderType.Undefined.ToString()));
		canceled = ParserUtil.getBooleanFromDict(parser, "canceled", false);
		enabled = ParserUtil.getBooleanFromDict(parser, "enabled", true);
		result = parser.ContainsKey("result") ? OrderResult.create(parser["result"] as Dictionary<string, object>) : null;
		return true;
	}
	#endregion

	public virtual string log()
	{
		return string.Format("[Order id:{0} player:{1} type:{2} destination:{3} canceled:{4} enabled:{5}]", id, playerId, type, regionDestinationId, canceled, enabled);
	}
}
