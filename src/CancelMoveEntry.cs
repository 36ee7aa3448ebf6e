using UnityEngine;

/*
 * One row of the cancel-move window: the region a queued move order leaves from, the army and navy
 * life points it carries, and a cancel button that hands the order back to the window.
 */
public class CancelMoveEntry : MonoBehaviour
{
	public UILabel originRegionName;
	public UILabel armyCount;
	public UILabel navyCount;
	public UISprite regionNationFlag;

	protected GUICancelMoveForces pWindow;
	protected OrderId pOrderId;

	public void updateEntry(GUICancelMoveForces window, OrderId id)
	{
		pWindow = window;
		pOrderId = id;

		MoveOrder order = id == null ? null : id.toOrder(MonoSingleton<GameController>.Instance.orders.playerForOrderId(id)) as MoveOrder;
		if (order == null)
			return;

		Region origin = order.regionOriginId.toRegion();
		if (originRegionName != null && origin != null)
			originRegionName.text = origin.name;
		if (armyCount != null)
			armyCount.text = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(order.movedArmyUnitLifePoints));
		if (navyCount != null)
			navyCount.text = LocalizeManager.formatLocalNumber(Navy.unitCountForLifePoints(order.movedNavyUnitLifePoints));
		if (regionNationFlag != null && origin != null && origin.nationId.valid() && regionNationFlag.atlas != null && regionNationFlag.atlas.name != string.Empty)
			regionNationFlag.spriteName = ResourceManager.flagNameForNation(origin.nationId.toNation()) + "_Normal";
	}

	//  Cancel button
	public void onCancel()
	{
		if (pWindow != null && pOrderId != null)
			pWindow.onCancelMoveOrder(pOrderId);
	}
}
