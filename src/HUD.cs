/*
 * Drives the in-game overlay: year, season, the selected region panel, the current player's
 * treasury, score and army moves, the nation flags, the autosave indicator, the turn timer and the
 * flash news. GameController is read for scenario, player and region state, and the results are
 * pushed into child widgets (HUDSeasons, HUDNations, HUDRegionInfos, PlayerTimer, HUDInfosEvents).
 * updateHUDInfos runs on Start and on each OnEnable, but it covers only the year, season and
 * region. Callers must separately call updateHUDPlayerInfos and updateHUDNationFlags when player
 * stats or eliminations change. Every widget reference is optional, and each method returns early
 * or skips a widget that is not assigned.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    //autosave
    public GameObject autosave;

    // Year
    public UILabel yearLabel;

    // Player stats
    public UILabel treasuryLabel;
    public UILabel scoreLabel;
    public UILabel movementLeftLabel;

    // End turn
    public UIButton endTurnButton;

    // Seasons
    public HUDSeasons seasonsRoot;

    // Nations
    public HUDNations nationsRoot;
	
	// Flash infos if any
	public HUDInfosEvents infosEventWidget;

	// Region infos if any
	public HUDRegionInfos regionInfos;

	// Player Timer
	public PlayerTimer playerTimer;
		
    //////////////////////////////////////////////////////////////
    /// MONOBEHAVIOUR OVERRIDDEN FUNCTIONS
    //////////////////////////////////////////////////////////////
    // Use this for initialization
    void Start()
    {
        //hide autosave
        showAutoSave(false);

        // update HUD Infos for year, season, players stats (player treasury, score, movement left)
        updateHUDInfos();
    }

    /// <summary>
    /// This refreshes the year, season and region panel each time the HUD is reactivated. Unity
    /// calls OnEnable before Start on first activation, so on the first show updateHUDInfos runs
    /// here and then again in Start.
    /// </summary>
    void OnEnable()
    {
        updateHUDInfos();
    }

    // Set HUD user interactions state
    public void setUserInteractions(bool allowed)
    {        
        // enable / disable nations selection
        if (nationsRoot != null)
        {
            nationsRoot.setUserInteractions(allowed);
        }

        // enable / disable end turn button
        if (endTurnButton != null)
        {
            // Only the UIButton component is toggled, and the button object itself stays visible.
            endTurnButton.enabled = allowed;
        }
    }

    /// <summary>
    /// Only the autosave object's active state changes. Start passes false, so the indicator begins
    /// hidden.
    /// </summary>
    public void showAutoSave(bool show)
    {
        if (autosave != null)
        {
            autosave.SetActive(show);
        }
    }

    // HUD infos updater
    public void updateHUDRegionInfos()
    {
        // current region infos
        if (regionInfos != null)
        {
            // Activating the panel's GameObject fires HUDRegionInfos.OnEnable or OnDisable, which
            // show or hide its name, land-type and PV widgets. updateInfos then fills in the
            // values.
            if (GameController.Instance.regions.currentSelected != null)
            {
                regionInfos.gameObject.SetActive(true);
                regionInfos.updateInfos();
            }
            else
            {
                regionInfos.gameObject.SetActive(false);
            }
        }
    }

    public void updateHUDNationFlags()
    {
        if (nationsRoot != null)
        {
            Nation currentNation = null;
            BetterList<NationFlagType> eliminatedNations = null;

            if (GameController.Instance.scenario.players != null)
            {
                // If the current player is not playing, currentNation stays null and is passed on
                // as NationFlagType.Undefined.
                if (GameController.Instance.scenario.players.current != null &&
                    GameController.Instance.scenario.players.current.playing)
                {
                    currentNation = GameController.Instance.scenario.players.current.nationId.toNation();
                }

                // Every non-active player is treated as eliminated, and players whose nation id
                // resolves to null are skipped. For example, non-active players holding De and Jp
                // produce [Flag_De, Flag_Jp], and HUDNations greys out those two flags.
                eliminatedNations = new BetterList<NationFlagType>();
                Player[] opponents = GameController.Instance.scenario.players.nonActivePlayerList;
                int opponentsCount = opponents == null ? 0 : opponents.Length;
                Nation eliminatedNation = null;
                for (int i = 0; i < opponentsCount; ++i)
                {
                    eliminatedNation = opponents[i].nationId.toNation();
                    if (eliminatedNation == null) continue;
                    eliminatedNations.Add(eliminatedNation.flagType);
                }
            }

            // When there is no player list, null is passed for the eliminated flags, and
            // HUDNations treats that as an empty list.
            nationsRoot.setNation(currentNation == null ? NationFlagType.Undefined : currentNation.flagType, eliminatedNations == null ? null : eliminatedNations.ToArray());
        }
    }

    /// <summary>
    /// With show set to false, every label shows " - " instead of its value. Nothing is written
    /// when there is no current player.
    /// </summary>
    public void updateHUDPlayerInfos(bool show = true)
    {
        if (GameController.Instance.scenario.players == null ||
            GameController.Instance.scenario.players.current == null) return;

        Player currentPlayer = GameController.Instance.scenario.players.current;

        // treasury
        if (treasuryLabel != null)
        {
            // A player without a valid nation id shows a treasury of 0 instead of resolving a
            // nation.
            ulong treasury = currentPlayer.nationId.valid() ? currentPlayer.nationId.toNation().treasury : 0;
            treasuryLabel.text = show ? LocalizeManager.formatLocalDevise(treasury) : " - ";
        }

        // score
        if (scoreLabel != null)
        {
            scoreLabel.text = show ? LocalizeManager.formatLocalNumber(currentPlayer.score) : " - ";
        }

        // movement left
        if (movementLeftLabel != null)
        {
            // Only army orders are counted here; navy orders do not affect this label.
            movementLeftLabel.text = show ? currentPlayer.orderCountLeft(UnitType.Army).ToString() : " - ";
        }
    }

    public void updateHUDInfos()
    {
        // Year
        if (yearLabel != null && GameController.Instance.scenario.current != null)
        {
            yearLabel.text = GameController.Instance.scenario.current.year.ToString();
        }

        // Season
        if (seasonsRoot != null && GameController.Instance.scenario.current != null)
        {
            seasonsRoot.setSeason(GameController.Instance.scenario.current.season);
        }

        // Current region infos
        updateHUDRegionInfos();
    }

	#region PLAYER TIMER INTERFACE
	
	// Reset player timer to the turn duration
	public void resetPlayerTimer()
	{
		if(playerTimer == null) return;
		
		// This sets the timer back to the full turn duration without starting or stopping it.
		playerTimer.setTimer(Preferences.playingTurnDuration);
	}
	
	// Show player timer
	public void showPlayerTimer(bool show, bool startOnShow)
	{
		if(playerTimer == null) return;
		
		// Showing the timer always resets it to the full turn duration. With startOnShow set to
		// false, it is left set but not running.
		if(show)
		{
			// Set Timer
			playerTimer.setTimer(Preferences.playingTurnDuration);
			
			if(startOnShow)
			{
				// Start timer
				playerTimer.startTimer();				
			}
		}
		else
		{
			// Stop timer
			playerTimer.stopTimer();
		}
		
		// Show / Hide
		playerTimer.showTimer(show);
	}

	// Set pause state for player timer
	public void setPlayerPaused(bool paused = true)
	{
		if(playerTimer == null) return;

		// The default argument is true, so a call with no argument pauses the timer; pass false to
		// resume it.
		if(paused)
		{
			playerTimer.pauseTimer();
		}
		else
		{
			playerTimer.resumeTimer();
		}
	}
	
	// Set player timer end callback
	public void setPlayerTimerCallback(PlayerTimer.callback callback)
	{
		if(playerTimer == null) return;

		playerTimer.setEndTimerCallback(callback);
	}	
	#endregion
	

	#region IFLASH INFOS

	// Return true if flash info are visible
	public bool infosEventVisible
	{
		get {
			// This checks the widget's windowVisible(), while isFlashInfoWindowVisible below reads
			// its visible member; the two are separate queries.
			return infosEventWidget != null && infosEventWidget.windowVisible();
		}
	}

	// Set Infos on HUD
	public void setInfosEvent(TallenorFlashInfo[] flashInfos)
	{
		if(infosEventWidget == null) return;

		infosEventWidget.setInfosEvents(flashInfos);
	}	

	// Add Infos on HUD
	public void addInfosEvent(TallenorFlashInfo flashInfos)
	{
		if(infosEventWidget == null) return;
		
		infosEventWidget.addInfoEvent(flashInfos, true);
	}
	
	// Clear currents infos
	public void clearInfosEvents()
	{
		if(infosEventWidget == null) return;
		
		infosEventWidget.clear();
	}

	// Show flash infos
	public void showInfosEvents(bool show)
	{
		if(infosEventWidget == null) return;
		
		infosEventWidget.show(show);
	}

	// Return true if flash infos widget is visible
	public bool isFlashInfoWindowVisible()
	{
		return infosEventWidget == null ? false : infosEventWidget.visible;
	}

	#endregion

}
