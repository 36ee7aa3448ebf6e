/*
 * Localizes the build-forces tooltips at start. The command icon gets a title and a long
 * description. The button and each army or navy field get a localized format string filled with
 * the command title or a unit name. Any tooltip left unassigned is skipped.
 */
using UnityEngine;

public class GUIBuildForcesTooltipStrings : MonoBehaviour {

	//	UI properties
	public TallenorGUITooltip commandIcon;
	public TallenorGUITooltip buildForcesButton;
	public TallenorGUITooltip armyStrenghtCurrentValue;
	public TallenorGUITooltip armyCost;
	public TallenorGUITooltip armyToBuild;
	public TallenorGUITooltip navyStrenghtCurrentValue;
	public TallenorGUITooltip navyCost;
	public TallenorGUITooltip navyToBuild;
	
	void Start () {
		
		if(commandIcon != null){
			commandIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces);
			commandIcon.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces_Desc);
		}
		if(buildForcesButton != null){
			// The press-to-act format receives the command title as its argument.
			buildForcesButton.text = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_PressToAction),
				LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces));
		}
		if(armyStrenghtCurrentValue != null){
			// Strength tooltips take the plural unit name, while cost and count tooltips take the
			// singular one; the navy blocks repeat this pattern with navy names.
			armyStrenghtCurrentValue.text = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIBuildForces_TT_UnitStrenghtCurrentValue),
				LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitArmyMultiple));
		}
		if(armyCost != null){
			armyCost.text = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIBuildForces_TT_UnitCost),
				LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitArmySingle));
		}
		if(armyToBuild != null){
			armyToBuild.text = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIBuildForces_TT_UnitToBuildCount),
				LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitArmySingle));
		}
		if(navyStrenghtCurrentValue != null){
			navyStrenghtCurrentValue.text = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIBuildForces_TT_UnitStrenghtCurrentValue),
				LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitNavyMultiple));
		}
		if(navyCost != null){
			navyCost.text = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIBuildForces_TT_UnitCost),
				LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitNavySingle));
		}
		if(navyToBuild != null){
			navyToBuild.text = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIBuildForces_TT_UnitToBuildCount),
				LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitNavySingle));
		}
	}
}
