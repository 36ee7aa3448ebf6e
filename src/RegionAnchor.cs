using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point of a region where the map shows something (fort, supply center, port, battle...).
/// The position is local to the region view; RegionAnchorView places its icon there and shows it
/// while the anchor is enabled. Saved with its region (toDictionary / fromDictionary).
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

	#region Serialization
	public virtual Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["id"] = this.id;
		dict["type"] = this.type.ToString();
		dict["position"] = ParserUtil.vector3ToDict(this.position);
		dict["enabled"] = this.enabled;
		return dict;
	}

	public virtual bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return false;
		}

		this.id = ParserUtil.getUInt32FromDict(parser, "id", this.id);
		this.type = LocalTypes.str2RegionAnchorType(ParserUtil.getStringFromDict(parser, "type", this.type.ToString()));
		this.position = ParserUtil.getVector3FromDict(parser, "position", this.position);
		this.enabled = ParserUtil.getBooleanFromDict(parser, "enabled", this.enabled);
		return true;
	}
	#endregion
}
