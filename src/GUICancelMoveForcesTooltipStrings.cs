/*
 * Sets the cancel-move command icon's tooltip title and long description from localized strings at
 * start.
 */
using UnityEngine;

public class GUICancelMoveForcesTooltipStrings : MonoBehaviour {

	//	UI properties
	public TallenorGUITooltip commandIcon;
	
	void Start () {
		
		if(commandIcon != null){
			commandIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_CancelMove);
			commandIcon.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_CancelMove_Desc);
		}
	}
}
