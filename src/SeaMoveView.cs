using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// View of a move or attack order carried by a fleet: the arrow runs from the origin's port to the
/// destination's port (or to the destination's sea-port when the destination is a sea region).
/// </summary>
public class SeaMoveView : MoveView
{
	public static SeaMoveView create(Transform parentTransform, RegionId originRegion, RegionConnection connection)
	{
		if (parentTransform == null || connection == null)
		{
			return null;
		}

		SeaMoveView smv = null;

		// reuse the view already going to that destination
		SeaMoveView[] views = parentTransform.gameObject.GetComponentsInChildren<SeaMoveView>(true);
		if (views != null)
		{
			foreach (SeaMoveView entity in views)
			{
				if (entity.destinationRegion == connection.idRegion)
				{
					smv = entity;
					smv.setEnabled(true);
					break;
				}
			}
		}

		if (smv != null)
		{
			return smv;
		}

		string prefabPath = Preferences.prefabsRegionSeaMoveViewPath;
		UnityEngine.Object prefab = Resources.Load(prefabPath);
		if (prefab == null)
		{
			Debugger.LogError("Prefab for SeaMoveView invalid : " + prefabPath);
			return null;
		}

		GameObject seaMoveViewGameObject = Instantiate(prefab) as GameObject;
		if (seaMoveViewGameObject == null)
		{
			return null;
		}
		seaMoveViewGameObject.transform.parent = parentTransform;

		smv = seaMoveViewGameObject.GetComponent<SeaMoveView>();
		if (smv == null)
		{
			smv = seaMoveViewGameObject.AddComponent<SeaMoveView>();
		}

		smv.moveOrderArrowView = MoveOrderArrowView.create(seaMoveViewGameObject.transform, originRegion, connection);
		smv.moveOrderUnitView = MoveOrderUnitView.create(seaMoveViewGameObject.transform, connection.properties.orderId);
		if (smv.moveOrderUnitView != null)
		{
			smv.anchorGameObject = smv.moveOrderUnitView.gameObject;
		}

		return smv;
	}

	/// <summary>
	/// Where an attacking fleet stands at its destination: [0] off the coast, in the sea next to the
	/// defender's port, [1] at the defender's port. Null when the defender has no sea next to it.
	/// </summary>
	public static Vector3[] getAttackerPositionAtDestination(RegionView defenderRegionView)
	{
		if (defenderRegionView == null || defenderRegionView.region == null)
		{
			return null;
		}

		Vector3 portPosition = portPositionForView(defenderRegionView);

		RegionConnection[] connections = defenderRegionView.region.connectionsForType(RegionConnectionType.AdjacentSeaGround);
		if (connections == null)
		{
			return null;
		}

		foreach (RegionConnection connection in connections)
		{
			if (connection == null || !connection.idRegion.valid())
			{
				continue;
			}

			RegionView[] seaViews = MonoSingleton<GameController>.Instance.regions.viewForRegion(connection.idRegion.toRegion());
			if (seaViews == null || seaViews.Length == 0 || seaViews[0] == null)
			{
				continue;
			}

			Vector3 seaPosition = portPositionForView(seaViews[0]);
			Vector3 offshore = Vector3.Lerp(seaPosition, portPosition, 0.5f);
			offshore.z = portPosition.z;

			return new Vector3[] { offshore, portPosition };
		}

		return null;
	}

	public override void setConnection(RegionId origin, RegionConnection connection)
	{
		base.setConnection(origin, connection);

		if (pOrdersId == null || pOrdersId.Length == 0)
		{
			return;
		}
		if (moveOrderUnitView != null)
		{
			moveOrderUnitView.setOrders(ordersId);
		}
		if (moveOrderArrowView != null)
		{
			moveOrderArrowView.setOrders(ordersId);
		}
		update();
	}

	public override void enableColliders(bool enable)
	{
		if (moveOrderUnitView == null)
		{
			return;
		}
		moveOrderUnitView.enableColliders(enable);
	}

	public override void update()
	{
		if (startRegion == null || !startRegion.valid() || destinationRegion == null || !destinationRegion.valid()
			|| pOrdersId == null || pOrdersId.Length == 0)
		{
			return;
		}

		RegionView[] fromRv = MonoSingleton<GameController>.Instance.regions.viewForRegion(startRegion.toRegion());
		RegionView[] toRv = MonoSingleton<GameController>.Instance.regions.viewForRegion(destinationRegion.toRegion());
		if (fromRv == null || toRv == null || fromRv.Length == 0 || toRv.Length == 0 || fromRv[0] == null || toRv[0] == null)
		{
			return;
		}

		// no fleet left in the orders: nothing to show
		if (DraftUtils.totalUnitLifePointsInMoveOrders(ordersId) == 0)
		{
			gameObject.SetActive(false);
			return;
		}

		Vector3 start = portPositionForView(fromRv[0]);
		Vector3 end = portPositionForView(toRv[0]);
		Vector3 startToEnd = end - start;

		// keep the arrow off the icons at both ends
		start = start + startToEnd.normalized * Preferences.moveArrowSpacing;
		end = end - startToEnd.normalized * Preferences.moveArrowSpacing;

		Vector3 middle = (start + end) * 0.5f;
		float height = (end - start).magnitude * Preferences.moveArrowHeight;
		Vector3 normal = Vector3.Cross(end - start, Vector3.forward);
		normal.Normalize();
		Vector3 middleUp = middle + normal * height;

		start.z = end.z = middleUp.z = Preferences.arrowDepth;

		if (moveOrderUnitView != null)
		{
			moveOrderUnitView.setPosition(middleUp);
			moveOrderUnitView.update();
		}
		if (moveOrderArrowView != null)
		{
			moveOrderArrowView.setPoints(start, middleUp, end);
			moveOrderArrowView.update();
		}
	}

	/// <summary>
	/// World position of a region's port: the port anchor of a ground region, the sea-port anchor
	/// of a sea region, else the fort anchor, else the view itself.
	/// </summary>
	protected static Vector3 portPositionForView(RegionView regionView)
	{
		if (regionView.port != null)
		{
			return regionView.port.transform.position;
		}

		SeaRegionView seaRegionView = regionView as SeaRegionView;
		if (seaRegionView != null)
		{
			RegionAnchorView seaPort = seaRegionView.seaPortAnchorView();
			if (seaPort != null)
			{
				return seaPort.transform.position;
			}
			return seaRegionView.bounds.center;
		}

		if (regionView.fortified != null)
		{
			return regionView.fortified.transform.position;
		}

		return regionView.transform.position;
	}
}
