using UnityEngine;

/// <summary>
/// A point of a region where the map shows something (fort, supply center, port, battle...).
/// The position is local to the region view; RegionAnchorView places its icon there and shows it
/// while the anchor is enabled. The region builds its anchors again from its state; they are not saved.
/// </summary>
public class RegionAnchor
{
	#region members
	public uint id;
	public RegionAnchorType type;
	public Vector3 position;
	public bool enabled;
	#endregion

	public RegionAnchor(uint id, RegionAnchorType type, Vector3 position)
	{
		this.id = id;
		this.type = type;
		this.position = position;
		this.enabled = true;
	}
}
