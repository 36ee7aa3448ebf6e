/*
 * Shows a panel where the current player chooses part of their nation's treasury to give as
 * economic help to the nation owning the selected region, or asks for the amount that would buy
 * peace from a computer-controlled enemy. Awake hides the panel and may show a one-time help
 * alert. Start fills the labels, reads the treasury in units of pTreasuryShortenizer, sizes the
 * slider and decides whether the peace button appears. Slider moves update pHelpSliderValueTotal
 * through onHelpSliderValueChange, computeLoanAIEndWar sets the slider to the peace amount, and
 * onApplyEconomicHelp turns the chosen total back into full units, executes an EconomicHelpOrder
 * and pops the scene.
 */
using System;
using UnityEngine;


public class GUIEconomicHelp : MonoBehaviour {
    
	public UILabel regionNameValue;
	public UILabel regionTheaterValue;
	public UILabel playerTreasuryValue;
	public UILabel helpValue;
	public UILabel impossiblePeaceLabel;
	public UISlider ecoHelpSlider;
	public UISprite regionNationFlag;
	public UISprite economicHelp;
	public UIButton peaceButton;
	public GameObject impossiblePeaceRoot;

	#region Private vars
	/// <summary>
	/// Treasury of the current player's nation in shortened units; stays 0 when the player has no
	/// valid nation, which leaves the slider with a single position.
	/// </summary>
	private ulong pTempTreasury;
	private ulong pNationTreasuryShort;
	/// <summary>
	/// Help amount picked on the slider, in shortened units; 0 until the slider moves, and
	/// onApplyEconomicHelp does nothing while it is 0.
	/// </summary>
	private ulong pHelpSliderValueTotal;
	/// <summary>
	/// Divisor for the shortened units: a treasury of 1,234,567 becomes 123, so the last 4,567 is
	/// neither shown nor offered on the slider.
	/// </summary>
	private ulong pTreasuryShortenizer = 10000ul;
	#endregion
	
	#region Overriden Behavior
	/// <summary>
	/// Alpha 0 keeps the panel invisible until the TweenAlpha started by fadeIn in Start raises it;
	/// the profile check is needed because testAutoShowHelpAlert reads the profile without checking
	/// it.
	/// </summary>
	private void Awake() {
		UIPanel p = this.gameObject.GetComponent<UIPanel>();
        if(p != null) {
			p.alpha = 0.0f;
        }

        if (MonoSingleton<GameController>.Instance.userProfile != null) {
            this.testAutoShowHelpAlert();
        }
    }
	
