/// <summary>
/// Difficulty of a game (Preferences.gameDifficultyLevel). Difficult is declared but not supported
/// by the game yet (the debug command refuses it).
/// </summary>
public enum DifficultyLevel
{
	Easy,
	Medium,
	Difficult
}
