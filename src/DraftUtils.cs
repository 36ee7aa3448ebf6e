/*
 * Static helpers that sum the unit life points carried by move orders, reading orders from the
 * GameController's shared order registry. ordersToOrderIds turns orders into ids.
 * totalUnitLifePointsInMoveOrders resolves ids back to move orders through their owning player.
 * lifePointsForRegionOrders instead queries the registry by the region the orders leave from.
 */
using System.Collections.Generic;

public class DraftUtils
{
	public DraftUtils ()
	{
	}
	
	/// <summary>
	/// Returns null, not an empty array, when there is nothing to convert, so callers must check
	/// for null.
	/// </summary>
	public static OrderId[] ordersToOrderIds(Order[] orders) {
		if (orders == null || orders.Length == 0) {
			return null;
		}
		List<OrderId> orderIds = new List<OrderId>();
		foreach (Order order in orders) {
			orderIds.Add(order.id);
		}
		return orderIds.ToArray();
	}
	
	/// <summary>
	/// Each id is resolved first to its owning player, then to a MoveOrder; ids that resolve to
	/// other order kinds add nothing.
	/// </summary>
	public static uint totalUnitLifePointsInMoveOrders(OrderId[] ordersId, UnitType unitTypeFilter=UnitType.None, bool removeCancelledOrders=true)
	{
		uint lifePoints = 0;
		foreach (OrderId orderId in ordersId) {
			PlayerId pid = MonoSingleton<GameController>.Instance.orders.playerForOrderId(orderId);
			MoveOrder order = orderId.toOrder(pid) as MoveOrder;
			// With removeCancelledOrders true, which is the default, disabled or cancelled orders
			// are skipped; passing false counts them too.
			if (order == null || (removeCancelledOrders && (!order.enabled || order.canceled))) {
				continue;
			}
			if (unitTypeFilter == UnitType.Navy) {
				lifePoints += order.movedNavyUnitLifePoints;
			}
			else if (unitTypeFilter == UnitType.Army) {
				lifePoints += order.movedArmyUnitLifePoints;
			}
			else {
				// Any filter other than Navy or Army, including the default None, counts both
				// kinds: an order moving 3 navy and 5 army points adds 8.
				lifePoints += order.movedNavyUnitLifePoints + order.movedArmyUnitLifePoints;
			}
		}
		return lifePoints;
	}
	
	/// <summary>
	/// Sums only army or only navy points of the Move and Attack orders leaving the region; a unit
	/// type other than Army or Navy yields 0.
	/// </summary>
	public static uint lifePointsForRegionOrders(UnitType unitType, RegionId regionId)
	{
		uint lifePoints = 0;
		Order[] orders = MonoSingleton<GameController>.Instance.orders.ordersForTypeAndRegionOrigin(OrderType.Move, regionId);
		foreach (Order order in orders) {
			if (unitType == UnitType.Army) {
				lifePoints += (order as MoveOrder).movedArmyUnitLifePoints;
			} else if (unitType == UnitType.Navy) {
				lifePoints += (order as MoveOrder).movedNavyUnitLifePoints;
			}
		}
		
		// Attack orders are read through MoveOrder as well, so both order types contribute the
		// same moved-points fields.
		orders = MonoSingleton<GameController>.Instance.orders.ordersForTypeAndRegionOrigin(OrderType.Attack, regionId);
		foreach (Order order in orders) {
			if (unitType == UnitType.Army) {
				lifePoints += (order as MoveOrder).movedArmyUnitLifePoints;
			} else if (unitType == UnitType.Navy) {
				lifePoints += (order as MoveOrder).movedNavyUnitLifePoints;
			}
		}
		return lifePoints;
	}
}
