using System.Collections.Generic;

/*
 * What an executed order did, kept by the StatisticsManager for the turn it was given: the kind of
 * order, the region it targeted, the treasury it cost and the life points it put on the map (units
 * built, units raised by an economic help). Subclasses add the figures of their own kind; create()
 * rebuilds the right class from a saved dictionary.
 */
public class OrderResult
{
	#region Constructors
	public OrderResult()
	{
		orderType = OrderType.Undefined;
		destinationRegion = (RegionId)TallenorId.noID;
		treasurySpent = 0;
		unitLifePoints = 0;
	}

	public OrderResult(OrderType orderType, RegionId destinationRegion) : this()
	{
		this.orderType = orderType;
		this.destinationRegion = destinationRegion;
	}
	#endregion

	#region Properties
	public OrderType orderType { get; set; }
	public RegionId destinationRegion { get; set; }
	public ulong treasurySpent { get; set; }
	public uint unitLifePoints { get; set; }
	#endregion

	#region Serialization
	public virtual Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		parser["orderType"] = orderType.ToString();
		if (destinationRegion != null && destinationRegion.valid())
			parser["destinationRegion"] = destinationRegion.value;
		if (treasurySpent != 0)
			parser["treasurySpent"] = treasurySpent;
		if (unitLifePoints != 0)
			parser["unitLifePoints"] = unitLifePoints;
		return parser;
	}

	public virtual void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
			return;
		orderType = LocalTypes.str2OrderType(ParserUtil.getStringFromDict(parser, "orderType", OrderType.Undefined.ToString()));
		destinationRegion = ParserUtil.getRegionIdFromDict(parser, "destinationRegion", (RegionId)TallenorId.noID);
		treasurySpent = ParserUtil.getUInt64FromDict(parser, "treasurySpent", 0);
		unitLifePoints = ParserUtil.getUInt32FromDict(parser, "unitLifePoints", 0);
	}

	//  Rebuilds a result of the class matching its saved order type
	public static OrderResult create(Dictionary<string, object> parser)
	{
		if (parser == null)
			return null;
		OrderType type = LocalTypes.str2OrderType(ParserUtil.getStringFromDict(parser, "orderType", OrderType.Undefined.ToString()));
		OrderResult result = null;
		if (type == OrderType.Move || type == OrderType.Attack)
			result = new MoveOrderResult();
		else if (type == OrderType.Subversion)
			result = new SubversionOrderResult();
		else
			result = new OrderResult();
		result.fromDictionary(parser);
		return result;
	}
	#endregion

	public virtual string log()
	{
		return string.Format("[OrderResult type:{0} region:{1} treasurySpent:{2} unitLifePoints:{3}]", orderType, destinationRegion, treasurySpent, unitLifePoints);
	}
}
