/// <summary>
/// Who plays a nation (Player.playerType): a person at the keyboard, the computer (TallenorIA), or
/// nobody. The new game screen names a left-out slot Disabled and the game scene reads None: they are
/// one value, so that its nation takes no turn and is made a minor one when the game scene starts.
/// </summary>
public enum PlayerType
{
	Human,
	Computer,
	Disabled,
	None = Disabled
}
