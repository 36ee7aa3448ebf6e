/*
 * Where a unit offense group stands on a battlefield: not yet placed, fighting, or out of the
 * battle (won and settled in the region, retreated, or destroyed).
 */
public enum UnitOffenseGroupState
{
	Undefined = 0,
	InBattle,
	Colonised,
	Retreated,
	Eradicated
}