	private void Start() {
        Player player = null;
		this.fadeIn();
	
		Region selectedRegion = MonoSingleton<GameController>.Instance.regions.currentSelected;
		// With no selected region only the fade-in runs and every label keeps its default text.
		if(selectedRegion == null) {
			return;
		}
	
        // SET HEADER STUFF
        if(this.regionNameValue != null && MonoSingleton<GameController>.Instance.regions != null) {
			this.regionNameValue.text = selectedRegion.name;
		}
        if(this.regionTheaterValue != null) {
			this.regionTheaterValue.text = MonoSingleton<LocalizeManager>.Instance.rmSpace (selectedRegion.theater);
		}
        if (this.regionNationFlag != null && selectedRegion.nationId.valid()) {
            // The flag sprite is only changed when the sprite's atlas has a non-empty name.
            if (this.regionNationFlag.atlas.name != String.Empty) {
                this.regionNationFlag.spriteName = ResourceManager.flagNameForNation(selectedRegion.nationId.toNation()) + "_Normal";
            }
		}
        if (this.playerTreasuryValue != null && MonoSingleton<GameController>.Instance.players != null) {
            if (MonoSingleton<GameController>.Instance.players.current != null) {
                player = MonoSingleton<GameController>.Instance.players.current;
                if (player.nationId.valid()) {
                    // Integer division drops the remainder: a treasury of 1,234,567 gives 123.
                    this.pNationTreasuryShort = player.nationId.toNation().treasury / this.pTreasuryShortenizer;
                    this.pTempTreasury = this.pNationTreasuryShort;
                }
                // Shows the rounded-down treasury, 123 * 10000 = 1,230,000 in the example above,
                // not the exact value.
                this.playerTreasuryValue.text = LocalizeManager.formatLocalDevise(this.pTempTreasury * this.pTreasuryShortenizer);
            }
        }

        // SET HELP AMOUNT STUFF
        if (this.helpValue != null) {
            this.helpValue.text = LocalizeManager.formatLocalDevise((ulong)0);

            if (this.playerTreasuryValue != null) {
                // pHelpSliderValueTotal is still 0 here, so this shows the same full shortened
                // treasury as above.
                this.playerTreasuryValue.text = LocalizeManager.formatLocalDevise((this.pTempTreasury - this.pHelpSliderValueTotal) * this.pTreasuryShortenizer);
            }
		}

        if (this.ecoHelpSlider != null) {
			// One slider position per loan step plus one for zero: with 123 shortened units and a
			// loan step of 50,000 (5 shortened units), 123 / 5 = 24, so 25 positions.
			this.ecoHelpSlider.numberOfSteps = ((int)(this.pTempTreasury / (Preferences.economicHelpLoanStep / this.pTreasuryShortenizer)) + 1);
        }

		// PEACE BUTTON
		if(this.peaceButton != null) {
            // The player is set above only when the treasury label exists, so it is fetched again
            // here.
            if (player == null && MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null) {
                player = MonoSingleton<GameController>.Instance.players.current;
            }
            if (player != null) {
                Player foreignPlayer = MonoSingleton<GameController>.Instance.players.playerForNation(selectedRegion.nationId);
                // Peace can only be asked of a major nation controlled by the computer; minor
                // nations, nations without a player and other player types hide the button.
                if(selectedRegion.nationId.toNation().isMinor || foreignPlayer == null || foreignPlayer.playerType != PlayerType.Computer) {
					this.peaceButton.gameObject.SetActive(false);
                }
                else {
                    NationRelationType relation = MonoSingleton<GameController>.Instance.nations.nationsRelation(player.nationId.toNation(), selectedRegion.nationId.toNation());
                    // Even against a computer-controlled major nation, the button stays only when
                    // the two nations are enemies.
                    if(relation == NationRelationType.Enemy) {
                        this.peaceButton.enabled = true;
                        this.peaceButton.SetState(UIButtonColor.State.Normal, true);
                    } else {
                        this.peaceButton.gameObject.SetActive(false);
                    }
                }
            } else {
                this.peaceButton.gameObject.SetActive(false);
            }
        }

        if(this.economicHelp != null) {
			// The economic help sprite shows exactly when the peace button is hidden, so only one
			// of the two is visible.
			this.economicHelp.gameObject.SetActive(!this.peaceButton.gameObject.activeSelf);
        }

        if (this.impossiblePeaceLabel != null) {
            this.impossiblePeaceLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIEconomicHelp_NoPeacePossible);
        }

