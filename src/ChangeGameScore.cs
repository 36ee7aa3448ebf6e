/*
 * One choice of winning score on the new game screen: clicking it makes its score (a negative one
 * for a game without score limit) the score to reach in the new game, and the one the profile
 * remembers.
 */
using UnityEngine;

public class ChangeGameScore : MonoBehaviour
{
	public int score;

	private void OnClick()
	{
		GameController controller = MonoSingleton<GameController>.Instance;
		if (controller.scenario != null && controller.scenario.current != null)
		{
			controller.scenario.current.setWinningScore(score);
		}
		if (controller.userProfile != null)
		{
			controller.userProfile.lastWinningScore = score;
		}
	}
}
