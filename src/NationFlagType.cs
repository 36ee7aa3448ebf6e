/// <summary>
/// Flag of a major nation in the HUD (Nation.flagType), in the order of the HUD row (En, De, Fr,
/// Us, Jp, Ru). Minor nations have Undefined.
/// </summary>
public enum NationFlagType
{
	Flag_En,
	Flag_De,
	Flag_Fr,
	Flag_Us,
	Flag_Jp,
	Flag_Ru,
	Undefined
}
