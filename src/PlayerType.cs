/// <summary>
/// Who plays a nation (Player.playerType): a person at the keyboard, the computer (TallenorIA), or
/// nobody (Disabled: left out on the new game screen, None: no player at all; either way the nation
/// takes no turn and is turned into a minor one when the game scene starts).
/// </summary>
public enum PlayerType
{
	Human,
	Computer,
	Disabled,
	None
}
