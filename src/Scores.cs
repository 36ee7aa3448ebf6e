/*
 * Hosts the scores screen. In debug mode F1 adds a random score and refreshes the list, and F2
 * saves the user score list.
 */
using UnityEngine;

public class Scores : MonoBehaviour
{
	public ScoreList scoreList;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Preferences.debugMode) {
			if (Input.GetKeyDown (KeyCode.F1)) {
				// Integer Random.Range excludes its upper bound, so values fall in -5000..4999 and
				// 0..99, and the won flag is true only for rolls 51..99.
				MonoSingleton<GameController>.Instance.addScore (new Score(Random.Range(-5000, 5000), (Random.Range(0, 100) > 50)?true:false, 
					"scenarioName" + Random.Range(0, 100), "nationName" + Random.Range(0, 100), 
					(uint)(Random.Range(0, 100)), "Spring 1981", (uint)Random.Range(0, 6), System.DateTime.Now.ToString()), true);
				updateScoreList ();
			}
			if (Input.GetKeyDown (KeyCode.F2)) {
				MonoSingleton<GameController>.Instance.userScoreList.save(true);
			}
		}
	}
	
	void updateScoreList ()
	{
		scoreList.update ();
	}
		
	public void onClose ()
	{
		MonoSingleton<GameController>.Instance.closeCurrentScene();
	}
	
	public void onInFrontEvent ()
	{
	}
}
