using UnityEngine;

/// <summary>
/// The end of a game (root of S_WinGame and S_LoseGame): its one button goes back to the main menu.
/// </summary>
public class EndGameScreen : MonoBehaviour
{
	public void onMainMenu()
	{
		MonoSingleton<GameController>.Instance.showMainMenu();
	}
}
