/*
 * Runs the build-forces window for the currently selected region. Start reads the player's
 * treasury and the per-unit army and navy costs into fields. The two slider handlers turn a slider
 * fraction into a unit count and cost, and each one clamps against what the other branch already
 * spends. updateTreasury then shows what is left. The component never changes the treasury itself:
 * onValidate issues one build order for each non-zero count and pops the scene. Awake hides the
 * panel so that fadeIn can bring it in.
 */
using UnityEngine;

public class GUIBuildForces : MonoBehaviour {

	public UILabel regionNameValue;
	public UILabel regionTheaterValue;
	public UILabel playerTreasury;
	public UILabel playerTreasuryValue;
	public UILabel spentTreasuryValue;
	
	public UILabel armyStrenghtValue;
	public UILabel navyStrenghtValue;
	public UILabel armyOldStrenghtValue;
	public UILabel navyOldStrenghtValue;
	public UILabel armySliderValue;
	public UILabel navySliderValue;
	public UILabel armyCostValue;
	public UILabel navyCostValue;
	
	public UISlider navySlider;
	public UISlider armySlider;
	public UISprite regionNationFlag;

	/// <summary>
	/// Treasury snapshot taken in Start. It stays 0 when the treasury label or the current player
	/// is missing, and a 0 here disables both sliders.
	/// </summary>
	private ulong pTempTreasury;
	/// <summary>
	/// Pending spend for each branch. Each slider handler reads the other branch's total to limit
	/// its own share.
	/// </summary>
	private ulong totalArmyCost;
	private ulong totalNavyCost;
	private uint armyCountToBuild;
	private uint navyCountToBuild;
	/// <summary>
	/// These default to 1 so the divisions in Start and in the slider handlers stay defined when
	/// the cost labels are absent and no cost is read.
	/// </summary>
	private ulong armyCostPerUnit = 1;
	private ulong navyCostPerUnit = 1;
	
	/// <summary>
	/// Set in Start from the regions' current selection; it is the target of every build order.
	/// </summary>
	private Region regionDestination;
	
	void Awake()
	{
		//	Cacher le menu au demarrage
		UIPanel panelComp = gameObject.GetComponent<UIPanel>();
		if (panelComp != null)
		{
			// The panel starts fully transparent so the TweenAlpha started by fadeIn brings it in.
			panelComp.alpha = 0;
		}
		//	Test afficher tutoriel
		if (GameController.Instance.userProfile != null)
		{
			// Help is shown only when a user profile exists.
			testAutoShowHelpAlert();
		}
	}
	
	void Start () {
		
		uint armyOldStrenght = 0;
		uint navyOldStrenght = 0;
		fadeIn();
		if(GameController.Instance.regions != null && GameController.Instance.regions.currentSelected != null){
			regionDestination = GameController.Instance.regions.currentSelected;
			if(regionDestination != null){
				UnitId armyId = regionDestination.unitIdForType(UnitType.Army);
				// A region with no unit of this type gives an invalid id, so its old strength
				// reads 0.
				armyOldStrenght = armyId.valid() ? armyId.toUnit().lifePoints : 0u;
				UnitId navyId = regionDestination.unitIdForType(UnitType.Navy);
				navyOldStrenght = navyId.valid() ? navyId.toUnit().lifePoints : 0u;
			}
		}
		
		if(regionNameValue != null && regionDestination != null){
			regionNameValue.text = regionDestination.name;
		}
		
		if(regionTheaterValue != null && regionDestination != null){
			regionTheaterValue.text = LocalizeManager.Instance.rmSpace(regionDestination.theater);
		}

		if(playerTreasury != null){
			playerTreasury.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Treasury);
		}
		
		Nation nationPlayer = null;
		if(playerTreasuryValue != null && GameController.Instance.players != null && GameController.Instance.players.current != null){
			nationPlayer = GameController.Instance.players.current.nationId.toNation();
			pTempTreasury = nationPlayer == null ? 0 : nationPlayer.treasury;
			playerTreasuryValue.text = LocalizeManager.formatLocalDevise(pTempTreasury);
		}
		
		if(regionNationFlag != null && nationPlayer != null && regionNationFlag.atlas.name != string.Empty){
			regionNationFlag.spriteName = ResourceManager.flagNameForNation(nationPlayer)+"_Normal";
		}
		
		if(spentTreasuryValue != null){
			spentTreasuryValue.text = LocalizeManager.formatLocalNumber(0);
		}
		
