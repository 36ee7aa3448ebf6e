/*
 * Sets the scores screen title to localized text on start, if a label is assigned.
 */
using UnityEngine;

public class ScoresStrings : MonoBehaviour {

    public UILabel title;
    
	// Use this for initialization
	void Start () {
        if (title != null) {
            title.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Scores_Title);
        }
	}
}
