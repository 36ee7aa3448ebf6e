/*
 * A one-way link from the region that holds it to another region (idRegion): a border, a coast,
 * a sea lane between two ports, or the arrow of a move order (RegionConnectionType). The id is
 * unique among the connections of the holding region (Region.nextFreeConnectionId); distance is
 * the number of moves the link takes (1 for every link of the map).
 * Saved in regions.json inside its region as
 *   { "id", "idRegion", "connectionType" (RegionConnectionType name), "distance", "orderId" (when set) }.
 */
using System.Collections.Generic;

public class RegionConnection
{
	#region Fields
	protected uint pId;
	protected RegionId pIdRegion;
	protected RegionConnectionType pConnectionType;
	protected int pDistance;
	protected RegionConnectionProperties pProperties;
	#endregion

	#region Constructors
	public RegionConnection()
	{
		pId = 0;
		pIdRegion = (RegionId)TallenorId.noID;
		pConnectionType = RegionConnectionType.Undefined;
		pDistance = 1;
		pProperties = new RegionConnectionProperties();
	}

	public RegionConnection(uint id, RegionId idRegion, RegionConnectionType connectionType, int distance) : this()
	{
		pId = id;
		pIdRegion = (idRegion == null) ? (RegionId)TallenorId.noID : idRegion;
		pConnectionType = connectionType;
		pDistance = distance;
	}

	public RegionConnection(RegionConnection connection) : this()
	{
		if (connection == null)
		{
			return;
		}
		pId = connection.pId;
		pIdRegion = connection.pIdRegion;
		pConnectionType = connection.pConnectionType;
		pDistance = connection.pDistance;
		pProperties = new RegionConnectionProperties(connection.pProperties);
	}
	#endregion

	#region Public properties
	public uint id
	{
		get { return pId; }
	}

	public RegionId idRegion
	{
		get { return pIdRegion; }
	}

	public RegionConnectionType connectionType
	{
		get { return pConnectionType; }
	}

	public RegionConnectionProperties properties
	{
		get { return pProperties; }
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = pProperties.toDictionary();
		parser["id"] = pId;
		if (pIdRegion.valid())
		{
			parser["idRegion"] = pIdRegion.value.Value;
		}
		parser["connectionType"] = pConnectionType.ToString();
		parser["distance"] = pDistance;
		return parser;
	}

	public bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return false;
		}
		pId = ParserUtil.getUInt32FromDict(parser, "id", pId);
		pIdRegion = ParserUtil.getRegionIdFromDict(parser, "idRegion", (RegionId)TallenorId.noID);
		pConnectionType = LocalTypes.str2RegionConnectionType(ParserUtil.getStringFromDict(parser, "connectionType", RegionConnectionType.Undefined.ToString()));
		pDistance = ParserUtil.getInt32FromDict(parser, "distance", pDistance);
		pProperties.fromDictionary(parser);
		return pIdRegion.valid() && pConnectionType != RegionConnectionType.Undefined;
	}
	#endregion
}
