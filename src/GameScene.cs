/*
 * Drives the main game screen: it routes map clicks and keyboard shortcuts to the command windows
 * and runs the turn cycle of each player. Awake locks input and builds the map. Start marks the
 * current player as playing, then either shows the new-turn info box with playerBeginPlay as its
 * callback or calls playerBeginPlay at once. A human ends play through the next-player button,
 * Return or the shot clock, and a computer through a coroutine that waits for its AI; both paths
 * reach playerEndPlay. At the end of a turn, playerEndPlay goes through pre-battle infos,
 * animations and onEndTurn before onNextPlayerEvent; otherwise it calls onNextPlayerEvent
 * directly. Command state lives in three fields: a pending-command delegate, an origin region and
 * a destination region, which onClick, onMoveCommand and onInFrontEvent read and reset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Several methods use commands, gameHUD or map without a null check, so these must be
    /// assigned. Examples are setUserInteractions, onMoveCommand, cancelMoveCommand and parts of
    /// playerEndPlay.
    /// </summary>
    public GamePhaseCommands commands;
    public HUD gameHUD;
    public Map map;
    public InfoBox infoBox;
    public DebugCommand debugConsole;
    public UITexture filterMap;

    /// <summary>
    /// Delegate definition used for the last command called.
    /// Used to validate hitting ENTER key.
    /// </summary>
    private delegate void LastCommandCalled();
    /// <summary>
    /// Null means no command is pending, and onClick then selects an origin region. C# delegates
    /// compare equal when their target and method match, so comparing with a fresh delegate of a
    /// method tells which command a key press or GUI validation belongs to.
    /// </summary>
    private LastCommandCalled lastCommandCalled;

    // Selected regions for move commands
    private RegionId pRegionOriginId = (RegionId)TallenorId.noID;
    private RegionId pRegionDestinationId = (RegionId)TallenorId.noID;

    /// <summary>
    /// Called when the scene is loaded
    /// </summary>
    void Awake()
    {
        // Input is locked before any setup. It is unlocked later by playerBeginPlay or
        // onNextPlayerEvent for a human player.
        this.setUserInteractions(false);
        MonoSingleton<GameController>.Instance.gameStartedEvent();

        if (MonoSingleton<GameController>.Instance.scenario!=null)
        {
            // disable nations without player
            int nbplayers = MonoSingleton<GameController>.Instance.players.list.Length;
            Nation nat = null;
            // Each player slot whose type is None has its nation disabled in the scenario.
            for (int i = 0; i < nbplayers; ++i)
            {
                nat = MonoSingleton<GameController>.Instance.players.list[i].nationId.toNation();
                // A slot whose nation id does not resolve to a nation is skipped and keeps its
                // nation enabled.
                if (nat == null)
                {
                    continue;
                }
                if (MonoSingleton<GameController>.Instance.players.list[i].playerType == PlayerType.None)
                {
                    MonoSingleton<GameController>.Instance.scenario.disableNation(nat);
                }
            }
        }

        if (this.map!=null)
        {
            // Region selections arrive in onClick and zoom requests in onDoubleClick. Both
            // handlers are set before contruct runs.
            this.map.onSelectRegion = this.onClick;
            this.map.onZoomRegion = this.onDoubleClick;
            this.map.contruct();
        }

        if (MonoSingleton<GameController>.Instance.scenario!=null && MonoSingleton<GameController>.Instance.scenario.current!=null)
        {
            // The statistics manager gets the current scenario only when one is loaded.
            // playerBeginPlay later asks it for battle counts.
            MonoSingleton<StatisticsManager>.Instance.setCurrentScenario(MonoSingleton<GameController>.Instance.scenario.current);
        }

        // init player timer
        this.showPlayerTimer(false, false);

        // hide filter map on Mobile devices
        if (this.filterMap != null)
        {
            // On handheld devices the filter map object is destroyed outright, not just hidden.
            if (SystemUtil.isOnHandledDevice())
            {
                Destroy(filterMap.gameObject);
            }
        }

        // remove debug console object on release
        if (!Preferences.debugMode)
        {
            if (this.debugConsole!=null)
            {
                // Outside debug mode the console object is destroyed. isDebugConsoleVisible then
                // reports false, and onDebugCommand only opens the command window.
                Destroy(this.debugConsole.gameObject);
            }            
        }

    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        if (UICamera.mainCamera != null)
        {
            // The tooltip delay from preferences goes to every registered UI camera, but only when
            // a main UI camera exists.
            BetterList<UICamera> lCameras = UICamera.list;
            foreach (UICamera lCamera in lCameras)
            {
                lCamera.tooltipDelay = Preferences.tooltipSimpleDisplayDelay;
            }
        }

        // The game opens with the command window hidden and no origin, destination or pending
        // command. A region click opens the window again.
        this.activeCommand(false);
        this.resetCommandSelection();

        if (MonoSingleton<GameController>.Instance.players!=null && MonoSingleton<GameController>.Instance.players.current!=null)
        {
            MonoSingleton<GameController>.Instance.players.current.playing = true;
            // A turn count of 0 means a fresh game. Each human player gets an intro flash info for
            // its own nation, queued under that player's id.
            if (MonoSingleton<GameController>.Instance.scenario.turnCount == 0)
            {
                // add nation info for human players
                TallenorFlashInfoNationScenarioIntro flashInfo = null;
                Player[] humanPlayers = MonoSingleton<GameController>.Instance.players.humanPlayerList;
                // A null human list counts as zero, so the loop is skipped.
                int lHumPLayerCount = (humanPlayers == null) ? 0 : humanPlayers.Length;
                for (int i = 0; i < lHumPLayerCount; i++)
			    {
                    flashInfo = new TallenorFlashInfoNationScenarioIntro(0);
                    flashInfo.setNation(humanPlayers[i].nationId);
                    MonoSingleton<TallenorFlashInfoManager>.Instance.addFlashInfo(humanPlayers[i].id, flashInfo);
                }
            }
        }

        // update HUD
        if (this.gameHUD!=null)
        {
            this.gameHUD.updateHUDNationFlags();
            this.gameHUD.updateHUDInfos();
        }

        // show info box
        if (MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null)
        {
            if (this.infoBox != null && MonoSingleton<GameController>.Instance.players.current.playerType == PlayerType.Human)
            {
                // For a human, playerBeginPlay runs only as the callback given to the info box.
                // Any other player type begins at once.
                this.infoBox.showNewPlayerTurnInfos(MonoSingleton<GameController>.Instance.players.current, this.playerBeginPlay);
            }
            else
            { 
                this.playerBeginPlay();
            }
        }

        // Game music loads only when music is enabled in preferences.
        if (Preferences.enableMusics)
        {
            MonoSingleton<SoundManager>.Instance.loadAndPlayGameMusics();
        }

        // stats management
        MonoSingleton<GameController>.Instance.userProfile.newGameLaunchedCount++;
        if (MonoSingleton<GameController>.Instance.players.nbHumanPlayers > 1)
        {
            MonoSingleton<GameController>.Instance.userProfile.newMultiplayerGameLaunchedCount++;
        }
        // achievement management
        if (Preferences.enableStatsAndAchievements)
        {
            // Game-start achievements are checked against the loaded scenario only when stats and
            // achievements are enabled.
            MonoSingleton<TallenorStatAndAchievementManager>.Instance.checkAchievementsOnGameStart(MonoSingleton<GameController>.Instance.scenario);
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        
        // Debug shortcuts work only in debug mode with no GUI, info box or console open. R pushes
        // a random flash info to the HUD, and Ctrl+A opens the statistics.
        if (Preferences.debugMode && !this.isGUIOrBoxVisible() && !this.isDebugConsoleVisible())
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
                if (this.gameHUD != null)
                {
                    this.gameHUD.addInfosEvent(MonoSingleton<TallenorFlashInfoManager>.Instance.pickRandomFlashInfo());
                }
            }
            else if (Input.GetKeyDown(KeyCode.A) && Input.GetKey(KeyCode.LeftControl))
            {
                MonoSingleton<GameController>.Instance.showStatistics();
            }
        }

        // While interaction is locked, the only keys handled are Escape and the move shortcut.
        // They act only to cancel a move that is waiting for its destination, which is the state
        // onMoveCommand locks input for. The return below skips all other key handling.
        if (!MonoSingleton<GameController>.Instance.allowUserInteraction)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(Preferences.keyShortcutMove))
            {
                // This is true only when the pending delegate targets onMoveCommand on this
                // instance.
                if (this.lastCommandCalled == new LastCommandCalled(onMoveCommand))
                {
                    this.cancelMoveCommand();
                }
            }
            return;
        }


        // key input

        if (Input.GetKeyDown(KeyCode.Escape) && !this.isGUIOrBoxVisible())
        {
            this.onOptionsCommand();
        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            // validate
            if (this.isInfoBoxVisible())
            {
                // stop infobox tweens
                this.infoBox.show(false);
            }
            else if (!this.isGUIVisible() && !this.isDebugConsoleVisible())
            {
                // next player
                this.onNextPlayerButton();
                
            }            
        }
        else if (Preferences.debugConsoleAllowed && Input.GetKeyDown(Preferences.debugKeyCode) && !this.isGUIOrBoxVisible())
        {
            this.onDebugCommand();
        }
        else if (!this.isGUIOrBoxVisible() && !this.isDebugConsoleVisible())
        {
            // commands

            if (Input.GetKeyDown(Preferences.keyShortcutBuild) && this.commands.commandBuildEnabled())
            {
                this.onBuildCommand();
            }
            else if (Input.GetKeyDown(Preferences.keyShortcutEcoHelp) && this.commands.commandEcoHelpEnabled())
            {
                this.onEconomicHelpCommand();
            }
            else if (Input.GetKeyDown(Preferences.keyShortcutFortify) && this.commands.commandFortifyEnabled())
            {
                this.onFortifyCommand();
            }
            else if (Input.GetKeyDown(Preferences.keyShortcutInfoRegion) && this.commands.commandInfosEnabled())
            {
                this.onRegionInfosCommand();
            }
            else if (Input.GetKeyDown(Preferences.keyShortcutMove) && this.commands.commandMoveEnabled())
            {
                this.onMoveCommand();
            }
            else if (Input.GetKeyDown(Preferences.keyShortcutSpy) && this.commands.commandSpyEnabled())
            {
                this.onSpyCommand();
            }
            else if (Input.GetKeyDown(Preferences.keyShortcutSubversion) && this.commands.commandSubversionEnabled())
            {
                this.onSubversionCommand();
            }
        }
    }

    // events

    /// <summary>
    /// Select a region on event.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void onClick(GameObject obj)
    {
        if (this.map == null)
        {
            return;
        }
        // get underlying region
        RegionView touchedRegionView = this.map.getRegionViewTouched(UICamera.lastEventPosition);

        // filter regions
        if (touchedRegionView != null)
        {
            // A click on an unplayable or sea region counts as a click on nothing. For example,
            // clicking the sea with no pending command clears the whole selection.
            if (!touchedRegionView.region.playable || touchedRegionView.region.type == RegionType.Sea)
            {
                touchedRegionView = null;
            }
        }

        // Only a click on nothing with no pending command clears the selection. With a command
        // pending, a click on nothing is ignored and the command stays pending.
        if (touchedRegionView == null && this.lastCommandCalled==null)
        {
            // clicked on nothing! clear selection and cancel actions
            MonoSingleton<GameController>.Instance.regions.highlightAllRegions(false);
            this.resetCommandSelection();
            this.activeCommand(false);
            if (this.gameHUD != null)
            {
                this.gameHUD.updateHUDRegionInfos();
            }
            return;
        }

        if (this.lastCommandCalled != null)
        {
            // highlight the destination region
            if (touchedRegionView != null && touchedRegionView.region.highlighted)
            {
                this.pRegionDestinationId = touchedRegionView.region.id;
                MonoSingleton<GameController>.Instance.regions.highlightRegion(this.pRegionDestinationId,true);
                this.lastCommandCalled();
            }
        }
        else
        {
            // select the origin region
            MonoSingleton<GameController>.Instance.regions.selectRegion(touchedRegionView,true);
            this.pRegionOriginId = touchedRegionView.region.id;
            soundForRegionType(touchedRegionView);
            this.activeCommand(true);

            if (this.gameHUD != null)
            {
                this.gameHUD.updateHUDRegionInfos();
            }
        }
    }

    /// <summary>
    /// Double click on region.
    /// </summary>
    /// <param name="obj"></param>
    public void onDoubleClick(GameObject obj)
    {
        // double-click on gui disabled
        if (!Preferences.enableZoomAndFocusOnRegionViewOnDoubleClick)
        {
            return;
        }

        // get underlying region
        if (this.map != null)
        {
            // The focus uses only the pointer position. The sea and playability filter from
            // onClick does not apply here.
            RegionView regView = this.map.getRegionViewTouched(UICamera.lastEventPosition);
            if (regView != null)
            {
                // focus map on the clicked region
                this.map.focusOnRegionView(regView);
            }
        }
    }

    /// <summary>
    /// Options command. show the option menu.
    /// </summary>
    public void onOptionsCommand()
    {
        // Does nothing while a GUI scene or the info box is shown, or while input is locked, for
        // example during a move's destination pick.
        if (this.isGUIOrBoxVisible() || !MonoSingleton<GameController>.Instance.allowUserInteraction)
        {
            return;
        }

        // display gui option
        MonoSingleton<GameController>.Instance.showGameOptions();

        // pause shot clock
        this.pausePlayerTimer(true);


    }

    /// <summary>
    /// Debug command to show DebugConsole
    /// </summary>
    public void onDebugCommand()
    {
        // The command window opens together with the console. Without a console object only the
        // window appears.
        this.activeCommand(true);
        if (this.debugConsole!=null)
        {
            this.debugConsole.show();
        }
    }

    /// <summary>
    /// Builds command : display GUI to build forces.
    /// </summary>
    public void onBuildCommand()
    {
        // Recording itself as pending lets onInFrontEvent recognise a validated build and run the
        // build achievement check.
        this.lastCommandCalled = new LastCommandCalled(onBuildCommand);
        this.activeCommand(true);
        MonoSingleton<GameController>.Instance.showGUIBuildForces();
    }

    /// <summary>
    /// Move command.
    /// </summary>
    public void onMoveCommand()
    {
         
        // Second phase: the destination is valid and differs from the origin. Highlights and
        // shadows are cleared, the move-forces GUI opens and the first phase's locks are lifted.
        // Interaction is restored flag by flag rather than through setUserInteractions, so the
        // map's own interaction state is left untouched, as it was in the first phase.
        if (this.pRegionDestinationId.valid() && this.pRegionDestinationId!=this.pRegionOriginId)
        {
            // move the selected forces from old to new region
            if (this.map!=null)
            {
                this.map.setHighlighted(false);
            }
            MonoSingleton<GameController>.Instance.regions.highlightAllRegions(false);
            MonoSingleton<GameController>.Instance.regions.shadowAllRegions(false);
            MonoSingleton<GameController>.Instance.showGUIMoveForces();

            MonoSingleton<GameController>.Instance.regions.enableRegionConnectionsViewColliders(true);
            MonoSingleton<GameController>.Instance.allowUserInteraction = true;
            this.commands.setUserInteractions(true);
            this.gameHUD.setUserInteractions(true);

        }
        else if (this.pRegionOriginId.valid())
        {
            // highlight the destination regions
            if (this.map != null)
            {
                this.map.setHighlighted(true);
            }
            MonoSingleton<GameController>.Instance.regions.highlightAllRegions(false);
            MonoSingleton<GameController>.Instance.regions.shadowAllRegions(true);
            RegionView[] viewSels = MonoSingleton<GameController>.Instance.regions.viewForRegion(this.pRegionOriginId.toRegion());
            // Expects viewForRegion to return at least one view for the origin. Only the first
            // view is marked selected.
            viewSels[0].setSelected(true);
            MonoSingleton<GameController>.Instance.regions.highlightRegionConnections(pRegionOriginId, RegionConnectionType.AdjacentGround);
            if (this.pRegionOriginId.toRegion().unitTypePresent(UnitType.Navy))
            {
                MonoSingleton<GameController>.Instance.regions.highlightRegionConnections(pRegionOriginId, RegionConnectionType.UnadjacentGroundOtherContinent);
            }
            // With this method pending, onClick passes the next highlighted region back here, and
            // Update treats Escape or the move key as a cancel.
            this.lastCommandCalled = new LastCommandCalled(onMoveCommand);
            this.activeCommand(false);
            MonoSingleton<GameController>.Instance.regions.enableRegionConnectionsViewColliders(false);
            MonoSingleton<GameController>.Instance.allowUserInteraction = false;
            this.commands.setUserInteractions(false);
            this.gameHUD.setUserInteractions(false);
        }
    }

    /// <summary>
    /// Cancels the move command.
    /// </summary>
    public void cancelMoveCommand()
    {
        // Reverses the first move phase: highlights, shadows, connection colliders and locks are
        // restored and the pending command is dropped. The origin id is kept, so the command
        // window reopens for the same region.
        if (this.map != null)
        {
            this.map.setHighlighted(false);
        }
        MonoSingleton<GameController>.Instance.regions.highlightAllRegions(false);
        MonoSingleton<GameController>.Instance.regions.shadowAllRegions(false);
        MonoSingleton<GameController>.Instance.regions.enableRegionConnectionsViewColliders(true);
        MonoSingleton<GameController>.Instance.allowUserInteraction = true;
        this.commands.setUserInteractions(true);
        this.gameHUD.setUserInteractions(true);
        
        this.lastCommandCalled = null;

        this.activeCommand(true);
    }

    /// <summary>
    /// Spy command : display GUI to spy a region.
    /// </summary>
    public void onSpyCommand()
    {
        // There is no spy branch in onInFrontEvent, so validating a spy only refreshes the HUD,
        // clears this pending value and runs the elimination and winner checks.
        this.lastCommandCalled = new LastCommandCalled(onSpyCommand);
        this.activeCommand(true);
        MonoSingleton<GameController>.Instance.showGUISpy();
    }

    /// <summary>
    /// Economic help command : display GUI for economic help.
    /// </summary>
    public void onEconomicHelpCommand()
    {
        // Like spy, economic help has no own branch when its GUI is validated.
        this.lastCommandCalled = new LastCommandCalled(onEconomicHelpCommand);
        this.activeCommand(true);
        MonoSingleton<GameController>.Instance.showGUIEconomicHelp();
    }

    /// <summary>
    /// Subversion command : display GUI for subversion command.
    /// </summary>
    public void onSubversionCommand()
    {
        // A validated subversion triggers the subversion achievement check in onInFrontEvent.
        this.lastCommandCalled = new LastCommandCalled(onSubversionCommand);
        this.activeCommand(true);
        MonoSingleton<GameController>.Instance.showGUISubversion();
    }

    /// <summary>
    /// Fortify command : display GUI to fortify a region.
    /// </summary>
    public void onFortifyCommand()
    {
        // Fortify is recorded as pending only so that onInFrontEvent clears it on validation.
        this.lastCommandCalled = new LastCommandCalled(onFortifyCommand);
        this.activeCommand(true);
        MonoSingleton<GameController>.Instance.showGUIFortify();
    }

    /// <summary>
    /// Region infos command : display some infos about the selected region.
    /// </summary>
    public void onRegionInfosCommand()
    {
        // Region infos follows the same pattern: pending, command window shown, GUI opened.
        this.lastCommandCalled = new LastCommandCalled(onRegionInfosCommand);
        this.activeCommand(true);
        MonoSingleton<GameController>.Instance.showGUIRegionInfos();
    }

    /// <summary>
    /// Shows the war report.
    /// </summary>
    public void onShowWarReport()
    {
        // Unlike the other commands this leaves the command window alone. When the report's GUI
        // returns through onInFrontEvent, this pending value makes it start the shot clock.
        this.lastCommandCalled = new LastCommandCalled(onShowWarReport);
        MonoSingleton<GameController>.Instance.showGUIWarReport();
    }

 

    /// <summary>
    /// On next player button.
    /// </summary>
    public void onNextPlayerButton()
    {
        // Does nothing without a current player. The shot clock is paused before asking, so a
        // refused confirmation resumes it in onCancelBypassOrderLeftCount.
        if (MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current!=null)
        {
            MonoSingleton<SoundManager>.Instance.playJingle(Preferences.CMD_NextTurn);
                   
            this.pausePlayerTimer(true);

            // Only army orders are counted. For example, two unused army orders raise the
            // confirmation alert, while zero ends play at once.
            if(MonoSingleton<GameController>.Instance.players.current.orderCountLeft(UnitType.Army) > 0){
               
                          
                MonoSingleton<AlertManager>.Instance.alertEndTurnWithOrdersLeft(this.onOkBypassOrderLeftCount, this.onCancelBypassOrderLeftCount);
                
            }else{
                this.playerEndPlay();
            }

            
        }
    }

    protected void onOkBypassOrderLeftCount()
    {
        // Confirming the alert ends play with the unused orders.
        this.playerEndPlay();
    }

    protected void onCancelBypassOrderLeftCount()
    {
        // Refusing the alert keeps the player's turn and resumes the shot clock paused by
        // onNextPlayerButton.
        this.pausePlayerTimer(false);
    }

    protected IEnumerator executeAndWaitIAWatchDog()
    {
        // Runs once per computer turn. The first step starts the AI for the current player and
        // yields a frame. After that, each frame polls isIAWorking and the first false result ends
        // play and stops the coroutine. For example, if three polls return true, playerEndPlay
        // runs on the fourth poll.
        bool executed = false;
        while (true)
        {
            if (!executed)
            {
                MonoSingleton<GameController>.Instance.players.current.playIA(MonoSingleton<GameController>.Instance.scenario);
                executed = true;
                yield return null;
            }
            else 
            {
                if (MonoSingleton<GameController>.Instance.players.current.isIAWorking())
                {
                    yield return null;
                }
                else
                {
                    this.playerEndPlay();
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Called on player end play
    /// </summary>
    protected void playerEndPlay()
    {
        // Input is locked at once so no click or key acts on the player who is leaving.
        this.setUserInteractions(false);

        // validate flash infos
        if (this.gameHUD.isFlashInfoWindowVisible())
        {
            // An open flash info window is emptied before the player leaves.
            this.gameHUD.setInfosEvent(null);
        }


        // hide connection views
        this.updateConnectionViews(MonoSingleton<GameController>.Instance.players.current.nationId, RegionConnectionType.MoveConnection, false);
        // hide anchors
        this.showRegionsAnchors(RegionAnchorType.Unit, false);
        // These clean-up steps, including the move connection views hidden above for this nation,
        // read players.current. They therefore run before onNextPlayerEvent moves to the next
        // player.
        this.showRegionsAnchors(RegionAnchorType.EcoHelped, false);
        this.showRegionsAnchors(RegionAnchorType.Spied, false);
        // remove highlight / shadow on all regions
        MonoSingleton<GameController>.Instance.regions.highlightAllRegions(false);
        MonoSingleton<GameController>.Instance.regions.shadowAllRegions(false);

        this.map.setHighlighted(false);
        // Clearing the selection also drops any pending command and both region ids.
        this.resetCommandSelection();
        if (this.gameHUD!=null)
        {
            this.gameHUD.clearInfosEvents();
            this.gameHUD.showInfosEvents(false);
            this.gameHUD.updateHUDPlayerInfos(false);
            this.gameHUD.updateHUDRegionInfos();
        }
        MonoSingleton<GameController>.Instance.hideVisibleGUI();
        this.activeCommand(false);

        // check end of turn
        bool lEndTurn = MonoSingleton<GameController>.Instance.scenario.isEndTurn();
        // When the scenario reports the turn over, the leaving player stops playing and the shot
        // clock hides. The pre-battle infos then open with launchAnimations as their callback.
        // Otherwise the next player comes up at once.
        if (lEndTurn)
        {
            if (this.infoBox != null)
            {
                MonoSingleton<GameController>.Instance.players.current.playing = false;
                if (this.gameHUD != null)
                {
                    this.gameHUD.updateHUDNationFlags();
                }
                this.showPlayerTimer(false,false);
                this.infoBox.showPreBattleInfos(this.launchAnimations);
                MonoSingleton<SoundManager>.Instance.playJingle(Preferences.COM_CombatRoundStart);
            }
        }
        else
        {
            this.onNextPlayerEvent();
        }
    }

    /// <summary>
    /// Called on next player.
    /// </summary>
    public void onNextPlayerEvent()
    {
        // The controller moves to the next player first, so every players.current read below
        // refers to the newcomer.
        MonoSingleton<GameController>.Instance.onNextPlayerEvent();
        if (this.gameHUD != null)
        {
            this.gameHUD.clearInfosEvents();
            this.gameHUD.updateHUDNationFlags();
            this.gameHUD.updateHUDInfos();
        }

        // A human gets a reset shot clock and the new-turn info box, with playerBeginPlay as its
        // callback, and input is unlocked right away. Any other player type begins at once.
        if (this.infoBox != null && MonoSingleton<GameController>.Instance.players.current.playerType == PlayerType.Human)
        {
            MonoSingleton<GameController>.Instance.players.current.playing = true;
            if (this.gameHUD != null)
            {
                this.gameHUD.resetPlayerTimer();
            }
            this.infoBox.showNewPlayerTurnInfos(MonoSingleton<GameController>.Instance.players.current, this.playerBeginPlay);
            MonoSingleton<SoundManager>.Instance.playJingle(Preferences.EVT_TurnStart);
            this.setUserInteractions(true);
        }
        else
        {
            this.playerBeginPlay();
        }
    }

    /// <summary>
    /// Play player.
    /// </summary>
    protected void playerBeginPlay()
    {
        // statistics management
        if (Preferences.enableStatsAndAchievements)
        {
            // Per-turn achievements are checked before anything else in the player's setup.
            MonoSingleton<TallenorStatAndAchievementManager>.Instance.checkAchievementsOnPlayerBeginPlay(MonoSingleton<GameController>.Instance.scenario);
        }

        // check if all players are eliminated
        if (MonoSingleton<GameController>.Instance.players.nbEliminatedPlayers == MonoSingleton<GameController>.Instance.players.count)
        {
            // Requested when the eliminated count equals the player count.
            MonoSingleton<GameController>.Instance.showMainMenu();
        }

        this.updateRegionsView();

        // player specifics actions
        if (MonoSingleton<GameController>.Instance.players.current.playerType == PlayerType.Human)
        {
            // For a human, region anchors and this nation's move connections are shown.
            this.updateRegionsAnchors();
            this.updateConnectionViews(MonoSingleton<GameController>.Instance.players.current.nationId, RegionConnectionType.MoveConnection, true);

            // show stats and shot clock
            if (this.gameHUD != null)
            {
                this.gameHUD.updateHUDPlayerInfos(true);
            }

            // When the current player fought at least one battle in the previous turn (turnCount -
            // 1), the war report opens and the shot clock waits for it in onInFrontEvent.
            // Otherwise the clock is shown now, and only when more than one human plays.
            if (MonoSingleton<StatisticsManager>.Instance.nbBattle(MonoSingleton<GameController>.Instance.scenario.current.turnCount-1,MonoSingleton<GameController>.Instance.players.current.id) > 0)
            {
                this.onShowWarReport();
                MonoSingleton<SoundManager>.Instance.playJingle(Preferences.EVT_WarReportShow);
            }
            else
            {
                // show shot clock (ingame only)
                this.showPlayerTimer(MonoSingleton<GameController>.Instance.players.nbHumanPlayers > 1,true);
                MonoSingleton<SoundManager>.Instance.playJingle(Preferences.EVT_TurnStart);
            }
            

            // Flash info events are skipped when justLoadedGame is set.
            if (!MonoSingleton<GameController>.Instance.justLoadedGame)
            {
                this.updateFlashInfosREvents();
            }
            this.setUserInteractions(true);

            // Auto-save needs the profile option and a turnCount that is a multiple of
            // turnBetweenAutoSave. With a value of 3, saves fall on turns 0, 3, 6 and so on. A
            // single-human game skips turn 0, while a game with several humans also saves at turn
            // 0. The HUD indicator is shown before the save call and hidden after it.
            if (MonoSingleton<GameController>.Instance.userProfile.autoSave && (MonoSingleton<GameController>.Instance.scenario.current.turnCount % Preferences.turnBetweenAutoSave) == 0)
            {
                // auto save the game
                if ((MonoSingleton<GameController>.Instance.players.nbHumanPlayers == 1 && MonoSingleton<GameController>.Instance.scenario.current.turnCount > 0) ||
                    MonoSingleton<GameController>.Instance.players.nbHumanPlayers > 1)
                {
                    this.gameHUD.showAutoSave(true);
                    MonoSingleton<GameController>.Instance.autoSave();
                    this.gameHUD.showAutoSave(false);
                    
                }

            }
        }
        else if (MonoSingleton<GameController>.Instance.players.current.playerType == PlayerType.Computer)
        {
            // The watchdog coroutine drives a computer player's turn and calls playerEndPlay
            // itself.
            StartCoroutine(this.executeAndWaitIAWatchDog());
        }
        else
        {
            // Any other player type, such as None, is passed over by advancing again.
            this.onNextPlayerEvent();
        }
    }

    protected void onEndTurn()
    {
        // turnEndedEvent fires here only with animations disabled, because launchAnimations
        // already fired it when they are enabled. Each end of turn therefore fires it once on
        // either path.
        if (!MonoSingleton<GameController>.Instance.userProfile.enableAnimations)
        {
            MonoSingleton<GameController>.Instance.turnEndedEvent();
        }

        // Players left with no regions are eliminated before the winner check, and the game ends
        // if the scenario reports a winner for the winning score.
        this.updateEliminatedPlayers();

        if (MonoSingleton<GameController>.Instance.scenario.hasAWinner(MonoSingleton<GameController>.Instance.scenario.current.winningScore) !=null)
        {
            this.endGame();
        }
    }

    /// <summary>
    /// End game
    /// </summary>
    protected void endGame()
    {
        // Input is unlocked and the rank screen sound plays before the controller's end-game
        // sequence starts.
        this.setUserInteractions(true);
        MonoSingleton<SoundManager>.Instance.playSFX(Preferences.EVT_RankScreenShow);
        MonoSingleton<GameController>.Instance.endGame();
    }

    /// <summary>
    /// Play BattleAnimations
    /// </summary>
    protected void launchAnimations()
    {
        this.setUserInteractions(false);

        // Runs as the pre-battle info box callback. With animations enabled, the turn-ended event
        // fires first. Holding the jump key at that moment skips playback and resets the orders;
        // otherwise the AnimationManager calls onEndAnimations when it finishes.
        if (MonoSingleton<GameController>.Instance.userProfile.enableAnimations)
        {
            MonoSingleton<GameController>.Instance.turnEndedEvent();

            if (!Input.GetKey(Preferences.keyShortcutJumpAnimations))
            {
                MonoSingleton<AnimationManager>.Instance.startAnimations(this.onEndAnimations);
            }
            else
            {
                MonoSingleton<GameController>.Instance.orders.reset();
                this.onEndAnimations();
            }
                
        }
        else
        {
            this.onEndAnimations();
        }
    }

    protected void onEndAnimations()
    {
        // Normal game speed is restored. The end of turn is then resolved before the next player
        // comes up, so eliminations and a possible winner are settled first.
        Time.timeScale = 1.0f;   
        this.onEndTurn();
        this.onNextPlayerEvent();
    }

    protected void showPlayerTimer(bool show = true, bool startOnShow = false)
    {
        // Does nothing without a HUD.
        if (this.gameHUD == null)
        {
            return;
        }

        this.gameHUD.showPlayerTimer(show,startOnShow);
        // Every call re-registers onEndPlayerTimer as the clock's callback.
        this.gameHUD.setPlayerTimerCallback(this.onEndPlayerTimer);
    }

    protected void onEndPlayerTimer()
    {
        // When time runs out, play ends through the same playerEndPlay path used by the
        // next-player button, without the orders-left alert.
        MonoSingleton<SoundManager>.Instance.playSFX(Preferences.EVT_TimeOver);
        this.playerEndPlay();
    }

    protected void pausePlayerTimer(bool pausePlayerTimer = true)
    {
        if (this.gameHUD == null)
        {
            return;
        }

        // true pauses the shot clock and false resumes it.
        this.gameHUD.setPlayerPaused(pausePlayerTimer);
    }

    public void updateEliminatedPlayers()
    {
        int lHuPLayerCount = 0;
        RegionId[] regIds = null;
        Player[] lHuPLayers = null;
        Player player = null;
        int i = 0;
        int lCount = MonoSingleton<GameController>.Instance.players.count;

        // Each player slot is scanned, skipping nulls and players already eliminated. A player
        // whose nation owns no regions is eliminated and its flash infos are cleared.
        for (i = 0; i < lCount; i++)
        {
            player = MonoSingleton<GameController>.Instance.players.playerAtIndex(i);
            if (player==null || player.eliminated)
            {
                continue;
            }
            regIds = MonoSingleton<GameController>.Instance.regions.regionsForNation(player.nationId);
            if (regIds == null || regIds.Length==0)
            {
                player.eliminate();
                MonoSingleton<TallenorFlashInfoManager>.Instance.clear(player.id);

                lHuPLayers = MonoSingleton<GameController>.Instance.players.humanPlayerList;
                lHuPLayerCount = (lHuPLayers == null) ? 0 : lHuPLayers.Length;
                // Every other human not yet eliminated gets a nation-eliminated flash info stamped
                // with the current turn. For example, with humans A and C and computer B, when B
                // loses its last region A and C each get one message; if A is the eliminated one,
                // only C does.
                for (int j = 0; j < lHuPLayerCount; j++)
                {
                    // ReferenceEquals keeps an eliminated human from receiving its own elimination
                    // message.
                    if (!object.ReferenceEquals(lHuPLayers[j],player) && !lHuPLayers[j].eliminated)
                    {
                        // send msg
                        TallenorFlashInfoNationEliminated flashInfo = new TallenorFlashInfoNationEliminated(MonoSingleton<GameController>.Instance.scenario.turnCount);
                        flashInfo.nationEliminated = player.nationId;
                        MonoSingleton<TallenorFlashInfoManager>.Instance.addFlashInfo(lHuPLayers[j].id, flashInfo);
                    }
                }
            }
        }

        // check if all players are eliminated
        if (MonoSingleton<GameController>.Instance.players.nbEliminatedPlayers == MonoSingleton<GameController>.Instance.players.count)
        {
            // When every player is eliminated, the main menu is requested.
            MonoSingleton<GameController>.Instance.showMainMenu();
        }
    }

    /// <summary>
    /// Allow or not user commands.
    /// </summary>
    /// <param name="allowed">If set to <c>true</c> allowed.</param>
    public void setUserInteractions(bool allowed)
    {
        // tell game controller
        MonoSingleton<GameController>.Instance.allowUserInteraction = allowed;
        // tell GUI managers
        this.commands.setUserInteractions(allowed);
        // The controller flag, the command window, the HUD and the map all receive the same value.
        // onMoveCommand sets all of them except the map directly.
        this.gameHUD.setUserInteractions(allowed);
        // tell Map manager
        this.map.setUserInteractions(allowed);
    }

    /// <summary>
    /// Activate or not the command windows
    /// </summary>
    private void activeCommand(bool activate)
    {
        if (this.commands != null)
        {
            // show(false) hides the command window. Without a commands object nothing happens.
            this.commands.show(activate);
        }
    }

    private bool commandIsActive()
    {
        if (this.commands != null)
        {
            // Reads the same window's hidden flag, and reports false when there is no commands
            // object.
            return !this.commands.hidden;
        }
        return false;
    }

    /// <summary>
    /// Reset the command selection.
    /// </summary>
    private void resetCommandSelection()
    {
        this.pRegionDestinationId = (RegionId)TallenorId.noID;
        this.pRegionOriginId = (RegionId)TallenorId.noID;
        // Clearing the pending command returns onClick to origin selection and stops Update from
        // treating Escape as a move cancel.
        this.lastCommandCalled = null;
        MonoSingleton<GameController>.Instance.regions.unselectAllRegions();
    }

    /// <summary>
    /// Updates the connection views.
    /// </summary>
    /// <param name="nationId">Nation id.</param>
    /// <param name="connectionType">Connection type.</param>
    protected void updateConnectionViews(NationId nationId, RegionConnectionType connectionType, bool show)
    {
        if (this.map != null)
        {
            // This wrapper and the other map wrappers below do nothing when no map is assigned.
            this.map.updateConnectionViews(nationId, connectionType, show);
        }
    }

    /// <summary>
    /// Updates the regions anchors.
    /// </summary>
    protected void updateRegionsAnchors()
    {
        if (this.map != null)
        {
            this.map.updateRegionsAnchors();
        }
        
    }

    /// <summary>
    /// Updates the regions view.
    /// </summary>
    protected void updateRegionsView()
    {
        if (this.map != null)
        {
            this.map.updateRegionsView();
        }
    }

    /// <summary>
    /// shows regions anchors
    /// </summary>
    protected void showRegionsAnchors(RegionAnchorType type, bool show=true)
    {
        if (this.map != null)
        {
            this.map.showRegionsAnchors(type,show);
        }
    }

    /// <summary>
    /// Play sound tied to select regionview
    /// </summary>
    /// <param name="regView">Selected region view.</param>
    protected void soundForRegionType(RegionView regView)
    {
        // A null view plays nothing.
        if (regView == null)
        {
            return;
        }
        Region lReg = regView.region;
        if (lReg != null)
        {
            // Only the first match plays: a supply center wins over an island, and an island wins
            // over its land type. For example, a mountain supply center plays the supply-center
            // sound. Plain land plays the savanna sound, water plays the sea storm sound, and any
            // other land type stays silent.
            if (lReg.supplyCenter)
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_SupplyCenterOvertone);
            }
            else if (lReg.isIsland())
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_Island);
            }
            else if (lReg.landType == RegionLandType.Mountain)
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_Mountain);
            }
            else if (lReg.landType == RegionLandType.Desert)
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_Desert);
            }
            else if (lReg.landType == RegionLandType.Forest)
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_Forest);
            }
            else if (lReg.landType == RegionLandType.Jungle)
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_Jungle);
            }
            else if (lReg.landType == RegionLandType.Plain)
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_Savanah);
            }
            else if (lReg.landType == RegionLandType.Water)
            {
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.REG_Sea_Storm);
            }
        }
        
    }


    protected bool isGUIOrBoxVisible()
    {
        // True when the scene loader shows a GUI scene or the info box is visible.
        return ((MonoSingleton<GameController>.Instance.sceneLoader != null) && MonoSingleton<GameController>.Instance.sceneLoader.visibleSceneIsGUI()) || (this.infoBox != null && this.infoBox.isVisible);
    }

    protected bool isGUIVisible()
    {
        // Differs from isGUIOrBoxVisible by checking the HUD flash info events instead of the info
        // box.
        return ((MonoSingleton<GameController>.Instance.sceneLoader != null) && MonoSingleton<GameController>.Instance.sceneLoader.visibleSceneIsGUI()) || this.isInfoREventsVisible();
    }

    protected bool isInfoBoxVisible()
    {
        return (this.infoBox != null && this.infoBox.isVisible);
    }

    protected bool isInfoREventsVisible()
    {
        // Reads gameHUD directly, so isGUIVisible needs a HUD.
        return this.gameHUD.infosEventVisible;
    }

    protected bool isDebugConsoleVisible()
    {
        return (this.debugConsole != null && this.debugConsole.isVisible);
    }

    protected void updateFlashInfosREvents()
    {
        // The manager first refreshes flash infos for the scenario. Then only infos not yet shown
        // to the current player are fetched, and the HUD panel and its sound appear only when at
        // least one comes back.
        MonoSingleton<TallenorFlashInfoManager>.Instance.updateFlashInfos(MonoSingleton<GameController>.Instance.scenario);
        TallenorFlashInfo[] lInfos = MonoSingleton<TallenorFlashInfoManager>.Instance.infosEventsNotShownForPlayer(MonoSingleton<GameController>.Instance.players.current.id);
        if (lInfos!=null && lInfos.Length>0)
        {
            this.gameHUD.setInfosEvent(lInfos);
            this.gameHUD.showInfosEvents(true);
            MonoSingleton<SoundManager>.Instance.playSFX(Preferences.EVT_RandomEventShow);
        }
        
    }

    /// <summary>
    /// Refreshs the interface after a command GUI validation
    /// </summary>
    public void onInFrontEvent()
    {
        if (this.gameHUD != null)
        {
            this.gameHUD.updateHUDInfos();
        }

        // A paused game, such as one behind the save screen, resumes here. With one human the shot
        // clock is hidden, and with more it resumes. A computer player has its turn restarted
        // through playerBeginPlay.
        if (MonoSingleton<GameController>.Instance.pausedGame)
        {
            // resume after in front gui (save game)
            MonoSingleton<GameController>.Instance.resume();

            if (MonoSingleton<GameController>.Instance.players.nbHumanPlayers <= 1)
            {
                this.showPlayerTimer(false, false);
            }
            else
            {
                this.pausePlayerTimer(false);
            }
            
            if (MonoSingleton<GameController>.Instance.players.current.playerType == PlayerType.Computer)
            {
                this.playerBeginPlay();
            }
        }
        else
        {
            // A validated move keeps its origin: the origin view is selected again and only the
            // destination is cleared. The next move command therefore starts from the same region.
            if (this.lastCommandCalled == new LastCommandCalled(onMoveCommand) && this.pRegionOriginId.valid())
            {
                // display orignal selected view
                RegionView[] viewSels = MonoSingleton<GameController>.Instance.regions.viewForRegion(this.pRegionOriginId.toRegion());
                MonoSingleton<GameController>.Instance.regions.selectRegion(viewSels[0],true);
                this.pRegionDestinationId = (RegionId)TallenorId.noID;

                // achievement management
                if (Preferences.enableStatsAndAchievements)
                {
                    MonoSingleton<TallenorStatAndAchievementManager>.Instance.checkAchievementsOnMoveCommandValidated(MonoSingleton<GameController>.Instance.scenario);
                }
            }
            else if (this.lastCommandCalled == new LastCommandCalled(onShowWarReport))
            {
                // After the war report, the shot clock starts the same way playerBeginPlay starts
                // it when there is no report.
                this.showPlayerTimer(MonoSingleton<GameController>.Instance.players.nbHumanPlayers > 1,true);
                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.COM_CombatRoundEnd);
            }
            else if (this.lastCommandCalled == new LastCommandCalled(onBuildCommand))
            {
                // achievement management
                if (Preferences.enableStatsAndAchievements)
                {
                    MonoSingleton<TallenorStatAndAchievementManager>.Instance.checkAchievementsOnBuildCommandValidated(MonoSingleton<GameController>.Instance.scenario);
                }
            }
            else if (this.lastCommandCalled == new LastCommandCalled(onSubversionCommand))
            {
                // achievement management
                if (Preferences.enableStatsAndAchievements)
                {
                    MonoSingleton<TallenorStatAndAchievementManager>.Instance.checkAchievementsOnSubvertCommandValidated(MonoSingleton<GameController>.Instance.scenario);
                }
            }

            // Whatever the branch, the command window reopens, the HUD refreshes and the pending
            // command is dropped. Eliminations and a winner are then rechecked after the validated
            // command.
            this.activeCommand(true);
            if (this.gameHUD != null)
            {
                this.gameHUD.updateHUDPlayerInfos(true);
                this.gameHUD.updateHUDRegionInfos();
            }
            this.lastCommandCalled = null;

            this.updateEliminatedPlayers();

            if (MonoSingleton<GameController>.Instance.scenario.hasAWinner(MonoSingleton<GameController>.Instance.scenario.current.winningScore) != null)
            {
                this.endGame();
            }

        }
    }
}
