/*
 * Sets the save screen's title and new-save labels to localized text on start, skipping either
 * label when it is not assigned.
 */
using UnityEngine;

public class SaveGameStrings : MonoBehaviour {

    public UILabel title;
    public UILabel newSaveLabel;
    
	// Use this for initialization
	void Start () {
        if (title != null) {
            title.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.SaveGame_Title);
        }
        if (newSaveLabel != null) {
            newSaveLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.SaveGame_NewSave);
        }
	}
}
