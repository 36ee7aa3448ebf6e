/*
 * What a connection carries besides its ends: the move order drawn by a MoveConnection /
 * AttackConnection arrow (orderId, noID for the map's own links). Saved with its connection
 * ("orderId", only when valid).
 */
using System.Collections.Generic;

public class RegionConnectionProperties
{
	#region Fields
	protected OrderId pOrderId;
	#endregion

	#region Constructors
	public RegionConnectionProperties()
	{
		pOrderId = (OrderId)TallenorId.noID;
	}

	public RegionConnectionProperties(RegionConnectionProperties properties) : this()
	{
		if (properties != null)
		{
			pOrderId = properties.pOrderId;
		}
	}
	#endregion

	#region Public properties
	public OrderId orderId
	{
		get { return pOrderId; }
		set { pOrderId = (value == null) ? (OrderId)TallenorId.noID : value; }
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		if (pOrderId.valid())
		{
			parser["orderId"] = pOrderId.value.Value;
		}
		return parser;
	}

	public bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return false;
		}
		pOrderId = ParserUtil.getOrderIdFromDict(parser, "orderId", (OrderId)TallenorId.noID);
		return true;
	}
	#endregion
}
