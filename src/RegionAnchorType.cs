/// <summary>
/// Kind of an anchor placed on a region view: the icons (fort, supply center, port, battle,
/// acquired, spied, subverted, economic help), the unit counters and the sea-port flag.
/// Undefined is what LocalTypes.str2RegionAnchorType gives for an unknown name.
/// </summary>
public enum RegionAnchorType
{
	Undefined = -1,
	None = 0,
	Unit,
	Fortification,
	SupplyCenter,
	Port,
	SeaPort,
	Burning,
	NewlyAcquired,
	Spied,
	Subverted,
	EcoHelped
}