        // The impossible-peace message starts hidden; computeLoanAIEndWar shows it when a check
        // fails.
        showImpossiblePeaceRoot(false);
    } // Start()

	/// <summary>
	/// Called by the slider; UIProgressBar.current is the bar raising the event. With 123 shortened
	/// units and a value of 0.5, 61.5 truncates to 61, showing 610,000 as help and 620,000 as
	/// remaining treasury.
	/// </summary>
	public void onHelpSliderValueChange() {
        if(this.helpValue != null) {
			this.pHelpSliderValueTotal = (ulong)((float)pTempTreasury * UIProgressBar.current.value);
            this.helpValue.text = LocalizeManager.formatLocalDevise(pHelpSliderValueTotal * pTreasuryShortenizer);

            if(this.playerTreasuryValue != null) {
                this.playerTreasuryValue.text = LocalizeManager.formatLocalDevise((pTempTreasury - pHelpSliderValueTotal) * pTreasuryShortenizer);
			}
		}
	}

	/// <summary>
	/// Each failed check shows the impossible-peace message and returns without touching the
	/// slider. When all pass, the loan needed to end the war is turned into a fraction of the
	/// player's full treasury and written to the slider; if the treasury is too small, an alert is
	/// shown instead.
	/// </summary>
	public void computeLoanAIEndWar() {
        if(MonoSingleton<GameController>.Instance.regions == null || 
		   MonoSingleton<GameController>.Instance.players == null || 
			MonoSingleton<GameController>.Instance.nations == null || 
			MonoSingleton<GameController>.Instance.players.current == null) {
			this.showImpossiblePeaceRoot(true); // error --> cannot perform peace ...
			return;
        }
		
        Region selectedRegion = MonoSingleton<GameController>.Instance.regions.currentSelected;
        if (selectedRegion == null) {
            this.showImpossiblePeaceRoot(true); // error --> cannot perform peace ...
            return;
        }
        Nation region_nation = selectedRegion.nationId.toNation(); // the nation we want peace with
        if (region_nation == null) {
            this.showImpossiblePeaceRoot(true); // error --> cannot perform peace ...
            return;
        }
        Player foreignPlayer = MonoSingleton<GameController>.Instance.players.playerForNation(region_nation.id);
        if(foreignPlayer == null) {
			this.showImpossiblePeaceRoot(true); // error --> cannot perform peace ...
			return;
		}
		
        NationRelation relation = MonoSingleton<GameController>.Instance.nations.nationRelation(MonoSingleton<GameController>.Instance.players.current.nationId, region_nation.id);
        if(relation.type != NationRelationType.Enemy) {
			this.showImpossiblePeaceRoot(true); // error --> cannot perform peace ...
			return;
		}
		
		ulong totalNecessaryForPeace = EconomicHelpOrder.loanAIEndWar(relation, MonoSingleton<GameController>.Instance.players.current, foreignPlayer);
        // region_nation is reused here to hold the current player's own nation, whose treasury
        // pays for the peace.
        region_nation = MonoSingleton<GameController>.Instance.players.current.nationId.toNation();
        if (region_nation == null) {
            this.showImpossiblePeaceRoot(true); // error --> cannot perform peace ...
            return;
        }
        if (this.ecoHelpSlider != null && region_nation.treasury >= totalNecessaryForPeace) {
			// Rounds the share up to the next thousandth so it is never below the amount needed: 1
			// of 3 gives 0.3333, 333.33, ceiling 334, so 0.334.
			float percent = (float)totalNecessaryForPeace / (float)region_nation.treasury;
			float ret = percent * 1000f;
			float ceil = Mathf.Ceil(ret);
			float newCeil = ceil / 1000f;
			
			this.ecoHelpSlider.value = newCeil;
		}
		else {
			// Display alert
            MonoSingleton<AlertManager>.Instance.alertEcoHelpNotEnoughTreasury(new simpleMsBoxEvent(this.onOkCannotHelp));
        }
	}
	
	/// <summary>
	/// The slider total is multiplied back into full units for the order. A region error shows an
	/// alert and clears the order so nothing is recorded; a treasury error shows an alert but
	/// leaves help_order set, so its result is still passed to the statistics. The panel is popped
	/// in every case past the early returns.
	/// </summary>
	public void onApplyEconomicHelp() {
		if(pHelpSliderValueTotal == 0) {
			return;
		}
		
		EconomicHelpOrder help_order = null;
        if (MonoSingleton<GameController>.Instance.players == null || MonoSingleton<GameController>.Instance.players.current == null || MonoSingleton<GameController>.Instance.scenario == null) {
			return; // Error: somewhere there is a null object!
		}
		
		try {
			help_order = new EconomicHelpOrder(MonoSingleton<GameController>.Instance.players.current.id, MonoSingleton<GameController>.Instance.regions.currentSelected.id, pHelpSliderValueTotal * pTreasuryShortenizer);
			help_order.execute(MonoSingleton<GameController>.Instance.players.current.id);
			MonoSingleton<SoundManager>.Instance.playSFX(Preferences.CMD_EconomicHelp);
        } catch (UnvalidRegionException) {
            MonoSingleton<GameController>.Instance.showAlert(string.Empty, "Region selected is not valid.", MsBoxType.ERROR, this.onOkCannotHelp, null, null);
            help_order = null;
        } catch (NotEnoughTreasuryException) {
            MonoSingleton<AlertManager>.Instance.alertEcoHelpNotEnoughTreasury(new simpleMsBoxEvent(this.onOkCannotHelp));
		}
		
		if (help_order != null) {
			MonoSingleton<StatisticsManager>.Instance.addOrderResult(MonoSingleton<GameController>.Instance.scenario.turnCount, MonoSingleton<GameController>.Instance.players.current.id, help_order.result);
		}
		
		// Update anchors
		RegionView[] regionViews = MonoSingleton<GameController>.Instance.regions.viewForRegion(MonoSingleton<GameController>.Instance.regions.currentSelected);
		// Only the first view of the region has its anchors refreshed.
		if(regionViews != null) {
		    if (regionViews.Length > 0) {
                regionViews[0].updateAnchorsView();
            }
        }
		
        MonoSingleton<GameController>.Instance.sceneLoader.popScene();
	}
	
	/// <summary>
	/// Callback for the error alerts; it does nothing.
	/// </summary>
	public void onOkCannotHelp() {
        // nothing to do for now ...
    }
	#endregion
	
	public void fadeIn() {
		TweenAlpha a = this.gameObject.GetComponent<TweenAlpha>();
        if (a != null) {
			a.duration = Preferences.guiAppearFadeInDurationTime;
			a.PlayForward();
		}
	}
	
	/// <summary>
	/// Plays the fade backwards and closes the scene through onClose when it ends; without a
	/// TweenAlpha nothing happens.
	/// </summary>
	public void fadeOut() {
		TweenAlpha a = this.gameObject.GetComponent<TweenAlpha>();
        if (a != null) {
			a.duration = Preferences.guiAppearFadeOutDurationTime;
			a.PlayReverse();
			a.SetOnFinished(this.onClose);
		}
	}
	
	public void onClose() {
        MonoSingleton<GameController>.Instance.closeCurrentScene();
    }

    #region Help Button Stuff
    /// <summary>
    /// Shows the help alert at most once: the profile flag is cleared right after, and only while
    /// tutorials are on.
    /// </summary>
    private void testAutoShowHelpAlert() {
        if (MonoSingleton<GameController>.Instance.userProfile.showTutorial && MonoSingleton<GameController>.Instance.userProfile.showEconomicHelpHelpAlert) {
            this.showHelpAlert();
            MonoSingleton<GameController>.Instance.userProfile.showEconomicHelpHelpAlert = false;
        }
    }
    public void onShowHelpAlert() {
        this.showHelpAlert();
    }
    protected void showHelpAlert() {
        Region selectedRegion = MonoSingleton<GameController>.Instance.regions.currentSelected;
        // Without a nation there is no minor or major text to choose, so no alert is shown.
        if (selectedRegion == null || selectedRegion.nationId == null || selectedRegion.nationId == TallenorId.noID) {
            return;
        }

        // The alert text depends on whether the region's nation is minor or major.
        MonoSingleton<GameController>.Instance.showAlert(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp).ToUpper(),
                                                         ((selectedRegion.nationId.toNation().isMinor) ? MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIEconomicHelp_Minor_HelpAlert) : MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIEconomicHelp_Major_HelpAlert)),
                                                         MsBoxType.INFO, null, null, null);
    }

    /// <summary>
    /// Null-safe toggle for the impossible-peace message.
    /// </summary>
    protected void showImpossiblePeaceRoot(bool show) {
        if (this.impossiblePeaceRoot != null) {
            this.impossiblePeaceRoot.SetActive(show);
        }
    }
    #endregion
} // class GUIEconomicHelp
