using System.Collections.Generic;

/*
 * Result of a subversion attempt on a region: whether it succeeded, besides the region and the
 * treasury spent kept by OrderResult.
 */
public class SubversionOrderResult : OrderResult
{
	public SubversionOrderResult() : base()
	{
		orderType = OrderType.Subversion;
		succeed = false;
	}

	public bool succeed { get; set; }

	public override Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = base.toDictionary();
		if (succeed)
			parser["succeed"] = succeed;
		return parser;
	}

	public override void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
			return;
		base.fromDictionary(parser);
		succeed = ParserUtil.getBooleanFromDict(parser, "succeed", false);
	}

	public override string log()
	{
		return base.log() + string.Format(" succeed:{0}", succeed);
	}
}
