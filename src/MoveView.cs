using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the views of a move or attack order on the map (GroundMoveView, SeaMoveView): one view
/// per destination of a region, gathering every order of the current player going there. It holds
/// the arrow (MoveOrderArrowView) and the unit counter (MoveOrderUnitView) the subclasses place.
/// </summary>
public class MoveView : RegionConnectionView
{
	#region members
	public RegionId destinationRegion = (RegionId)TallenorId.noID;
	public MoveOrderArrowView moveOrderArrowView;
	public MoveOrderUnitView moveOrderUnitView;
	public GameObject anchorGameObject;
	protected OrderId[] pOrdersId;
	#endregion

	#region accessors
	/// <summary>
	/// Orders shown by this view (all going from the origin region to destinationRegion).
	/// </summary>
	public OrderId[] ordersId
	{
		get { return pOrdersId; }
		set { pOrdersId = value; }
	}
	#endregion

	/// <summary>
	/// Takes the connection's order into the view's orders, then lets the base keep the connection.
	/// </summary>
	public override void setConnection(RegionId origin, RegionConnection connection)
	{
		if (origin == null || !origin.valid() || connection == null || !connection.idRegion.valid())
		{
			return;
		}

		destinationRegion = connection.idRegion;

		OrderId orderId = (connection.properties == null) ? null : connection.properties.orderId;
		if (orderId != null && orderId.valid())
		{
			List<OrderId> list = (pOrdersId == null) ? new List<OrderId>() : new List<OrderId>(pOrdersId);
			if (!list.Contains(orderId))
			{
				list.Add(orderId);
			}
			pOrdersId = list.ToArray();
		}

		base.setConnection(origin, connection);
	}

	/// <summary>
	/// Drops the connection's order from the view; the view may go once it shows no order.
	/// </summary>
	public override bool onRemove(RegionConnection connection)
	{
		if (connection == null || connection.properties == null || pOrdersId == null)
		{
			return true;
		}

		List<OrderId> list = new List<OrderId>(pOrdersId);
		list.Remove(connection.properties.orderId);
		pOrdersId = list.ToArray();

		return pOrdersId.Length == 0;
	}
}
