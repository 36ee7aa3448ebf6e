/*
 * On Start, fills the command icon tooltip with the localized move-forces title and description
 * and clears both texts on the move button's tooltip.
 */
using UnityEngine;

public class GUIMoveForcesTooltipStrings : MonoBehaviour {

	public TallenorGUITooltip commandIcon;
	public TallenorGUITooltip moveForcesButton;

	private void Start() {
		if(commandIcon != null) {
			commandIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_MoveForces);
			commandIcon.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_MoveForces_Desc);						
		}
		
		if(moveForcesButton != null) {
			moveForcesButton.text = string.Empty;
			moveForcesButton.advText = string.Empty;
		}
	}
}
