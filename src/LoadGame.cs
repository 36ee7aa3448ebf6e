using UnityEngine;

/// <summary>
/// The load game screen (root of S_LoadGame): the saved games listed as on the save screen; a row's
/// load button loads its game, its delete button deletes it after the question.
/// </summary>
public class LoadGame : SaveGame
{
	public override void saveGameEvent(string savePath)
	{
		MonoSingleton<GameController>.Instance.loadGame(savePath);
	}
}
