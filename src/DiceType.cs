/// <summary>
/// A dice: the number of a value is its count of faces (LocalTypes.diceRandomValue draws from 1 to it),
/// DICE_Undefined (0) draws nothing.
/// </summary>
public enum DiceType
{
	DICE_Undefined = 0,
	DICE_1D3 = 3,
	DICE_1D4 = 4,
	DICE_1D5 = 5,
	DICE_1D8 = 8,
	DICE_1D10 = 10,
	DICE_1D20 = 20
}
