/*
 * Runs the spy dialog for the region currently selected on the map. It shows the region's name,
 * theater, nation flag, spy cost and the player's treasury, and it fades in when it opens.
 * Pressing the spy button or Return builds a spy order for the current player and executes it.
 * Failures raise an alert, while a successful order has its result recorded in the statistics. In
 * every case past the opening guard, the dialog then refreshes the region's map view, closes
 * itself and reopens the region-info panel.
 */
using System;
using UnityEngine;

public class GUISpy : MonoBehaviour
{
    public UILabel regionNameValue;
	public UILabel regionTheaterValue;
    public UILabel spyPriceValue;
    public UILabel playerTreasuryValue;

    public UISprite regionNationFlag;

    /// <summary>
    /// The panel starts fully transparent so it stays invisible until the TweenAlpha started from
    /// Start fades it in.
    /// </summary>
    void Awake()
    {
		// Appear faded to prevent flickering
        UIPanel panel = this.gameObject.GetComponent<UIPanel>();

        if (panel != null)
        {
            panel.alpha = 0.0f;
        }

        // The help alert is only considered when a user profile exists; testAutoShowHelpAlert
        // clears its flag, so the alert shows automatically at most once.
        if (GameController.Instance.userProfile != null)
        {
            testAutoShowHelpAlert();
        }
    }

    // Use this for initialization
    void Start()
    {
        fadeIn();

        Region reg = GameController.Instance.regions.currentSelected;

        // With no selected region, the method returns before filling any label, so the labels keep
        // whatever text the prefab gave them.
        if (reg == null) { return; }

        if (regionNameValue != null && GameController.Instance.regions != null)
        {
            regionNameValue.text = reg.name;
        }

        if (regionTheaterValue != null)
        {
            regionTheaterValue.text = LocalizeManager.Instance.rmSpace(reg.theater);
        }

        // The sprite name is the nation's flag name plus the "_Normal" suffix, and the flag is
        // only set when the nation id is valid and the sprite has a named atlas.
        if (regionNationFlag != null && reg.nationId.valid() && regionNationFlag.atlas.name != String.Empty)
        {
            regionNationFlag.spriteName = ResourceManager.flagNameForNation(reg.nationId.toNation()) + "_Normal";
        }

        if (spyPriceValue != null && GameController.Instance.regions != null &&
            GameController.Instance.regions.currentSelected != null)
        {
                // The displayed price depends on the selected region's fortified flag: fortified
                // regions cost Preferences.spyFortifiedRegionCost, and the others cost
                // spyUnfortifiedRegionCost.
                spyPriceValue.text = LocalizeManager.formatLocalDevise(
                    GameController.Instance.regions.currentSelected.fortified ? Preferences.spyFortifiedRegionCost : Preferences.spyUnfortifiedRegionCost);
        }

        if (playerTreasuryValue != null && GameController.Instance.players != null &&
            GameController.Instance.players.current != null)
        {
            // A player without a valid nation is shown a treasury of 0.
            ulong treas = GameController.Instance.players.current.nationId.valid() ? GameController.Instance.players.current.nationId.toNation().treasury : 0;

            playerTreasuryValue.text = LocalizeManager.formatLocalDevise(treas);
        }
    }

    public void Update()
    {
        // Input is polled every frame, so pressing Return runs the same path as the spy button.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            onApplySpy();
        }
    }

    public void onApplySpy()
    {
        SpyOrder order = null;

        // If any required controller piece is missing, the method returns before doing anything,
        // and the dialog stays open.
        if (GameController.Instance.players == null || GameController.Instance.players.current == null ||
            GameController.Instance.regions == null || GameController.Instance.regions.currentSelected == null ||
            GameController.Instance.scenario == null) { return; }
            
            try
            {
                order = new SpyOrder(GameController.Instance.players.current.id, GameController.Instance.regions.currentSelected.id,
                    GameController.Instance.scenario.year);

                order.execute(GameController.Instance.players.current.id);

                // Sound

                MonoSingleton<SoundManager>.Instance.playSFX(Preferences.CMD_Spy);
            }
            catch (UnvalidRegionException)
            {
                // Both caught failures set the order back to null, so no statistics entry is
                // added, but the dialog still refreshes, closes and reopens the region info.
                GameController.Instance.showAlert(String.Empty,
                    "Region selected is not valid.", MsBoxType.ERROR, onOkCannotSpy, null, null);
                order = null;
            }
            catch (NotEnoughTreasuryException)
            {
                AlertManager.Instance.alertSpyNotEnoughTreasury(onOkCannotSpy);
                order = null;
            }
                
        // Adds the result.

        if (order != null)
        {
            // The order's result is recorded against the current turn count and the acting
            // player's id.
            StatisticsManager.Instance.addOrderResult(GameController.Instance.scenario.turnCount,
                GameController.Instance.players.current.id, order.result);
        }

        // Updates the gui with the new spy.


        RegionView[] rVArray = (GameController.Instance.regions.viewForRegion(GameController.Instance.regions.currentSelected));

        // Only the first view returned for the region has its anchors updated.
        if (rVArray != null && rVArray.Length > 0)
            rVArray[0].updateAnchorsView();

        // The scene is closed before the region-info panel is shown again for the same selection.
        onClose();

        GameController.Instance.showGUIRegionInfos();
    }

    protected void onOkCannotSpy()
    {
       
    }

    public void fadeIn()
    {
        TweenAlpha tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();

        if (tweenAlpha != null)
        {
            tweenAlpha.duration = Preferences.guiAppearFadeInDurationTime;
            tweenAlpha.PlayForward();
        }
    }

    public void fadeOut()
    {
        TweenAlpha tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();

        if (tweenAlpha != null)
        {
            tweenAlpha.duration = Preferences.guiAppearFadeOutDurationTime;
            tweenAlpha.PlayReverse();
            // The reverse tween fades the panel out, and onClose runs only when it finishes, so
            // the scene closes after the fade.
            tweenAlpha.SetOnFinished(onClose);
        }
    }

    public void onClose()
    {
        GameController.Instance.closeCurrentScene();
    }

    private void testAutoShowHelpAlert()
    {
        // The alert appears automatically only when both the tutorial and the spy-help flags are
        // on in the profile.
        if (GameController.Instance.userProfile.showTutorial == true &&
            GameController.Instance.userProfile.showSpyHelpAlert == true)
        {
            showHelpAlert();
            GameController.Instance.userProfile.showSpyHelpAlert = false;
        }
    }

    public void onShowHelpAlert()
    {
        showHelpAlert();
    }

    protected void showHelpAlert()
    {
        // The alert title is the upper-cased spy command name, and the body is the spy help text;
        // no callbacks are attached.
        GameController.Instance.showAlert(LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Spy).ToUpper(),
            LocalizeManager.Instance.strFor(LocalizedStrCode.GUISpy_HelpAlert), MsBoxType.INFO, null, null, null);
    }
}
