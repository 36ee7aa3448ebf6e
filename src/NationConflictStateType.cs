/// <summary>
/// State of a conflict between two nations (LocalTypes conversions). Only the unknown state is used
/// by the game so far.
/// </summary>
public enum NationConflictStateType
{
	Undefined
}
