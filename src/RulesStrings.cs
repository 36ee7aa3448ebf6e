/*
 * Sets the rules screen title to its localized text on start, if a label is assigned.
 */
using UnityEngine;

public class RulesStrings : MonoBehaviour {

    public UILabel title;

	// Use this for initialization
	void Start () {
        if (title != null) {
            title.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Rules_Title);
        }
	}
}
