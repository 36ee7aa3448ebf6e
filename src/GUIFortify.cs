/*
 * Shows a panel where the current player pays the fixed fortification price to fortify the
 * selected region. Awake hides the panel and may show a one-time help alert, and Start fills the
 * region header, the price and the full, unrounded treasury. The Enter key or the apply button
 * calls onApplyFortification, which executes a FortifyOrder, records its result and pops the
 * scene.
 */
using System;
using UnityEngine;


public class GUIFortify : MonoBehaviour {
	public UILabel regionNameValue;
	public UILabel regionTheaterValue;
	public UILabel fortifyPriceValue;
	public UILabel playerTreasuryValue;
	public UISprite regionNationFlag;

	#region Overriden Behavior
	/// <summary>
	/// Alpha 0 hides the panel until fadeIn's tween raises it; the profile check guards
	/// testAutoShowHelpAlert, which reads the profile directly.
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
		this.fadeIn();
	
		Region selectedRegion = MonoSingleton<GameController>.Instance.regions.currentSelected;
		// With no selected region only the fade-in runs and the labels keep their defaults.
		if(selectedRegion == null) {
			return;
		}
	
	    // SET HEADER STUFF
		if(this.regionNameValue != null && MonoSingleton<GameController>.Instance.regions != null) {
			this.regionNameValue.text = selectedRegion.name;
		}
        if(this.regionTheaterValue != null) {
            this.regionTheaterValue.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(selectedRegion.theater);
        }
        if (this.regionNationFlag != null && selectedRegion.nationId.valid()) {
            if(this.regionNationFlag.atlas.name != String.Empty) {
                this.regionNationFlag.spriteName = ResourceManager.flagNameForNation(selectedRegion.nationId.toNation()) + "_Normal";
            }
		}
		
		// SET FORTIFY STUFF
		if(this.fortifyPriceValue != null) {
            // The price is the fixed Preferences.fortifyAmount, whichever region is selected.
            this.fortifyPriceValue.text = LocalizeManager.formatLocalDevise(Preferences.fortifyAmount);
        }
		
		// SET TREASURY STUFF
		if(this.playerTreasuryValue != null) {
            if (MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null) {
                // A player without a valid nation is shown a treasury of 0.
                ulong playerTreasury = (MonoSingleton<GameController>.Instance.players.current.nationId.valid()) ? MonoSingleton<GameController>.Instance.players.current.nationId.toNation().treasury : 0;
                this.playerTreasuryValue.text = LocalizeManager.formatLocalDevise(playerTreasury);
            }
		}
	}

	/// <summary>
	/// Enter applies the fortification at once, like pressing the button.
	/// </summary>
	public void Update() {
		// If user presses Enter
		if(Input.GetKeyDown(KeyCode.Return)) {
			this.onApplyFortification();
		}
	}
	
	/// <summary>
	/// The order is built and executed inside the try, so either exception skips the sound and
	/// anchor update. A region error clears the order so nothing is recorded; a treasury error
	/// shows an alert but keeps the order, so its result still reaches the statistics. The scene is
	/// popped in every case past the first check.
	/// </summary>
	public void onApplyFortification() {
		FortifyOrder fortification_order = null;
        if (MonoSingleton<GameController>.Instance.players == null || MonoSingleton<GameController>.Instance.players.current == null || MonoSingleton<GameController>.Instance.scenario == null) {
			return; // Error: somewhere there is a null object!
		}
		
		try {
			fortification_order = new FortifyOrder(MonoSingleton<GameController>.Instance.players.current.id, MonoSingleton<GameController>.Instance.regions.currentSelected.id);
			fortification_order.execute(MonoSingleton<GameController>.Instance.players.current.id);
            MonoSingleton<SoundManager>.Instance.playSFX(Preferences.CMD_Fortify);

            // Update anchors
            RegionView[] regionViews = MonoSingleton<GameController>.Instance.regions.viewForRegion(MonoSingleton<GameController>.Instance.regions.currentSelected);
            if (regionViews != null) {
                // Only the first view of the region has its anchors refreshed.
                if (regionViews.Length != 0) {
                    regionViews[0].updateAnchorsView();
                }
            }
        } catch (UnvalidRegionException) {
            MonoSingleton<GameController>.Instance.showAlert(string.Empty, "Region selected is not valid.", MsBoxType.ERROR, this.onOkCannotFortify, null, null);
            fortification_order = null;
        } catch (NotEnoughTreasuryException) {
            MonoSingleton<AlertManager>.Instance.alertFortifyNotEnoughTreasury(new simpleMsBoxEvent(this.onOkCannotFortify));
		}

        if (fortification_order != null) {
            MonoSingleton<StatisticsManager>.Instance.addOrderResult(MonoSingleton<GameController>.Instance.scenario.turnCount, MonoSingleton<GameController>.Instance.players.current.id, fortification_order.result);
        }
        MonoSingleton<GameController>.Instance.sceneLoader.popScene();
	}
	
	/// <summary>
	/// Callback for the error alerts; it does nothing.
	/// </summary>
	protected void onOkCannotFortify() {
        // Nothing special to do ...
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
	/// Plays the fade backwards and closes the scene through onClose once it finishes; without a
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
    /// Shows the fortify help alert at most once, only while tutorials are on, by clearing the
    /// profile flag right after.
    /// </summary>
    private void testAutoShowHelpAlert() {
        if (MonoSingleton<GameController>.Instance.userProfile.showTutorial && MonoSingleton<GameController>.Instance.userProfile.showFortifyHelpAlert) {
            this.showHelpAlert();
            MonoSingleton<GameController>.Instance.userProfile.showFortifyHelpAlert = false;
        }
    }
    public void onShowHelpAlert() {
        this.showHelpAlert();
    }
    protected void showHelpAlert() {
        MonoSingleton<GameController>.Instance.showAlert(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification).ToUpper(),
                                                         MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIFortify_HelpAlert),
                                                         MsBoxType.INFO, null, null, null);
    }
    #endregion
} // class GUIFortify
