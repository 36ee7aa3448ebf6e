/*
 * Drives a popup information panel: it fills a message, a nation flag and a row of command sprites
 * with localized text, then fades the panel in or out with the TweenAlpha on the same GameObject.
 * Callers open it through showPreBattleInfos or showNewPlayerTurnInfos, each of which stores a
 * close callback and ends with show(true). show(false) starts a reverse fade whose finish handler
 * is onClose, which plays a sound and fires the stored callback. isVisible is shared state:
 * show(true) sets it, and onClose clears it just before firing, so the callback runs at most once
 * per opening.
 */
using UnityEngine;

public class InfoBox : MonoBehaviour
{
    #region Public delegates
    public delegate void OnCloseDelegate();
    #endregion

    #region Protected members
    /// <summary>
    /// Close callback from the latest show* call; each new call replaces it, and onClose invokes it
    /// only while isVisible is true.
    /// </summary>
    protected OnCloseDelegate pOnClose;
    #endregion

    #region Public & Editor properties
    
    public UISprite nationFlag;
    public UISprite spyCommand;
    public UISprite buildCommand;
    public UISprite moveCommand;
    public UISprite fortifyCommand;
    public UISprite ecoHelpCommand;
    public UISprite subvertCommand;
    public UISprite infosCommand;

    public TallenorGUITooltip spyCommandTooltip;
    public TallenorGUITooltip buildCommandTooltip;
    public TallenorGUITooltip moveCommandTooltip;
    public TallenorGUITooltip fortifyCommandTooltip;
    public TallenorGUITooltip ecoHelpCommandTooltip;
    public TallenorGUITooltip subvertCommandTooltip;
    public TallenorGUITooltip infosCommandTooltip;
    
    
    public UILabel message;

    public UILabel commandsLabel;    
    public UILabel closeLabel;

    public UIGrid rootCommand;

    public GameObject closeButton;
    public GameObject background;
    public GameObject helpButton;
    
    /// <summary>
    /// Set true as soon as show(true) starts the fade-in and cleared only in onClose, so it reads
    /// true during the fade-out as well.
    /// </summary>
    public bool isVisible { get; protected set; }
    
    #endregion


    #region MonoBehaviour callbacks

