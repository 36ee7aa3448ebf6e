using UnityEngine;

/// <summary>
/// Anchor of the economic-help icon of a region (RegionAnchorEcoHelpedView shows the amount).
/// </summary>
public class RegionAnchorEcoHelped : RegionAnchor
{
	public RegionAnchorEcoHelped(uint id, Vector3 position) : base(id, RegionAnchorType.EcoHelped, position)
	{
	}
}
