/*
 * Holds what MoveOrder.execute records when a move or attack runs, for later reading and logging.
 * The record is built in two steps: the three-argument constructor sets the order type and both
 * regions, and execute then sets the nations and life-point counts through the public setters.
 * Fields still at their defaults are left out of the dictionary, and fromDictionary restores those
 * same defaults for absent keys, so a round trip keeps the values.
 */
using System.Collections.Generic;

/*
 * Result of a move order: where the troops came from and went, whose regions they were when the
 * order ran, what the destination held before they arrived and how many life points moved. The
 * order type tells a plain move (own or free region) from an attack.
 */
public class MoveOrderResult : OrderResult
{
	#region Constructors
	/// <summary>
	/// Every field starts at noID or zero, the same defaults fromDictionary falls back to, so an
	/// empty result and a deserialized one agree.
	/// </summary>
	public MoveOrderResult() : base()
	{
		originRegion = (RegionId)TallenorId.noID;
		originNation = (NationId)TallenorId.noID;
		destinationNation = (NationId)TallenorId.noID;
		initialDestRegionArmyUnitLifePoints = 0;
		initialDestRegionNavyUnitLifePoints = 0;
		movedArmyUnitLifePoints = 0;
		movedNavyUnitLifePoints = 0;
	}

	/// <summary>
	/// Chaining to this() resets the nations and counts first, so fields that execute never sets
	/// stay at noID or zero.
	/// </summary>
	public MoveOrderResult(OrderType orderType, RegionId originRegion, RegionId destinationRegion) : this()
	{
		this.orderType = orderType;
		this.originRegion = originRegion;
		this.destinationRegion = destinationRegion;
	}
	#endregion

	#region Properties
	public RegionId originRegion { get; set; }
	public NationId originNation { get; set; }
	public NationId destinationNation { get; set; }
	/// <summary>
	/// Read from the destination before the moved troops are added, so it shows what the region
	/// held before arrival.
	/// </summary>
	public uint initialDestRegionArmyUnitLifePoints { get; set; }
	public uint initialDestRegionNavyUnitLifePoints { get; set; }
	public uint movedArmyUnitLifePoints { get; set; }
	public uint movedNavyUnitLifePoints { get; set; }
	#endregion

	#region Serialization
	/// <summary>
	/// Null or invalid ids and zero counts are skipped, so a move of 5 army and 0 navy writes
	/// movedArmyUnitLifePoints = 5 and no navy key.
	/// </summary>
	public override Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = base.toDictionary();
		if (originRegion != null && originRegion.valid())
			parser["originRegion"] = originRegion.value;
		if (originNation != null && originNation.valid())
			parser["originNation"] = originNation.value;
		if (destinationNation != null && destinationNation.valid())
			parser["destinationNation"] = destinationNation.value;
		if (initialDestRegionArmyUnitLifePoints != 0)
			parser["initialDestRegionArmyUnitLifePoints"] = initialDestRegionArmyUnitLifePoints;
		if (initialDestRegionNavyUnitLifePoints != 0)
			parser["initialDestRegionNavyUnitLifePoints"] = initialDestRegionNavyUnitLifePoints;
		if (movedArmyUnitLifePoints != 0)
			parser["movedArmyUnitLifePoints"] = movedArmyUnitLifePoints;
		if (movedNavyUnitLifePoints != 0)
			parser["movedNavyUnitLifePoints"] = movedNavyUnitLifePoints;
		return parser;
	}

	public override void fromDictionary(Dictionary<string, object> parser)
	{
		// A null dictionary returns early, leaving the object unchanged and the base state unread.
		if (parser == null)
			return;
		base.fromDictionary(parser);
		// A missing key reads back as noID or 0, matching what toDictionary leaves out.
		originRegion = ParserUtil.getRegionIdFromDict(parser, "originRegion", (RegionId)TallenorId.noID);
		originNation = ParserUtil.getNationIdFromDict(parser, "originNation", (NationId)TallenorId.noID);
		destinationNation = ParserUtil.getNationIdFromDict(parser, "destinationNation", (NationId)TallenorId.noID);
		initialDestRegionArmyUnitLifePoints = ParserUtil.getUInt32FromDict(parser, "initialDestRegionArmyUnitLifePoints", 0);
		initialDestRegionNavyUnitLifePoints = ParserUtil.getUInt32FromDict(parser, "initialDestRegionNavyUnitLifePoints", 0);
		movedArmyUnitLifePoints = ParserUtil.getUInt32FromDict(parser, "movedArmyUnitLifePoints", 0);
		movedNavyUnitLifePoints = ParserUtil.getUInt32FromDict(parser, "movedNavyUnitLifePoints", 0);
	}
	#endregion

	public override string log()
	{
		return string.Format("[MoveOrderResult type:{0} origin:{1} (nation {2}) destination:{3} (nation {4}) dest army:{5} dest navy:{6} moved army:{7} moved navy:{8}]",
			orderType, originRegion, originNation, destinationRegion, destinationNation,
			initialDestRegionArmyUnitLifePoints, initialDestRegionNavyUnitLifePoints, movedArmyUnitLifePoints, movedNavyUnitLifePoints);
	}
}
