/*
 * Fills the spy dialog's tooltips from localized strings at start, skipping any tooltip that is
 * unassigned.
 */
using UnityEngine;

public class GUISpyTooltipStrings : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if (commandIcon != null)
        {
            commandIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy);
            commandIcon.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy_Desc);
        }

        if (spyButton != null)
        {
            spyButton.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUISpy_PressToSpy);
            // The spy button's advanced text reuses the command icon's spy description, so both
            // tooltips give the same detailed explanation.
            spyButton.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy_Desc);
        }
	}

    public TallenorGUITooltip commandIcon;
    public TallenorGUITooltip spyButton;
}
