/*
 * Holds the connection views as child objects and keeps them matched to the current player's
 * orders. addConnection creates a sea or ground move view for move and attack connections; the
 * other methods walk the children to remove, refresh, toggle or enable colliders on each
 * RegionConnectionView.
 */
using UnityEngine;

// DO NOT CHANGE THE OF FILE !

public class RegionConnectionsView: MonoBehaviour
{
    public RegionConnectionsView()
    { }

    /// <summary>
    /// Returns null for any other connection type, for an unknown origin region, or when the
    /// connection's order for the current player is missing or is not a MoveOrder.
    /// </summary>
    public RegionConnectionView addConnection(RegionId origin, RegionConnection connection)
    {
        if(connection.connectionType == RegionConnectionType.AttackConnection || connection.connectionType == RegionConnectionType.MoveConnection)
        {
            Region originRegion = origin.toRegion();

			if(originRegion == null){
				return null;
			}

            Order order = connection.properties.orderId.toOrder(MonoSingleton<GameController>.Instance.players.current.id);
            
            if(order == null || !(order is MoveOrder))
            {
                return null;
            }

            // Any navy life points in the move make it a sea move; otherwise a ground move view is
            // created. In both cases the new view is given the connection at once.
            if ((order as MoveOrder).movedNavyUnitLifePoints > 0)
            {
                SeaMoveView seaMoveView = SeaMoveView.create(transform, origin, connection);
                if (seaMoveView != null)
                {
                    seaMoveView.setConnection(origin, connection);
                }
                return seaMoveView;
            }
            else
            {
                GroundMoveView groundMoveView = GroundMoveView.create(transform, origin, connection);
                if (groundMoveView != null)
                {
                    groundMoveView.setConnection(origin, connection);
                }
                return groundMoveView;
            }
        }

        return null;
    }

    public void removeConnection(RegionConnection connection) {

        if (connection == null) return;

        RegionConnectionView regionConnectionView = null;
        
        foreach (Transform child in transform)
        {
            regionConnectionView = child.gameObject.GetComponent<RegionConnectionView>();
            if (regionConnectionView == null) continue;

            // A child is destroyed only when its view accepts the removal and its connection id
            // matches the one given.
            if (regionConnectionView.onRemove(connection))
            {
				if(regionConnectionView.connection.id == connection.id) {
					Destroy(child.gameObject);
				}
            }
        }

    }

    /// <summary>
    /// Checks each child connection view against the current orders and destroys stale ones. Views
    /// whose order belongs to another player are always removed. A view ending at this region needs
    /// its order to still exist, and any other view needs the region to still hold a connection
    /// with that id; views that pass are updated.
    /// </summary>
    public void updateConnectionsForRegion(Region region)
    {
        if (region == null) return;

        RegionConnectionView regionConnectionView = null;

        foreach (Transform child in transform)
        {
            regionConnectionView = child.gameObject.GetComponent<RegionConnectionView>();
            if (regionConnectionView == null || regionConnectionView.connection == null) continue;
            PlayerId playerId = MonoSingleton<GameController>.Instance.orders.playerForOrderId(regionConnectionView.connection.properties.orderId);

            if (playerId != MonoSingleton<GameController>.Instance.players.current.id)
            {
                regionConnectionView.destroy();
                continue;
            }

            Order order = regionConnectionView.connection.properties.orderId.toOrder(playerId);

            if (region.id == regionConnectionView.connection.idRegion)
            {
                if (order == null)
                {
                    regionConnectionView.destroy();
                    continue;
                }

                regionConnectionView.update();
            }
            else
            {
                if (region.connectionForId(regionConnectionView.connection.id) == null)
                {
                    regionConnectionView.destroy();
                    continue;
                }

                regionConnectionView.update();
            }
        }
    }

    public void enableColliders(bool enable)
    {
        RegionConnectionView connectionView = null;
        foreach (Transform child in transform)
        {
            connectionView = child.gameObject.GetComponent<RegionConnectionView>();
            if(connectionView == null) continue;

            connectionView.enableColliders(enable);
        }
    }

    public void showConnections(bool show = true)
    {
        RegionConnectionView regionConnectionView = null;
        
        foreach (Transform child in transform)
        {
            regionConnectionView = child.gameObject.GetComponent<RegionConnectionView>();
            if (regionConnectionView == null) continue;

            regionConnectionView.setEnabled(show);
        }
    }
}
