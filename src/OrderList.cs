/*
 * Keeps each player's orders in a list keyed by the numeric player id, and finds an order by id by
 * scanning every list with Order.sameId. The cancel queue accepts only ids of orders already in
 * those lists. executeOrderCancelQueue cancels one order, removes its arrow connection from the
 * origin region and renumbers the player's remaining rounds. fromDictionary clears everything,
 * then rebuilds the orders before the queue, because queued ids are accepted only for orders
 * already loaded.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * The move orders given during the season, per player in the order they were given (the i-th order
 * runs in round i at the end of the season), and the cancel queue: the orders picked on the map to be
 * offered for cancellation in the cancel window. Saved as orders.json:
 * { "orders": { "<playerId>": [ order, ... ] }, "cancelQueue": [ orderId, ... ] }.
 */
public class OrderList
{
	#region Fields
	/// <summary>
	/// Keyed by PlayerId.value; a player who has given no order has no entry.
	/// </summary>
	protected Dictionary<uint, List<Order>> pOrders;
	protected List<OrderId> pCancelQueue;
	#endregion

	public OrderList()
	{
		pOrders = new Dictionary<uint, List<Order>>();
		pCancelQueue = new List<OrderId>();
	}

	#region Orders
	public void addOrderForPlayer(MoveOrder order, PlayerId id)
	{
		if (order == null || id == null || !id.valid())
			return;
		// The player's list is created on the first order; later orders are appended, so the list
		// index follows the order in which they were given.
		if (!pOrders.ContainsKey(id.value.Value))
			pOrders[id.value.Value] = new List<Order>();
		pOrders[id.value.Value].Add(order);
	}

	public int orderCountForPlayer(PlayerId id)
	{
		if (id == null || !id.valid() || !pOrders.ContainsKey(id.value.Value))
			return 0;
		return pOrders[id.value.Value].Count;
	}

	public Order[] ordersForPlayer(PlayerId id)
	{
		if (id == null || !id.valid() || !pOrders.ContainsKey(id.value.Value))
			return null;
		// Returns a copy, so callers cannot reorder the stored list; gives null, not an empty
		// array, for a player without orders.
		return pOrders[id.value.Value].ToArray();
	}

	//  Move orders of every player leaving a region with the given type (Move or Attack)
	public Order[] ordersForTypeAndRegionOrigin(OrderType orderType, RegionId regionOriginId)
	{
		List<Order> found = new List<Order>();
		foreach (KeyValuePair<uint, List<Order>> pair in pOrders)
		{
			foreach (Order order in pair.Value)
			{
				MoveOrder move = order as MoveOrder;
				// sameId is false when either id is null or invalid, so an invalid origin matches
				// no order.
				if (move != null && move.type == orderType && Order.sameId(move.regionOriginId, regionOriginId))
					found.Add(move);
			}
		}
		return found.ToArray();
	}

	public PlayerId playerForOrderId(OrderId orderId)
	{
		Order order = orderWithId(orderId);
		return order == null ? (PlayerId)TallenorId.noID : order.playerId;
	}

	protected Order orderWithId(OrderId orderId)
	{
		if (orderId == null || !orderId.valid())
			return null;
		foreach (KeyValuePair<uint, List<Order>> pair in pOrders)
		{
			foreach (Order order in pair.Value)
			{
				if (Order.sameId(order.id, orderId))
					return order;
			}
		}
		return null;
	}

	//  Drops every order and the cancel queue (end of season)
	public void reset()
	{
		pOrders = new Dictionary<uint, List<Order>>();
		pCancelQueue = new List<OrderId>();
	}
	#endregion

	#region Cancel queue
	public OrderId[] cancelQueue()
	{
		return pCancelQueue.ToArray();
	}

	public void addToCancelQueue(OrderId orderId)
	{
		// Ids of unknown orders are ignored, and an id already queued (compared by value) is not
		// added twice.
		if (orderWithId(orderId) == null)
			return;
		foreach (OrderId queued in pCancelQueue)
		{
			if (Order.sameId(queued, orderId))
				return;
		}
		pCancelQueue.Add(orderId);
	}

	public void removeToCancelQueue(OrderId orderId)
	{
		// Removes every entry equal by value; an absent id leaves the queue unchanged.
		pCancelQueue.RemoveAll(queued => Order.sameId(queued, orderId));
	}

	//  Cancels the order: its troops go back to their region, its arrow goes, and the player gets the move back
	public void executeOrderCancelQueue(OrderId orderId)
	{
		MoveOrder order = orderWithId(orderId) as MoveOrder;
		if (order == null)
			return;

		order.cancel();

		Region origin = order.regionOriginId.toRegion();
		if (origin != null)
		{
			// The map arrow is found through the connection that carries this order's id on the
			// origin region.
			RegionConnection connection = origin.connectionForOrderId(order.id);
			if (connection != null)
				origin.removeConnection(connection.id);
		}

		if (order.playerId != null && order.playerId.valid() && pOrders.ContainsKey(order.playerId.value.Value))
		{
			List<Order> orders = pOrders[order.playerId.value.Value];
			orders.Remove(order);
			// Rounds are renumbered from 0 so they stay equal to list positions: with rounds 0, 1,
			// 2, cancelling round 1 leaves rounds 0 and 1.
			for (int i = 0; i < orders.Count; i++)
			{
				MoveOrder move = orders[i] as MoveOrder;
				if (move != null)
					move.round = i;
			}
		}
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		Dictionary<string, object> ordersParser = new Dictionary<string, object>();
		foreach (KeyValuePair<uint, List<Order>> pair in pOrders)
		{
			List<object> playerOrders = new List<object>();
			foreach (Order order in pair.Value)
				playerOrders.Add(order.toDictionary());
			ordersParser[pair.Key.ToString()] = playerOrders;
		}
		parser["orders"] = ordersParser;

		List<object> queueParser = new List<object>();
		foreach (OrderId orderId in pCancelQueue)
			queueParser.Add(orderId.value);
		parser["cancelQueue"] = queueParser;
		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		// Reset first so a load replaces the current state; a null parser leaves both collections
		// empty.
		reset();
		if (parser == null)
			return;

		Dictionary<string, object> ordersParser = parser.ContainsKey("orders") ? parser["orders"] as Dictionary<string, object> : null;
		if (ordersParser != null)
		{
			foreach (KeyValuePair<string, object> pair in ordersParser)
			{
				PlayerId playerId = PlayerId.parse(pair.Key);
				List<object> playerOrders = pair.Value as List<object>;
				if (playerId == null || !playerId.valid() || playerOrders == null)
					continue;
				foreach (object orderParser in playerOrders)
				{
					// Every saved entry is read back as a MoveOrder; one that is not a dictionary
					// fails fromDictionary and is skipped.
					MoveOrder order = new MoveOrder();
					if (order.fromDictionary(orderParser as Dictionary<string, object>))
						addOrderForPlayer(order, playerId);
				}
			}
		}

		List<object> queueParser = parser.ContainsKey("cancelQueue") ? parser["cancelQueue"] as List<object> : null;
		if (queueParser != null)
		{
			foreach (object value in queueParser)
			{
				if (value == null)
					continue;
				// Values are parsed from their string form; the queue check keeps only ids of
				// orders loaded above.
				addToCancelQueue(OrderId.parse(value.ToString()));
			}
		}
		Debugger.Log("OrderList loaded: " + pOrders.Count + " player(s) with orders");
	}
	#endregion
}
