/*
 * Fills up to six rank widgets with the players sorted by score when the screen wakes. On
 * validation it plays the win or lose sound and shows the matching screen, depending on who ranks
 * first. Awake must have found a player list for onValidate to do anything.
 */
using UnityEngine;

public class RankScreen : MonoBehaviour
{
	public RankWidget firstRank;
	public RankWidget secondRank;
	public RankWidget thirdRank;
	public RankWidget fourthRank;
	public RankWidget fifthRank;
	public RankWidget sixthRank;
	/// <summary>
	/// Sorted once in Awake; stays null when the controller has no player list, which makes
	/// onValidate a no-op.
	/// </summary>
	Player[] sortedPlayer;
	
	void Awake ()
	{
		if (MonoSingleton<GameController>.Instance.players == null) {
			return;
		}
		sortedPlayer = MonoSingleton<GameController>.Instance.players.playerSortedByHigherScore ();
		if (firstRank != null)
			firstRank.setPlayer(sortedPlayer [0]);
		if (secondRank != null)
			secondRank.setPlayer(sortedPlayer.Length>1? sortedPlayer [1] : null);
		if (thirdRank != null)
			thirdRank.setPlayer(sortedPlayer.Length>2? sortedPlayer [2] : null);
		if (fourthRank != null)
			fourthRank.setPlayer(sortedPlayer.Length>3? sortedPlayer [3] : null);
		if (fifthRank != null)
			fifthRank.setPlayer(sortedPlayer.Length>4? sortedPlayer [4] : null);
		if (sixthRank != null)
			sixthRank.setPlayer(sortedPlayer.Length>5? sortedPlayer [5] : null);
	}
	
	public void onValidate ()
	{
		if (sortedPlayer != null) {
			// The outcome is judged only by whether the top-scoring player is human.
			if (sortedPlayer [0].playerType == PlayerType.Human) {
				MonoSingleton<SoundManager>.Instance.playSFX(Preferences.EVT_GameWon);
				MonoSingleton<GameController>.Instance.showWinGame ();
			} else {
				MonoSingleton<SoundManager>.Instance.playSFX(Preferences.EVT_GameLost);
				MonoSingleton<GameController>.Instance.showLoseGame ();
			}
		}
	}
}
