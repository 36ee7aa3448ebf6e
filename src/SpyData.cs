/*
 * Stores one spy report as seven values that only the constructor or fromDictionary can set, and
 * converts it to and from a string-keyed dictionary for saving. Both conversions use the same
 * seven key names, so a report written by toDictionary reads back through fromDictionary with the
 * same values.
 */
using System.Collections.Generic;

/*
 * What a player learned by spying a region in a given year: its income and army/navy life points,
 * each given with the approximation coefficient it was drawn with (0.1 = within 10 %, 0 = exact).
 * Kept by the player per region.
 */
public class SpyData
{
	public SpyData(uint income, uint armyLifePoints, uint navyLifePoints, float economicApprox, float armyApprox, float navyApprox, int year)
	{
		// The income arrives as a uint but is kept as an int, while the army and navy counts stay
		// uint.
		economicValue = (int)income;
		armyCount = armyLifePoints;
		navyCount = navyLifePoints;
		economicApproxCoef = economicApprox;
		armyApproxCoef = armyApprox;
		navyApproxCoef = navyApprox;
		this.year = year;
	}

	public int economicValue { get; protected set; }
	public uint armyCount { get; protected set; }
	public uint navyCount { get; protected set; }
	public float economicApproxCoef { get; protected set; }
	public float armyApproxCoef { get; protected set; }
	public float navyApproxCoef { get; protected set; }
	public int year { get; protected set; }

	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		parser["economicValue"] = economicValue;
		parser["armyCount"] = armyCount;
		parser["navyCount"] = navyCount;
		parser["economicApproxCoef"] = economicApproxCoef;
		parser["armyApproxCoef"] = armyApproxCoef;
		parser["navyApproxCoef"] = navyApproxCoef;
		parser["year"] = year;
		return parser;
	}

	/// <summary>
	/// Overwrites the values in place. A null dictionary leaves them all as they were, and a
	/// missing key sets its value to zero.
	/// </summary>
	public void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
			return;
		economicValue = ParserUtil.getInt32FromDict(parser, "economicValue", 0);
		armyCount = ParserUtil.getUInt32FromDict(parser, "armyCount", 0);
		navyCount = ParserUtil.getUInt32FromDict(parser, "navyCount", 0);
		economicApproxCoef = ParserUtil.getFloatFromDict(parser, "economicApproxCoef", 0f);
		armyApproxCoef = ParserUtil.getFloatFromDict(parser, "armyApproxCoef", 0f);
		navyApproxCoef = ParserUtil.getFloatFromDict(parser, "navyApproxCoef", 0f);
		year = ParserUtil.getInt32FromDict(parser, "year", 0);
	}
}
