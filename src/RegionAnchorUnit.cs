using System.Collections.Generic;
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

	#region Serialization
	public override Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> dict = base.toDictionary();
		if (this.unitId != null && this.unitId.valid())
		{
			dict["unitId"] = this.unitId.ToString();
		}
		return dict;
	}

	public override bool fromDictionary(Dictionary<string, object> parser)
	{
		if (!base.fromDictionary(parser))
		{
			return false;
		}
		this.type = RegionAnchorType.Unit;
		this.unitId = ParserUtil.getUnitIdFromDict(parser, "unitId", this.unitId);
		return true;
	}
	#endregion
}
