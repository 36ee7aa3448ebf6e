/*
 * Once, in Start, fills the new-game screen's labels with localized, upper-cased text. Headings
 * are wrapped in bold markup, while the two difficulty option labels stay plain. Any label that is
 * not assigned in the editor is skipped.
 */
using UnityEngine;

public class NewGameStrings : MonoBehaviour
{
    #region Editor fields.
	public UILabel title;
	public UILabel difficultyLabel;
	public UILabel difficultyEasyLabel;
	public UILabel difficultyStandardLabel;
	public UILabel scoreLabel;
	public UILabel screenplayLabel;
	public UILabel randomizeRegionValuesLabel;
    #endregion
	
    private void Start()
    {
        if (title != null)
        {
            // Each space in the upper-cased title becomes two line breaks, so a two-word title
            // shows as two lines with a blank line between them.
            title.text = string.Format("[b]{0}[/b]", 
                                       LocalizeManager.Instance.strFor (LocalizedStrCode.NewGame_Title).ToUpper().Replace(" ", "\n\n"));
        }
        if (difficultyLabel != null)
        {
            difficultyLabel.text = string.Format("[b]{0}[/b]", 
                                                 LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_Difficulty).ToUpper());
        }
		if (difficultyEasyLabel != null){
			// The option labels get no bold markup, unlike the headings around them.
			difficultyEasyLabel.text = LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_Difficulty_Easy).ToUpper();
		}
		if (difficultyStandardLabel != null){
			difficultyStandardLabel.text = LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_Difficulty_Standard).ToUpper();
		}
		if (scoreLabel != null)
        {
            scoreLabel.text = string.Format("[b]{0}[/b]", 
                                            LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_WinningScore).ToUpper());
        }
        if (screenplayLabel != null)
        {
            screenplayLabel.text = string.Format("[b]{0}[/b]", 
                                                 LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_Screenplay).ToUpper());
        }
        if (randomizeRegionValuesLabel != null)
        {
            randomizeRegionValuesLabel.text = string.Format("[b]{0}[/b]",
                                                            LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_RandomizeRegionValues).ToUpper());
        }
    }
}
