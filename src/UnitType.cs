/// <summary>
/// Kind of a unit (Unit.type). Values are bits, so a region can allow several kinds at once
/// (GroundRegion.unitTypeAllowed = Army | Navy | Vehicle); a unit has exactly one. units.json stores
/// the int value ("type").
/// </summary>
[System.Flags]
public enum UnitType
{
	None = 0,
	Army = 1,
	Navy = 2,
	Vehicle = 4
}