		if(armyStrenghtValue != null){
			// Strength labels show the life points converted through unitCountForLifePoints, while
			// the old-strength labels below show the raw life points.
			armyStrenghtValue.text = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(armyOldStrenght));
		}
		
		if(navyStrenghtValue != null){
			navyStrenghtValue.text = LocalizeManager.formatLocalNumber(Navy.unitCountForLifePoints(navyOldStrenght));
		}
		
		if(armyOldStrenghtValue != null){
			armyOldStrenghtValue.text = LocalizeManager.formatLocalNumber(armyOldStrenght);
		}
		
		if(navyOldStrenghtValue != null){
			navyOldStrenghtValue.text = LocalizeManager.formatLocalNumber(navyOldStrenght);
		}
		
		if(armySliderValue != null){
			armySliderValue.text = LocalizeManager.formatLocalNumber(0);
		}
		
		if(navySliderValue != null){
			navySliderValue.text = LocalizeManager.formatLocalNumber(0);
		}
		
		if(armyCostValue != null){
			// This per-unit cost feeds both the cost label and the slider arithmetic.
			armyCostPerUnit = nationPlayer != null ? nationPlayer.costForUnitType(UnitType.Army,1) : 1;
			armyCostValue.text = LocalizeManager.formatLocalDevise(armyCostPerUnit);
		}
		
		if(navyCostValue != null){
			navyCostPerUnit = nationPlayer != null ? nationPlayer.costForUnitType(UnitType.Navy,1) : 1;
			navyCostValue.text = LocalizeManager.formatLocalDevise(navyCostPerUnit);
		}
		
		if(navySlider != null){
			// The navy slider needs a port and enough treasury for at least one ship. For example,
			// treasury 250 and cost 100 gives 2, so the slider is enabled.
			navySlider.enabled = (regionDestination == null ? false : regionDestination.port) && (pTempTreasury / navyCostPerUnit) != 0;
			if(!navySlider.enabled){
				disableSlider(navySlider);
			}
		}
		
		if(armySlider != null){
			// Unlike the navy slider, this one depends only on affordability and not on the
			// region.
			armySlider.enabled = ((pTempTreasury / armyCostPerUnit) != 0);
			if(!armySlider.enabled){
				disableSlider(armySlider);
			}
		}
	}
	
	public void onNavySliderValueChange(){
		if(navySliderValue != null && navySlider != null && navySlider.enabled){
			
			// Number of ships the whole snapshot could buy. The handler runs only when Start
			// enabled the slider, which happens only when this quotient is non-zero, so the
			// division below is defined.
			ulong maxUnitCountToBuild = pTempTreasury / navyCostPerUnit;
			
			// Largest slider fraction still affordable after the army share. Example: treasury
			// 1000, navy cost 100 and army spend 400 give a maximum of 10 ships and a fraction of
			// (1000-400)/100/10 = 0.6.
			decimal totalSpentForNavyCost = ((decimal)pTempTreasury - (decimal)totalArmyCost) / (decimal)navyCostPerUnit / (decimal)maxUnitCountToBuild;
			
			float currentSliderValue = UIProgressBar.current.value;
			
			//  Clamp au pourcentage maximal de bateaux constructibles, avec le montant restant dans le trésor du joueur et celui du montant mis sur les unités de terre.
			if(currentSliderValue > (float)totalSpentForNavyCost){
				currentSliderValue = (float)totalSpentForNavyCost;
				// Writing the clamped value back moves the slider itself, so it cannot be dragged
				// past what remains. In the example, 0.8 becomes 0.6.
				UIProgressBar.current.value = currentSliderValue;
			}
			
			// Floor keeps the count affordable. In the example, 10 * 0.6 gives 6 ships costing
			// 600, which with the army's 400 uses the whole 1000.
			navyCountToBuild = (uint)Mathf.Floor((float)maxUnitCountToBuild * currentSliderValue);
			totalNavyCost = navyCountToBuild * navyCostPerUnit;
			
			navySliderValue.text = LocalizeManager.formatLocalNumber(Navy.unitCountForLifePoints(navyCountToBuild));
			
			// Refreshes the remaining and spent labels from both pending totals.
			updateTreasury();
		}
	}
	
	public void onArmySliderValueChange(){
		if(armySliderValue != null && armySlider != null && armySlider.enabled){
			
			ulong maxUnitCountToBuild = pTempTreasury/armyCostPerUnit;

			// Mirrors the navy case with the roles swapped. Treasury 1000, army cost 50 and navy
			// spend 600 give a maximum of 20 and a fraction of (1000-600)/50/20 = 0.4, so at most
			// 8 armies.
			decimal totalSpentForArmyCost = ((decimal)pTempTreasury - (decimal)totalNavyCost) / (decimal)armyCostPerUnit / (decimal)maxUnitCountToBuild ;
			
			float currentSliderValue = UIProgressBar.current.value;
			
			//  Clamp au pourcentage maximal d'armées constructibles, avec le montant restant dans le trésor du joueur et celui du montant mis sur les unités de mer.
			if(currentSliderValue > (float)totalSpentForArmyCost){
				currentSliderValue = (float)totalSpentForArmyCost;
				UIProgressBar.current.value = currentSliderValue;
			}
			
			armyCountToBuild = (uint)Mathf.Floor((float)maxUnitCountToBuild * currentSliderValue);
			totalArmyCost = armyCountToBuild * armyCostPerUnit;
			
			// The pending count passes through the same unitCountForLifePoints conversion that
			// Start applies to existing strength.
			armySliderValue.text = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(armyCountToBuild));
			
			updateTreasury();
		}
	}
	
	/// <summary>
	/// Shows the snapshot minus both pending costs. The spent label updates only when the treasury
	/// label exists.
	/// </summary>
	private void updateTreasury(){
		if(playerTreasuryValue != null){
			playerTreasuryValue.text = LocalizeManager.formatLocalDevise(pTempTreasury - (totalArmyCost+totalNavyCost));
			if(spentTreasuryValue != null){
				spentTreasuryValue.text = LocalizeManager.formatLocalDevise(totalArmyCost + totalNavyCost);
			}
		}
	}
	
	public void onValidate(){
		
		// With nothing chosen the window stays open and no order is made.
		if(armyCountToBuild == 0 && navyCountToBuild == 0){
			return;
		}
		
		BuildOrder orderCmp = null;
		PlayerId playerActiveId = (PlayerId)TallenorId.noID;
		// A missing current player or scenario also leaves the window open.
		if(GameController.Instance.players == null || GameController.Instance.players.current == null || GameController.Instance.scenario == null){
			return;
		}
		playerActiveId = GameController.Instance.players.current.id;
		
		// The army order runs before the navy order. Each execution records its result for the
		// current turn and plays its own sound.
		try{
			if(armyCountToBuild > 0){
				orderCmp = new BuildOrder(playerActiveId,regionDestination.id,UnitType.Army,armyCountToBuild);
				orderCmp.execute(playerActiveId);
				StatisticsManager.Instance.addOrderResult(GameController.Instance.scenario.turnCount, GameController.Instance.players.current.id, orderCmp.result);
				SoundManager.Instance.playSFX(Preferences.CMD_Build);
			}
			
			if(navyCountToBuild > 0){
				orderCmp = new BuildOrder(playerActiveId,regionDestination.id,UnitType.Navy,navyCountToBuild);
				orderCmp.execute(playerActiveId);
				StatisticsManager.Instance.addOrderResult(GameController.Instance.scenario.turnCount, GameController.Instance.players.current.id, orderCmp.result);
				SoundManager.Instance.playSFX(Preferences.CMD_BuildNavy);
			}
			//Mise à jour de l'affichage des slots pour les unités
			RegionView[] rViewForRegion = GameController.Instance.regions.viewForRegion(regionDestination);
			// Only the first view of the region gets its unit anchors refreshed.
			if(rViewForRegion != null && rViewForRegion.Length > 0){
				rViewForRegion[0].updateAnchorsView();
			}
		}catch{
			// An exception from either order or from the refresh skips the rest of the block, but
			// the window is still closed below.
			orderCmp = null;
		}

		//Ferme cette fenetre de GUI
		GameController.Instance.sceneLoader.popScene();
	}
	
	//	fadeIn
	public void fadeIn()
	{
		//FadeIn
		TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		if (tweenAlpha != null )
		{
			tweenAlpha.duration = Preferences.guiAppearFadeInDurationTime;
			tweenAlpha.PlayForward();
		}
	}
	
	public void fadeOut()
	{
		TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		if (tweenAlpha != null)
		{ 
			tweenAlpha.duration = Preferences.guiAppearFadeOutDurationTime;
			tweenAlpha.PlayReverse();
			// Once the reverse fade finishes, onClose closes the scene.
			tweenAlpha.SetOnFinished(new EventDelegate.Callback(onClose));
		}
	}
	
	//	close
	public void onClose() {
		// Closes the current scene through GameController.
		GameController.Instance.closeCurrentScene();
	}

	/// <summary>
	/// Only dims the slider to half opacity. Input is blocked by Start setting enabled to false.
	/// </summary>
	protected void disableSlider(UISlider slider){
		if(slider == null){
			return;
		}
		slider.alpha = 0.5f;
	}
	
	/// <summary>
	/// Restores full opacity without changing enabled.
	/// </summary>
	protected void enableSlider(UISlider slider){
		if(slider == null){
			return;
		}
		slider.alpha = 1f;
	}

	private void testAutoShowHelpAlert()
	{
		// The help shows once: its profile flag is cleared right after, while showTutorial stays
		// as it was.
		if (GameController.Instance.userProfile.showTutorial && GameController.Instance.userProfile.showBuildForcesHelpAlert)
		{
			showHelpAlert();
			GameController.Instance.userProfile.showBuildForcesHelpAlert = false;
		}
	}
	
	//	========================================================
	//	Commandes
	//	========================================================
	
	//	Voir l'aide
	public void onShowHelpAlert() {
		showHelpAlert();
	}
	
	//	========================================================
	//	Commandes
	//	========================================================
	
	//	Montrer l'aide
	protected void showHelpAlert()
	{
		// The title is the command's tooltip text in upper case, and the body is the build-forces
		// help text.
		GameController.Instance.showAlert(
			LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_BuildForces).ToUpper(),
			LocalizeManager.Instance.strFor(LocalizedStrCode.GUIBuildForces_HelpAlert)
			);
	}
	//	========================================================
}
