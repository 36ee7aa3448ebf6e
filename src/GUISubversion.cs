/*
 * Awake starts the panel transparent and, when a profile exists, may show the help box; Start
 * fades the window in, fills the labels from the selected region and sets the slider's range from
 * the current nation's treasury. Each slider move turns the slider's value into pTries and
 * refreshes the cost labels through showTries. Apply builds and executes the order with pTries,
 * plays the success or failure sound, records the result for the turn, refreshes the region's
 * anchors and closes the window.
 */
using System;
using UnityEngine;

/*
 * The subversion window over a minor nation's region: the slider picks a number of tries, from one
 * to as many as the treasury pays at subversionAmountStep each; apply gives a SubversionOrder,
 * kept in the statistics, and closes the window.
 */
public class GUISubversion : MonoBehaviour
{
	public UILabel regionNameValue;
	public UILabel regionTheaterValue;
	public UILabel playerTreasuryValue;
	public UILabel triesValue;
	public UILabel subversionCostValue;
	public UISlider subversionSlider;
	public UISprite regionNationFlag;

	#region Private vars
	/// <summary>
	/// Stays 0 when there is no current player or its nation id is not valid; pMaxTries then falls
	/// to 1.
	/// </summary>
	private ulong pTreasury;
	private uint pMaxTries = 1;
	private uint pTries = 1;
	#endregion

	#region Overriden Behavior
	private void Awake()
	{
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
			// Transparent until fadeIn in Start plays the TweenAlpha.
			panel.alpha = 0.0f;
		}

		if (GameController.Instance.userProfile != null)
		{
			this.testAutoShowHelpAlert();
		}
	}

	private void Start()
	{
		this.fadeIn();

		Region selectedRegion = GameController.Instance.regions.currentSelected;
		if (selectedRegion == null)
		{
			return;
		}

		if (this.regionNameValue != null)
		{
			this.regionNameValue.text = selectedRegion.name;
		}
		if (this.regionTheaterValue != null)
		{
			this.regionTheaterValue.text = LocalizeManager.Instance.rmSpace(selectedRegion.theater);
		}
		if (this.regionNationFlag != null && selectedRegion.nationId.valid() && this.regionNationFlag.atlas.name != String.Empty)
		{
			this.regionNationFlag.spriteName = ResourceManager.flagNameForNation(selectedRegion.nationId.toNation()) + "_Normal";
		}

		Player player = GameController.Instance.players.current;
		if (player != null && player.nationId.valid())
		{
			this.pTreasury = player.nationId.toNation().treasury;
		}
		// Integer division: a treasury of 2500 with a step of 1000 gives 2 tries; 500 gives 0,
		// raised to 1 so the slider always offers at least one try.
		this.pMaxTries = (uint)Math.Max(1ul, this.pTreasury / Preferences.subversionAmountStep);

		if (this.subversionSlider != null)
		{
			// One slider step per try, so each notch is a whole try.
			this.subversionSlider.numberOfSteps = (int)this.pMaxTries;
		}
		this.showTries();
	}

	public void onSubversionSliderValueChange()
	{
		// With pMaxTries 5, a value of 0.5 gives 1 + 2 = 3 tries, 0 gives 1 and 1 gives 5;
		// pMaxTries is at least 1, so the uint subtraction cannot wrap, and at 1 the result is
		// always 1.
		this.pTries = 1 + (uint)Mathf.RoundToInt(UIProgressBar.current.value * (this.pMaxTries - 1));
		this.showTries();
	}

	public void onApplySubversion()
	{
		GameController controller = GameController.Instance;
		if (controller.players == null || controller.players.current == null || controller.regions.currentSelected == null || controller.scenario == null)
		{
			return;
		}

		SubversionOrder order = new SubversionOrder(controller.players.current.id, controller.regions.currentSelected.id, this.pTries);
		// On either exception an alert is shown and the method returns: no sound, no statistics,
		// and the window stays open.
		try
		{
			order.execute(controller.players.current.id);
		}
		catch (UnvalidRegionException)
		{
			// The OK callback is empty, so OK only closes the box.
			controller.showAlert(String.Empty, "Region selected is not valid.", MsBoxType.ERROR, this.onOkCannotSubvert, null, null);
			return;
		}
		catch (NotEnoughTreasuryException)
		{
			AlertManager.Instance.alertSubversionNotEnoughTreasury(this.onOkCannotSubvert);
			return;
		}

		SubversionOrderResult result = (SubversionOrderResult)order.result;
		MonoSingleton<SoundManager>.Instance.playSFX(result.succeed ? Preferences.CMD_SubvertSuccess : Preferences.CMD_SubvertFailed);
		StatisticsManager.Instance.addOrderResult(controller.scenario.turnCount, controller.players.current.id, result);

		// Update anchors
		RegionView[] regionViews = controller.regions.viewForRegion(controller.regions.currentSelected);
		// Only the first view of the region gets its anchors refreshed.
		if (regionViews != null && regionViews.Length > 0)
		{
			regionViews[0].updateAnchorsView();
		}

		this.onClose();
	}

	public void onOkCannotSubvert()
	{
	}
	#endregion

	//  The tries picked, their cost and the treasury left
	protected void showTries()
	{
		// The ulong cast keeps the product in 64 bits.
		ulong cost = (ulong)this.pTries * Preferences.subversionAmountStep;
		if (this.triesValue != null)
		{
			this.triesValue.text = LocalizeManager.formatLocalNumber(this.pTries);
		}
		if (this.subversionCostValue != null)
		{
			this.subversionCostValue.text = LocalizeManager.formatLocalDevise(cost);
		}
		if (this.playerTreasuryValue != null)
		{
			// Clamped at zero: with a treasury of 500 and a step of 1000, the single try costs
			// more than the treasury and the label shows 0.
			this.playerTreasuryValue.text = LocalizeManager.formatLocalDevise(this.pTreasury < cost ? 0 : this.pTreasury - cost);
		}
	}

	public void fadeIn()
	{
		TweenAlpha a = this.gameObject.GetComponent<TweenAlpha>();
		if (a != null)
		{
			a.duration = Preferences.guiAppearFadeInDurationTime;
			a.PlayForward();
		}
	}

	public void onClose()
	{
		GameController.Instance.closeCurrentScene();
	}

	#region Help Button Stuff
	private void testAutoShowHelpAlert()
	{
		if (GameController.Instance.userProfile.showTutorial && GameController.Instance.userProfile.showSubversionHelpAlert)
		{
			this.showHelpAlert();
			// Cleared so this help opens by itself only once per profile.
			GameController.Instance.userProfile.showSubversionHelpAlert = false;
		}
	}

	public void onShowHelpAlert()
	{
		this.showHelpAlert();
	}

	protected void showHelpAlert()
	{
		GameController.Instance.showAlert(LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Subversion).ToUpper(),
			LocalizeManager.Instance.strFor(LocalizedStrCode.GUISubversion_HelpAlert), MsBoxType.INFO, null, null, null);
	}
	#endregion
}
