/*
 * Holds the arrow drawn for a group of move orders along one region connection. create reuses a
 * matching child view or instantiates the prefab under the parent. setOrders then stores the order
 * ids, takes the order type from the first one and rebuilds the MoveArrow. After that the owner
 * positions it through setPoints.
 */
using System;
using UnityEngine;


public class MoveOrderArrowView : MonoBehaviour
{
	// La class MoveOrderArrowView a besoin de connaitre et les ordres de type Move, et la Region d'origine...
	RegionId origin;
	RegionConnection connection;
	OrderId[] ordersId;
	public MoveArrow moveArrow;
	public OrderType orderType;
	

	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public static MoveOrderArrowView create(Transform parentTransform, RegionId originRegion, RegionConnection connection)
	{
		MoveOrderArrowView morv = null;
		MoveOrderArrowView[] tmorv = parentTransform.gameObject.GetComponentsInChildren<MoveOrderArrowView>(true);
		if ( (tmorv != null) && (tmorv.Length > 0) )
		{
			foreach (MoveOrderArrowView entity in tmorv)
			{
				// Reuses an existing child, inactive ones included, whose origin equals the
				// connection's region, so repeated calls do not stack views.
				if (entity.origin == connection.idRegion) { morv = entity; break; }
			}
		}
		
		if (morv == null)
		{
		    string prefabFile = Preferences.prefabsMoveOrderArrowViewPath;
		    UnityEngine.Object prefab = Resources.Load( prefabFile );
		    // Probleme de load ?
		    if ( prefab == null )
		    {
				// A missing prefab is reported through an alert and no view is returned.
				MonoSingleton<GameController>.Instance.showAlert("ERREUR", "Prefab for MoveOrderArrowView invalid : "+prefabFile, MsBoxType.ERROR);
		    	return (null);
		    }

			GameObject moveOrderArrowViewGameObject = Instantiate(prefab) as GameObject;
		    if (moveOrderArrowViewGameObject == null)
		    {
				Debugger.LogWarning("MoveOrderArrowView >> create : moveOrderArrowViewGameObject == null");
		    	return (null); // Object not created...
		    }
		    moveOrderArrowViewGameObject.transform.parent = parentTransform;
		
			morv = moveOrderArrowViewGameObject.GetComponent<MoveOrderArrowView>();
			morv.origin = originRegion;
			morv.connection = connection;
			
		    prefab = null;
		}
		
		return (morv);
	}
	
	// Creation des sprites des fleches...
	public void createMoveArrow()
	{
		if (connection == null)
		{
			Debugger.LogWarning("MoveOrderArrowView >> createMoveArrow : this.connection == null");
			return;
		}

		// Effacer les fleches precedentes...
		if (moveArrow != null) { Destroy(moveArrow.gameObject); }
		
		// Creation de la fleche
		PlayerId pid = MonoSingleton<GameController>.Instance.orders.playerForOrderId(connection.properties.orderId);
		// Without a known player for the connection's order, no arrow is built.
		if ( (pid == null) || (pid == TallenorId.noID) ) { return; }
		Order order = connection.properties.orderId.toOrder(pid);
		// The arrow is built from the orders: whether navy units in them still have life points,
		// how many orders there are, whether they attack, and whether this view's origin is the
		// order's destination.
		moveArrow = MoveArrow.create(this.transform,
		  DraftUtils.totalUnitLifePointsInMoveOrders(ordersId, UnitType.Navy) != 0,
		  ordersId.Length,
		  (orderType == OrderType.Attack),
		  (origin == order.regionDestinationId));
		
		update();
	}
     
    // Cache Method ...
    public void setPoints(Vector3 start, Vector3 end)
    {
		// Until createMoveArrow has built an arrow, point updates are ignored.
		if (moveArrow == null) { return; }
    	moveArrow.setPoints(start, end);
    }
    public void setPoints(Vector3 start, Vector3 middle, Vector3 end)
    {
		if (moveArrow == null) { return; }
		moveArrow.setPoints(start, middle, end);
    }
    
    public void update()
    {
    }
	
	public void setOrders(OrderId[] ordersId)
	{
		// ordersId must hold at least one entry, because the first one decides the player and the
		// order type for the whole group.
		this.ordersId = ordersId;
		
		// Creation de la fleche
		PlayerId pid = MonoSingleton<GameController>.Instance.orders.playerForOrderId(ordersId[0]);
		if ( (pid == null) || (pid == TallenorId.noID) ) { return; }
		orderType = (ordersId[0].toOrder(pid) as MoveOrder).type;
		createMoveArrow();
		
		update();
	}
}
