/// <summary>
/// Strength level given to a computer-played nation on the new game screen (Nation.aiUnitFactor):
/// the multiplier applied to the units the computer may raise. SOLDIER (1) is the plain level that
/// human and inactive nations keep.
/// </summary>
public enum NationAIUnitFactor
{
	SOLDIER = 1,
	SERGEANT = 2,
	CAPTAIN = 3,
	GENERAL = 4
}
