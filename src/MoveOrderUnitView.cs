using UnityEngine;

/// <summary>
/// Counter shown on a move arrow: the units (army or navy life points) that the orders of the
/// arrow carry, placed at the top of the arrow's curve by GroundMoveView / SeaMoveView.
/// </summary>
public class MoveOrderUnitView : MonoBehaviour
{
	#region members
	public UISprite unitSprite;
	public UILabel unitCount;
	protected OrderId[] pOrdersId;
	#endregion

	public static MoveOrderUnitView create(Transform parentTransform, OrderId orderId)
	{
		if (parentTransform == null)
		{
			return null;
		}

		string prefabPath = Preferences.prefabMoveOrderUnitViewPath;
		UnityEngine.Object prefab = Resources.Load(prefabPath);
		if (prefab == null)
		{
			Debugger.LogError("Prefab for MoveOrderUnitView invalid : " + prefabPath);
			return null;
		}

		GameObject moveOrderUnitViewGameObject = Instantiate(prefab) as GameObject;
		if (moveOrderUnitViewGameObject == null)
		{
			return null;
		}
		moveOrderUnitViewGameObject.transform.parent = parentTransform;

		MoveOrderUnitView view = moveOrderUnitViewGameObject.GetComponent<MoveOrderUnitView>();
		if (view == null)
		{
			view = moveOrderUnitViewGameObject.AddComponent<MoveOrderUnitView>();
		}

		if (orderId != null && orderId.valid())
		{
			view.pOrdersId = new OrderId[] { orderId };
		}

		return view;
	}

	public void setOrders(OrderId[] ordersId)
	{
		pOrdersId = ordersId;
		update();
	}

	public void setPosition(Vector3 position)
	{
		transform.position = position;
	}

	public void enableColliders(bool enable)
	{
		Collider lCollider = GetComponent<Collider>();
		if (lCollider != null)
		{
			lCollider.enabled = enable;
		}
	}

	/// <summary>
	/// A click on the counter offers its orders for cancellation in the cancel window.
	/// </summary>
	private void OnClick()
	{
		GameController controller = MonoSingleton<GameController>.Instance;
		if (!controller.allowUserInteraction || controller.orders == null || pOrdersId == null || pOrdersId.Length == 0)
		{
			return;
		}

		foreach (OrderId queued in controller.orders.cancelQueue())
		{
			controller.orders.removeToCancelQueue(queued);
		}
		foreach (OrderId orderId in pOrdersId)
		{
			controller.orders.addToCancelQueue(orderId);
		}
		controller.showGUICancelMoveForces();
	}

	/// <summary>
	/// Shows the life points the orders move: the fleet when there is one, else the army.
	/// </summary>
	public void update()
	{
		if (pOrdersId == null || pOrdersId.Length == 0)
		{
			return;
		}

		uint navyLifePoints = DraftUtils.totalUnitLifePointsInMoveOrders(pOrdersId, UnitType.Navy);
		uint armyLifePoints = DraftUtils.totalUnitLifePointsInMoveOrders(pOrdersId, UnitType.Army);

		if (unitCount != null)
		{
			unitCount.text = string.Concat("[b]", LocalizeManager.formatLocalNumber(navyLifePoints > 0 ? navyLifePoints : armyLifePoints), "[-]");
		}

		if (unitSprite != null)
		{
			unitSprite.spriteName = (navyLifePoints > 0) ? "Navy" : "Army";
			unitSprite.MakePixelPerfect();
		}
	}
}
