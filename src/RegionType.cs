/// <summary>
/// Kind of a region: GroundRegion or SeaRegion. regions.json stores the name ("type").
/// Undefined is what LocalTypes.str2RegionType gives for an unknown name.
/// </summary>
public enum RegionType
{
	Undefined = 0,
	Ground,
	Sea
}
