/// <summary>
/// Terrain of a region. Values are bits: a unit's authorizedLandType combines them
/// (Army: Water | Ground), a region has one (a sea is Water, a ground region Plain, Forest, Mountain,
/// Desert or Jungle). regions.json stores the name ("landType", read by LocalTypes.str2RegionLandType).
/// </summary>
[System.Flags]
public enum RegionLandType
{
	Undefined = 0,
	Water = 1,
	Ground = 2,
	Plain = 4,
	Forest = 8,
	Mountain = 16,
	Desert = 32,
	Jungle = 64
}