    /// <summary>
    /// Fills each tooltip's short and long text from localized strings; tooltips left unassigned in
    /// the editor are skipped, and the "{0}" format just passes the string through.
    /// </summary>
    void Start()
    {
        if (spyCommandTooltip != null)
        {
            spyCommandTooltip.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy));
            spyCommandTooltip.advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy_Desc));
        }

        if (buildCommandTooltip != null)
        {
            buildCommandTooltip.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces));
            buildCommandTooltip.advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces_Desc));
        }
        
        if (moveCommandTooltip != null)
        {
            moveCommandTooltip.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_MoveForces));
            moveCommandTooltip.advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_MoveForces_Desc));
        }

        if (fortifyCommandTooltip != null)
        {
            fortifyCommandTooltip.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification));
            fortifyCommandTooltip.advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification_Desc));
        }

        if (ecoHelpCommandTooltip != null)
        {
            ecoHelpCommandTooltip.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp));
            ecoHelpCommandTooltip.advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp_Desc));
        }

        if (subvertCommandTooltip != null)
        {
            subvertCommandTooltip.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Subversion));
            subvertCommandTooltip.advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Subversion_Desc));
        }

        if (infosCommandTooltip != null)
        {
            infosCommandTooltip.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Infos));
            infosCommandTooltip.advText = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Infos_Desc));
        }

        // listen to key events
        UIEventListener.Get(this.gameObject).onKey += this.onKey;

        // Hides the box at startup; the fade-out reaches onClose while isVisible is still false,
        // so no callback fires yet.
        show(false);
    }
    
    #endregion

    #region Events

    /// <summary>
    /// Registered in Start for key events on this GameObject; it only logs the key.
    /// </summary>
    public void onKey(GameObject go, KeyCode key)
    {
        Debugger.Log(key.ToString(), Debugger.ColorLogType.yellow);
    }
    
    #endregion


    #region Public methods to show InfoBox with some custom stadard informations

    /// <summary>
    /// Shows the pre battle infos.
    /// </summary>
    public void showPreBattleInfos(OnCloseDelegate returnDelegate)
    {
        Debugger.Log("showPreBattleInfos", Debugger.ColorLogType.yellow);
        
        // Stored before show(true) so that the coming close reports to this caller rather than a
        // previous one.
        pOnClose = returnDelegate;

        if (message != null)
        {
            message.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_StartBattle));
        }

        // An empty sprite name leaves the flag blank, since a pre-battle message belongs to no
        // nation.
        if(nationFlag != null)
            nationFlag.spriteName = string.Empty;


        // The commands heading is hidden because every command sprite below is hidden too.
        if (commandsLabel != null)
            commandsLabel.enabled = false;

        if (closeLabel != null)
        {
            closeLabel.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_ClicToClose));
        }

        showCommand(spyCommand, false); 
        showCommand(buildCommand, false);
        showCommand(moveCommand, false);
        showCommand(fortifyCommand, false);
        showCommand(ecoHelpCommand, false);
        showCommand(subvertCommand, false);
        showCommand(infosCommand, false);

        // Points the help button at the combat rules instead of the turn-phase rules used for a
        // new turn.
        setHelpButtonRule(LocalizedStrCode.Rules_Combats_And_Retreats);
        show(true);
    }


    /// <summary>
    /// Shows the new player turn infos.
    /// </summary>
    public void showNewPlayerTurnInfos(Player player, OnCloseDelegate returnDelegate)
    {

        pOnClose = returnDelegate;

        // A null player gives a null nation, which drops the name prefix from the message.
        Nation nation = (player == null) ? null : player.nationId.toNation();

        if (message != null)
        {
            // The capitalized nation name is placed directly before the localized start-turn text
            // with no separator, so any spacing must come from the localized string.
            message.text = string.Format("{0}{1}",
                                         (nation == null) ? string.Empty : LocalizeManager.firstCharToUpper(nation.nameM),
                                             LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_StartTurn)
                                         );
        }        

        if (commandsLabel != null)
        {
            commandsLabel.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_PossibleActionsThisTurn);
            commandsLabel.enabled = true;
        }

        if (closeLabel != null)
        {
            closeLabel.text = string.Format("{0}", LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_ClicToClose));
        }


        if (nationFlag != null)
        {
            // The flag sprite name is the nation's flag name with "_Floating" appended.
            nationFlag.spriteName = string.Format("{0}_Floating", ResourceManager.flagNameForNation(nation));
        }



        // Spring is the fallback when there is no scenario or no current entry, which leaves every
        // command shown.
        SeasonType season = SeasonType.Spring;

        // players can only do somehting in spring 
        if (MonoSingleton<GameController>.Instance.scenario != null && MonoSingleton<GameController>.Instance.scenario.current != null)
            season = MonoSingleton<GameController>.Instance.scenario.current.season;


        // Move and infos are always shown; the other five only in spring, so in any other season
        // just two sprites stay active.
        showCommand(spyCommand, season == SeasonType.Spring);
        showCommand(buildCommand, season == SeasonType.Spring);
        showCommand(moveCommand, true);
        showCommand(fortifyCommand, season == SeasonType.Spring);
        showCommand(ecoHelpCommand, season == SeasonType.Spring);
        showCommand(subvertCommand, season == SeasonType.Spring);
        showCommand(infosCommand, true);

        setHelpButtonRule(LocalizedStrCode.Rules_Game_Phases);

        show(true);

        // Re-lays out the command grid after the set of active sprites has changed.
        if (rootCommand != null)
        {
            rootCommand.Reposition();
        }        

    }
    #endregion


    /// <summary>
    /// show(true) fades in and marks the box visible; show(false) only starts the fade-out and
    /// leaves isVisible for onClose to clear.
    /// </summary>
    public void show(bool show)
    {
        Debugger.Log("INFOBOX show(" + show + ") -> MESSAGE " + (message != null ? message.text : string.Empty), Debugger.ColorLogType.yellow);

        if( show )
        {
            fadeIn();
            isVisible = true;
        }
        else
        {
            fadeOut();
        }
    }

    public void fadeIn()
    {
        // Only the tween on this same GameObject is used; without one the panel shows no fade,
        // though isVisible is still set.
        TweenAlpha tween = base.gameObject.GetComponent<TweenAlpha>();
         if (tween != null)
         {
             // Drops an onClose handler left by an earlier fadeOut, so finishing this fade-in
             // cannot close the box and fire the new callback.
             if (tween.onFinished.Count > 0)
                tween.onFinished.Clear();

             tween.duration = Preferences.infoBoxAppearFadeInDurationTime;
             tween.PlayForward();
         }
    }

    public void fadeOut()
    {
        TweenAlpha tween = base.gameObject.GetComponent<TweenAlpha>();
        if (tween != null)
        {
            // SetOnFinished makes onClose the handler, so the callback waits until the reverse
            // fade finishes.
            tween.SetOnFinished(onClose);
            tween.duration = Preferences.infoBoxAppearFadeOutDurationTime;
            tween.PlayReverse();
        }
        else
        {
            // Without a tween there is nothing to wait for, so closing happens at once.
            onClose();
        }
    }
    
    public void onClose()
    {
        // The close sound plays on every call, including the startup hide where no callback
        // follows.
        MonoSingleton<SoundManager>.Instance.playSFX(Preferences.GUI_DefaultCloseClic);
        
        Debugger.Log("onClose (visible ? " + isVisible.ToString() + ")", Debugger.ColorLogType.yellow);
                
        // callback
        if (pOnClose != null && isVisible) 
        {
            // Cleared before invoking, so a second onClose, such as a later fade-out's handler,
            // finds isVisible false and fires nothing.
            isVisible = false;
            pOnClose(); 
        }
    }
    
    #region Private(s) Tools
    
    /// <summary>
    /// Sets a command's state.
    /// </summary>
    /// <param name='command'>
    /// Command.
    /// </param>
    /// <param name='show'>
    /// Show?
    /// </param>
    protected void showCommand(UISprite command, bool show)
    {
        // Unassigned command sprites are ignored, so any subset may be wired in the editor.
        if (command == null) return;
        
        command.gameObject.SetActive(show);
        
        // Alpha is reset only for shown sprites; hidden ones keep whatever alpha they had.
        if( show )
            command.alpha = Preferences.infoBoxCommandButtonAlpha;
    }
    
    
    #region TallenorGUI

    /// <summary>
    /// Setups the help button with the given [ruleScrCode]and refresh the Tooltip of HelpButton
    /// </summary>
    /// <param name="ruleStrCode">Rule string code.</param>
    private void setHelpButtonRule(LocalizedStrCode ruleStrCode)
    {
        if (helpButton != null)
        {
            ShowRulesButton srb = helpButton.GetComponent<ShowRulesButton>();

            if (srb != null)
            {
                // The rule is passed as its enum name string, and the tooltip is refreshed only
                // when a ShowRulesButton is present on the help button.
                srb.PrepareStrings(ruleStrCode.ToString());

                // HelpButton's tooltip
                RulesGUIButtonTooltip rt = helpButton.GetComponent<RulesGUIButtonTooltip>();
                if(rt != null)
                {
                    rt.PrepareStrings();
                }                
            }
        }
    }
    

    #endregion

    #endregion 
}
