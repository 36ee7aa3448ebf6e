/// <summary>
/// Who plays a nation (Player.playerType): a person at the keyboard, the computer (TallenorIA), or
/// nobody (Disabled: the nation stays on the map but takes no turn; None: no player at all, the
/// nation is turned into a minor one when the game scene starts).
/// </summary>
public enum PlayerType
{
	Human,
	Computer,
	Disabled,
	None
}
