/*
 * Once, at Start, assigns localized tooltip text to the start-game and randomize-region-values
 * buttons, skipping any tooltip that is not assigned.
 */
using UnityEngine;

public class NewGameTooltipStrings : MonoBehaviour
{
    #region Editor fields.
	public TallenorGUITooltip startGameBtn;
	public TallenorGUITooltip randomizeRegionValuesButton;
    #endregion
    
    private void Start()
    {
		if (startGameBtn != null){
			startGameBtn.text = LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_Button_StartGame);
		}
        if (randomizeRegionValuesButton != null)
        {
            randomizeRegionValuesButton.text = LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_TT_RandomizeRegionValues);
        }
    }
}
