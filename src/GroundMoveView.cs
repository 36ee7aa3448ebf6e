using System;
using UnityEngine;


public class GroundMoveView : MoveView
{
	public static GroundMoveView create(Transform parentTransform, RegionId originRegion, RegionConnection connection)
	{
		GroundMoveView gmv = null;
		// Est-ce que le GameObject existe deja ?
		GroundMoveView[] tmv = parentTransform.gameObject.GetComponentsInChildren<GroundMoveView>(true);
		if ( (tmv != null) && (tmv.Length > 0) )
		{
			foreach (GroundMoveView entity in tmv)
			{
				if (entity.destinationRegion == connection.idRegion) { gmv = entity; gmv.setEnabled(true); break; }
			}
		}
		
	    // si on a pas trouve d'AttackView existant, on en cree un nouveau...
		if (gmv == null)
		{
		    // Charger la prefab depuis les assets, instancier l'arrowView dans la Map et appeller le set orders sur l'arrowView + update
		    UnityEngine.Object prefab = null;
		    GameObject groundMoveViewGameObject = null;
		    string pnfFile = Preferences.prefabsRegionGroundMoveViewPath;
		    prefab = Resources.Load( pnfFile );
		    // Probleme de load ?
		    if ( prefab == null ) { Debugger.LogError("Prefab for GroundMoveView invalid : "+pnfFile); }
		    groundMoveViewGameObject = Instantiate(prefab) as GameObject;
		    if (groundMoveViewGameObject == null) { return (null); }// Object not created...
		    groundMoveViewGameObject.transform.parent = parentTransform;
		    gmv = groundMoveViewGameObject.GetComponent<GroundMoveView>();
		    gmv.moveOrderArrowView = (MoveOrderArrowView.create(groundMoveViewGameObject.transform, originRegion, connection));
		    gmv.moveOrderUnitView = (MoveOrderUnitView.create(groundMoveViewGameObject.transform, connection.properties.orderId));
		    gmv.anchorGameObject = gmv.moveOrderUnitView.gameObject;
		    
		    prefab = null;
		}
		
		return (gmv);
	}
	
	public override void setConnection(RegionId origin, RegionConnection connection)
	{
		base.setConnection(origin, connection);
		// On poste les orders futures pour les fronts de cette region
		moveOrderUnitView.setOrders(ordersId);
		moveOrderArrowView.setOrders(ordersId);
		update();
	}
	// cf: EditorTest_DisplayTurnOrders.CreateDebugRegionStateOrders() #Test_MultipleArmies#
	public override void enableColliders(bool enable)
	{
		if (moveOrderUnitView == null) { return; }// dans le cas d'un route aerien/maritime, il n'y a pas de fleche à afficher.
		moveOrderUnitView.enableColliders(enable);
	}
	// cf: EditorTest_DisplayTurnOrders.CreateDebugRegionStateOrders() #Test_MultipleArmies#
	public override void update()
	{
		if ( (startRegion.valid() == false)
		  || (destinationRegion.valid() == false)
		  || (pOrdersId == null) || (pOrdersId.Length == 0) )
		{ return; }
		
		RegionView[] fromRv = MonoSingleton<GameController>.Instance.regions.viewForRegion(startRegion.toRegion());
		RegionView[] toRv = MonoSingleton<GameController>.Instance.regions.viewForRegion(connection.idRegion.toRegion());
		
		if ( (fromRv == null) || (toRv == null) 
		  || (fromRv[0] == null) || (toRv[0] == null)
		  || (fromRv[0].fortified == null)  || (toRv[0].fortified == null) )
		{ return; }// wait loading...
		
		// S'il n'y a plus d'units ou de fleets dans le move order, on le cache...
		if ( DraftUtils.totalUnitLifePointsInMoveOrders(ordersId) == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		
		foreach (OrderId oid in ordersId)
		{
			MoveOrder order = oid.toOrder(MonoSingleton<GameController>.Instance.orders.playerForOrderId(oid)) as MoveOrder;
			if (order == null) { continue; }
		
			// Espacement entre les villes : Preferences.moveArrowSpacing ;
			Vector3 A = fromRv[0].fortified.transform.position;
			Vector3 B = toRv[0].fortified.transform.position;
			Vector3 AtoB = A - B;
			Vector3 start = (A - AtoB.normalized * Preferences.moveArrowSpacing) - B + B;
			Vector3 end = B - A + AtoB.normalized * Preferences.moveArrowSpacing + A;
			// arrow size max = Preferences.groundMoveArrowMaxLength
			end = Vector3.ClampMagnitude(end - start, Preferences.groundMoveArrowMaxLength) + start;
			
			Vector3 middle = new Vector3( (end.x - start.x) / 2 + start.x, (end.y - start.y) / 2 + start.y, 0 ); // (A + B) / 2
			float height = (end - start).magnitude * Preferences.moveArrowHeight;
			Vector3 normal = Vector3.Cross(end - start, Vector3.forward);
			normal.Normalize();
			Vector3 middleUp = height * normal + middle;
			Vector3 lastMiddle = middleUp;
			
			// les arrow and this...
			start.z = end.z = lastMiddle.z = Preferences.arrowDepth;
		
			// Le MoveOrderUnitView
			if (moveOrderUnitView != null) { moveOrderUnitView.setPosition(lastMiddle); moveOrderUnitView.update(); }
			// Le MoveOrderArrowView
			if (moveOrderArrowView != null) { moveOrderArrowView.setPoints(start, lastMiddle, end); moveOrderArrowView.update(); }
		}
	}
}
