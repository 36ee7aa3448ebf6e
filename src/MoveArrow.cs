/*
 * Creates move arrows from prefabs and passes their points to an EndCap3dArrow on the same
 * GameObject, adding that component when it is absent. Start, and every setPoints call that
 * changes a point, goes through Init, which forwards start, middle and end. The two-point
 * setPoints sets middle to start, and EndCap3dArrow reads that as a straight arrow.
 */
using System;
using UnityEngine;
using Vectrosity;

public class MoveArrow : MonoBehaviour
{
	public Vector3 start;
	public Vector3 middle;
	public Vector3 end;
	private EndCap3dArrow endCap3dArrow;
	private Vector3 lastPosition;
	public bool inited;
	public bool refreshOnUpdate;
	
	/// <summary>
	/// Naval arrows pick a prefab by order count and by destination; army arrows depend only on
	/// order count. A missing prefab shows an error alert and returns null, and the result is also
	/// null when the instance has no MoveArrow component.
	/// </summary>
	public static MoveArrow create(Transform parentTransform, bool isNaval, int ordersNumber, bool isAttack, bool isDestination = true)
	{
		string prefabArrow;
		
		if(isNaval)
		{
			if(ordersNumber > 1)
			{
				if(isDestination)
					prefabArrow = Preferences.prefabsRegionNavyMultipleArrowPath;
				else
					prefabArrow = Preferences.prefabsRegionNavyMultipleArrow2Path;
			} else
			{
				if(isDestination)
					prefabArrow = Preferences.prefabsRegionNavyArrowPath;
				else
					prefabArrow = Preferences.prefabsRegionNavyArrow2Path;
			}
		} else
		{
			if(ordersNumber > 1)
			{
				prefabArrow = Preferences.prefabsRegionArmyMultipleArrowPath;
				
			}else
			{
				prefabArrow = Preferences.prefabsRegionArmyArrowPath;
			}
		}
		
		UnityEngine.Object prefab = Resources.Load(prefabArrow);
		if (prefab == null)
		{
			GameController.Instance.showAlert("ERREUR", string.Format("Prefab for MoveArrow invalid : {0}", prefabArrow), MsBoxType.ERROR);
			return null;
		}
		GameObject moveArrowObject = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		if (moveArrowObject == null)
		{
			return null;
		}
		moveArrowObject.transform.parent = parentTransform;
		MoveArrow moveArrow = moveArrowObject.GetComponent<MoveArrow>();
		prefab = null;
		return moveArrow;
	}

	private void Start()
	{
		this.Init();
	}

	public void setPoints(Vector3 start, Vector3 end)
	{
		if (start == this.start && start == this.middle && end == this.end)
		{
			return;
		}
		this.start = start;
		this.middle = this.start;
		this.end = end;
		this.update();
	}

	public void setPoints(Vector3 start, Vector3 middle, Vector3 end)
	{
		if (start == this.start && middle == this.middle && end == this.end)
		{
			return;
		}
		this.start = start;
		this.middle = middle;
		this.end = end;
		this.update();
	}

	public void update()
	{
		Init();
	}
	
	private void Init()
	{
		endCap3dArrow = GetComponent(typeof(EndCap3dArrow)) as EndCap3dArrow;
		if (this.endCap3dArrow == null)
		{
			endCap3dArrow = gameObject.AddComponent<EndCap3dArrow>();
		}
		endCap3dArrow.setPoints(start, middle, end);
	}

	private void LateUpdate()
	{
		if (!refreshOnUpdate)
			return;
		
		// Compares against the position stored last frame, so Refresh is called once for each
		// frame in which the object moved.
		if (this.lastPosition != this.transform.position)
		{
			this.Refresh();
		}
		this.lastPosition = this.transform.position;
	}
	public void Refresh()
	{
	}
}
