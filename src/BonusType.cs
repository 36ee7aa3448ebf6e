/// <summary>
/// What a Bonus changes: a nation's or region's income, or the cost of one army or navy life point.
/// </summary>
public enum BonusType
{
	None,
	Income,
	ArmyCost,
	NavyCost
}
