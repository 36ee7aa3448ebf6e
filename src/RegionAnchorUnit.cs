using UnityEngine;

/// <summary>
/// Anchor of a unit counter (army or navy) on a region: it points at the unit it shows.
/// </summary>
public class RegionAnchorUnit : RegionAnchor
{
	public UnitId unitId;

	public RegionAnchorUnit(uint id, UnitId unitId, Vector3 position) : base(id, RegionAnchorType.Unit, position)
	{
		this.unitId = unitId;
	}
}
