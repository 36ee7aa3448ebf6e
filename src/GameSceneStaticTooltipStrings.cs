/*
 * Fills the localized short name and description of each command and options tooltip in the game
 * scene, once, when the component starts. Each assigned tooltip gets text from one LocalizeManager
 * lookup and advText from a second one. The fortification description also gets the fortified
 * shots multiplier from Preferences inserted into it. Strings are set only in Start, so later
 * changes to the localization or the multiplier are not reflected until the component starts
 * again.
 */
using System;
using UnityEngine;

public class GameSceneStaticTooltipStrings : MonoBehaviour
{
    /// <summary>
    /// Every tooltip field is optional, and Start skips any that is left unassigned, so a scene can
    /// wire up only some of the command buttons.
    /// </summary>
    public TallenorGUITooltip buildCommand;
    public TallenorGUITooltip ecoHelpCommand;
    public TallenorGUITooltip fortifyCommand;
    public TallenorGUITooltip infosCommand;
    public TallenorGUITooltip moveCommand;
    public TallenorGUITooltip spyCommand;
    public TallenorGUITooltip subversionCommand;
    public TallenorGUITooltip options;

    // Use this for initialization
    private void Start()
    {
        if (buildCommand != null)
        {
            // text carries the short command name and advText the longer description, and every
            // block below uses the same pair of lookups.
            buildCommand.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces);
            buildCommand.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces_Desc);
        }

        if (ecoHelpCommand != null)
        {
            ecoHelpCommand.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp);
            ecoHelpCommand.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp_Desc);
        }

        if (fortifyCommand != null)
        {
            fortifyCommand.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification);
            // The description resource is a format string whose first placeholder receives the
            // multiplier's ToString(), so a multiplier of 2 appears as "2" inside the sentence. If
            // the localized text has no placeholder, String.Format ignores the extra argument and
            // the number is not shown.
            fortifyCommand.advText = String.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification_Desc), Preferences.fortifiedShotsMultiplier.ToString());
        }

        if (infosCommand != null)
        {
            infosCommand.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Infos);
            infosCommand.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Infos_Desc);
        }

        if (moveCommand != null)
        {
            moveCommand.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_MoveForces);
            moveCommand.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_MoveForces_Desc);
        }

        if (spyCommand != null)
        {
            spyCommand.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy);
            spyCommand.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy_Desc);
        }

        if (subversionCommand != null)
        {
            subversionCommand.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Subversion);
            subversionCommand.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Subversion_Desc);
        }

        if (options != null)
        {
            options.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_OptionButton_Name);
            options.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_OptionButton_Desc);
        }
    }
}
