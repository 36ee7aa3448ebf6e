/*
 * Runs the dialog that sets how many army and navy life points move from the selected region to
 * the highlighted target region. Start reads both regions from the game controller and decides
 * which sliders may be used: navies need both regions to be ports, and armies need either ground
 * adjacency or a move that is not port to port. The slider and text-input handlers keep the two
 * amounts in step. A chosen amount of one unit type locks the other slider, except that armies may
 * go with navies up to the navy amount. onValidate either asks for confirmation or calls
 * executeMoveOrder, which records a MoveOrder and a move connection and then pops the scene.
 */
using System;
using UnityEngine;

public class GUIMoveForces : MonoBehaviour {

	public UILabel armyValueLabel; //holds number of total armies available to the player
	public UILabel navyValueLabel; // --||-- for navies
	public UILabel armyValueSlider; //currently selected armies
	public UILabel navyValueSlider; //currently selected navies
	public UILabel regionFromLabel;
	public UILabel regionToLabel;
	public UILabel roundValueLabel; //what order for a given unit type seek we are setting?
	public UILabel regionFromTheaterValue;
	public UILabel regionToTheaterValue;
	public UILabel forbiddenNavyMoveLabel;
	public UIInput armyValueInput;
	public UIInput navyValueInput;
	public UISlider armySlider;
	public UISlider navySlider;
	public UISprite regionFromNationFlag;
	public UISprite regionToNationFlag;
	public GameObject forbiddenNavyMoveRoot;

	private InputFocusHelper armyValueInputFocus;
	private InputFocusHelper navyValueInputFocus;
	private Region pToRegion;
	private Region pFromRegion;
	private Army pArmyUnit;
	private Navy pNavyUnit;
	/// <summary>
	/// Chosen army amount in life points; zero means no army moves, and onValidate needs this or
	/// the navy amount to be above zero.
	/// </summary>
	private uint pArmyLifePointsToMove;
	private uint pNavyLifePointsToMove;
	/// <summary>
	/// Life points that must stay in the source region; slider fractions are applied to lifePoints
	/// minus this amount.
	/// </summary>
	private uint pMinArmyRegionAllowed;
	private uint pMinNavyRegionAllowed;
	/// <summary>
	/// Set in Start only when both regions are ports, and required before the navy slider is ever
	/// enabled.
	/// </summary>
	private bool portToPortMove = false;
	private bool pArmyPresence = false;
	private bool pNavyPresence = false;
	private bool pForceNavyOnly = false; //ignore army move alert pop up trigger
	/// <summary>
	/// Set in Start from ground adjacency; onChangeNavyStrenght can clear it, which moves
	/// onChangeArmyStrenght into its capped port-to-port branch.
	/// </summary>
	private bool adjacentGroundMove = true;

	private void Awake() {
		UIPanel aPanel = gameObject.GetComponent<UIPanel>();
		if(aPanel!=null) {
			// Starts invisible so the fadeIn tween called from Start has something to fade from.
			aPanel.alpha = 0;
		}

		if(GameController.Instance.userProfile != null) {
			pForceNavyOnly = !GameController.Instance.userProfile.showMoveWithoutArmyAlertHints;
			testAutoShowHelpAlert();
		}
	}
	
	private void Start() {
		fadeIn();
		if(GameController.Instance.regions != null) {
			pToRegion = GameController.Instance.regions.currentHighlightedSelected; //the target
			pFromRegion = GameController.Instance.regions.currentSelected;
			// Without both endpoints there is nothing to move, so the dialog closes before any
			// field is used.
			if(pToRegion == null || pFromRegion == null) {
				onClose();
				return;
			}
			
			pMinArmyRegionAllowed = pFromRegion.minUnitAllowed[UnitType.Army];
			pMinNavyRegionAllowed = pFromRegion.minUnitAllowed[UnitType.Navy];
			pArmyPresence = pFromRegion.unitTypePresent(UnitType.Army);
			pNavyPresence = pFromRegion.unitTypePresent(UnitType.Navy);
			adjacentGroundMove = pFromRegion.connectionExistWithRegion(pToRegion.id,
			                                                           RegionConnectionType.AdjacentGround);
			portToPortMove = pToRegion.port && (pFromRegion.port);
		}
		
		if(armyValueLabel!=null && pFromRegion!=null) {
			pArmyUnit = pFromRegion.unitIdForType(UnitType.Army).toUnit() as Army;
			// Shows the unit count less a fixed minimum from Preferences; a missing army shows 0.
			armyValueLabel.text = LocalizeManager.formatLocalNumber((uint)(pArmyUnit == null? 0 :pArmyUnit.unitCount() - Preferences.groundRegionsMinArmyAllowedInLifePoints));
		}
		
		if(navyValueLabel!=null && pFromRegion!=null) {
			pNavyUnit = pFromRegion.unitIdForType(UnitType.Navy).toUnit() as Navy;
			navyValueLabel.text = LocalizeManager.formatLocalNumber((uint)(pNavyUnit == null? 0 :pNavyUnit.unitCount()));
		}
		
		if(navySlider!=null) {
			// Navy slider needs a port on both sides, a navy present, and more life points than
			// the region minimum.
			navySlider.enabled = portToPortMove && pNavyPresence &&
					(pNavyUnit.lifePoints > pMinNavyRegionAllowed);
			
			if(!navySlider.enabled) disableSlider(navySlider);
		}
		
		if(armySlider!=null) {
			// On a port-to-port move without ground adjacency the army slider starts disabled;
			// onChangeNavyStrenght enables it once a navy amount is chosen.
			armySlider.enabled = pArmyPresence && (!portToPortMove || adjacentGroundMove) &&
					(pArmyUnit.lifePoints > pMinArmyRegionAllowed);
			
			if(!armySlider.enabled) disableSlider(armySlider);
		}
		
		if(armyValueInput!=null) {
			armyValueInputFocus = armyValueInput.GetComponent<InputFocusHelper>();
			if(armyValueInputFocus != null) {
				// On focus loss the typed text is replaced by the count derived from the stored
				// life points.
				armyValueInputFocus.onFocusOut = onArmyInputValueSubmit;
			}
		}
		
		if(navyValueInput!=null) {
			navyValueInputFocus = navyValueInput.GetComponent<InputFocusHelper>();
			if(navyValueInputFocus != null) {
				navyValueInputFocus.onFocusOut = onNavyInputValueSubmit;
			}
		}
		
		if(armyValueSlider!=null) {
			armyValueSlider.text = LocalizeManager.formatLocalNumber(pArmyLifePointsToMove);
		}
		if(navyValueSlider!=null) {
			navyValueSlider.text = LocalizeManager.formatLocalNumber(pNavyLifePointsToMove);
		}
		
		if(regionFromLabel!=null) {
			regionFromLabel.text = pFromRegion.name;
		}
		
		if(regionToLabel!=null) {
			regionToLabel.text = pToRegion.name;
		}
		
		if(regionFromNationFlag!=null &&
		   pFromRegion.nationId.valid() &&
		   regionFromNationFlag.atlas.name != string.Empty)
		{
			regionFromNationFlag.spriteName = ResourceManager.flagNameForNation(pFromRegion.nationId.toNation())+"_Normal";
		}
		
		if(regionToNationFlag!=null &&
		   pToRegion.nationId.valid() &&
		   regionToNationFlag.atlas.name != string.Empty)
		{
			regionToNationFlag.spriteName = ResourceManager.flagNameForNation(pToRegion.nationId.toNation())+"_Normal";
		}
		
		if(regionFromTheaterValue!=null &&
		   pFromRegion.nationId.valid())
		{
			regionFromTheaterValue.text = LocalizeManager.Instance.rmSpace(pFromRegion.theater);
		}
		
		if(regionToTheaterValue!=null &&
		   pFromRegion.nationId.valid())
		{
			regionToTheaterValue.text = LocalizeManager.Instance.rmSpace(pToRegion.theater);
		}
		
		if(roundValueLabel!=null && GameController.Instance.players!=null &&
		   GameController.Instance.players.current!=null)
		{
			// Shows which army move this is: with a maximum of 3 and 3 orders left it reads 1, and
			// with 1 left it reads 3.
			uint realPlayerOrderLeft = Preferences.maxMovementsForUnitType(UnitType.Army) - 
					GameController.Instance.players.current.orderCountLeft(UnitType.Army) + 1;
			roundValueLabel.text = string.Format("{0} {1}",LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Move), LocalizeManager.formatLocalNumber(realPlayerOrderLeft));
		}

		showForbiddenNavyMoveMessage(false);
	}
	
	public void onArmyInputValueSubmit() {
		if(armyValueInput != null) {
			armyValueInput.value = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(pArmyLifePointsToMove));
		}
	}
	
	public void onNavyInputValueSubmit() {
		if(navyValueInput != null) {
			// Normalises typed text to the unit count the slider actually produced.
			navyValueInput.value = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(pNavyLifePointsToMove));
		}
	}
	
	public void onArmyInputValueChange() {
		// Only while the input has focus, so text written by the slider handlers does not feed
		// back into the slider.
		if(armyValueInput!=null && armyValueInput.isSelected && armySlider!=null && pArmyUnit != null) {
			float newArmyStrengthValue;
			// A failed parse leaves the value at 0 and the slider goes to zero.
			float.TryParse(armyValueInput.value, out newArmyStrengthValue);
			// Example: 40 typed with 200 life points sets 0.2; onChangeArmyStrenght then applies
			// 0.2 to lifePoints minus the minimum, so with a minimum of 20 it moves 36.
			armySlider.value = newArmyStrengthValue / pArmyUnit.lifePoints;
		}
	}
	
	public void onNavyInputValueChange() {
		if(navyValueInput!=null && navyValueInput.isSelected && navySlider!=null && pNavyUnit != null) {
			float newNavyStrengthValue;
			float.TryParse(navyValueInput.value, out newNavyStrengthValue);
			navySlider.value = newNavyStrengthValue / pNavyUnit.lifePoints;
		}
	}
	
	public void onChangeArmyStrenght() {
		if(!armySlider.enabled) {
			// A disabled slider is held at zero so no army amount can be set through it.
			armySlider.value = 0;
			return;
		}
		if(armyValueInput!=null && pArmyUnit!=null) {
			if(adjacentGroundMove) {
				//avoid sending armies and navies at the same time
				if(pNavyLifePointsToMove > 0) {
					armySlider.value = 0;
				} else {
					// Example: slider 0.5, 120 life points, minimum 20 gives 50 life points to
					// move.
					pArmyLifePointsToMove = (uint)(armySlider.value*
							(float)(pArmyUnit.lifePoints-pMinArmyRegionAllowed));
					
					if(!armyValueInput.isSelected) {
						armyValueInput.value = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(pArmyLifePointsToMove));
					}						
					
					//navy activation value change, calculate min active navy slider value
					if(navySlider.enabled && pArmyLifePointsToMove > 0) {
						navySlider.enabled = false;
						navySlider.value = 0;
						disableSlider(navySlider);
					} else if(pArmyLifePointsToMove == 0 && !navySlider.enabled && portToPortMove && pNavyUnit != null && ( pNavyUnit.lifePoints > pMinNavyRegionAllowed )) {
						navySlider.enabled = true;
						navySlider.value = 0;
						enableSlider(navySlider);
					}
				}
			} else if(portToPortMove) {
				//switching between armies to go on the same island or to navies moving on another region.
				float minArmyValueBasedOnnavyValue = ((float)pNavyLifePointsToMove / (float)pArmyUnit.lifePoints);
				float currentArmyValue = armySlider.value;
				if(currentArmyValue > minArmyValueBasedOnnavyValue) {
					armySlider.value = minArmyValueBasedOnnavyValue;
					currentArmyValue = minArmyValueBasedOnnavyValue;
				}
				
				// Only a full slider keeps the regional minimum back; smaller values are a share
				// of all the army's life points.
				pArmyLifePointsToMove = (uint)(currentArmyValue == 1? Mathf.FloorToInt(currentArmyValue*(pArmyUnit.lifePoints-pMinArmyRegionAllowed)) :
												Mathf.FloorToInt(currentArmyValue*pArmyUnit.lifePoints) );
				if(!armyValueInput.isSelected) {
					armyValueInput.value = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(pArmyLifePointsToMove));
				}
			}
		}

		// Re-evaluates the forbidden-navy warning now that the army amount may have changed.
		showForbiddenNavyMoveMessage(true);
	}
	
	public void onChangeNavyStrenght() {
		if(navyValueInput!=null && pNavyUnit!=null) {

			// An army amount chosen first blocks the navy, so the navy slider snaps back to zero.
			if(pArmyLifePointsToMove>0 && pNavyLifePointsToMove==0) {
				navySlider.value = 0;
				return;
			}

			pNavyLifePointsToMove = (uint)(navySlider.value*(float)(pNavyUnit.lifePoints-pMinNavyRegionAllowed));
			navyValueInput.value = LocalizeManager.formatLocalNumber(Navy.unitCountForLifePoints(pNavyLifePointsToMove));
			
			if(!adjacentGroundMove && pArmyUnit != null) {
				//move armies to nearest island.
				float minArmyValueBasedOnnavyValue = ((float)pNavyLifePointsToMove / (float)pArmyUnit.lifePoints);
				if(armySlider.value > minArmyValueBasedOnnavyValue) {
					armySlider.value = minArmyValueBasedOnnavyValue;
					onChangeArmyStrenght();
				}

				// A positive cap opens the army slider for armies going with the fleet; otherwise
				// ground adjacency alone decides whether it is usable.
				if(minArmyValueBasedOnnavyValue>0 && (pArmyUnit.lifePoints > pMinArmyRegionAllowed)) {
					armySlider.enabled = true;
					enableSlider(armySlider);
				} else {
					adjacentGroundMove = pFromRegion.connectionExistWithRegion(pToRegion.id,
					                        RegionConnectionType.AdjacentGround);
					armySlider.enabled = adjacentGroundMove;
					if(adjacentGroundMove && (pArmyUnit.lifePoints > pMinArmyRegionAllowed)) {
						enableSlider(armySlider);
					} else {
						disableSlider(armySlider);
					}
				}
			} else {
				// Any navy amount, or a navy that cannot leave, clears ground adjacency so later
				// army changes use the capped branch; zero navy restores it from the region
				// connection.
				if(pNavyLifePointsToMove>0 || (pNavyUnit.lifePoints <= pMinNavyRegionAllowed)) {
					adjacentGroundMove = false;
				} else {
					adjacentGroundMove = pFromRegion.connectionExistWithRegion(pToRegion.id,
					                        RegionConnectionType.AdjacentGround);
				}
			}
		}

		showForbiddenNavyMoveMessage(false);
	}
	
	public void onValidate() {
		
		// Nothing is ordered and the dialog stays open when both amounts are zero.
		if(pNavyLifePointsToMove == 0 && pArmyLifePointsToMove == 0) {
			//must be at least one unit moving
			return;
		}
		
		onArmyInputValueSubmit();
		onNavyInputValueSubmit();

		// Re-read because the user may have turned the hint off through the alert's checkbox since
		// Awake.
		if(GameController.Instance.userProfile != null) {
			pForceNavyOnly = !GameController.Instance.userProfile.showMoveWithoutArmyAlertHints;
		}

		//if move is report sendind fleet and there is no armies in the target, alert
		if(!pForceNavyOnly && pNavyLifePointsToMove>0 && pArmyLifePointsToMove==0 && !adjacentGroundMove &&
		   pToRegion.nationId != pFromRegion.nationId) {
			GameController.Instance.showAlert(string.Empty,
			                                  LocalizeManager.Instance.strFor(LocalizedStrCode.GUIMoveForces_SendingFleetWithoutArmy_Alert),
			                                  MsBoxType.QUESTION,
			                                  new simpleMsBoxEvent(onOkSendFleetOnly),
			                                  new simpleMsBoxEvent(onCancelSendFleetOnly),
			                                  new booleanMsBoxEvent(onDontShowSendFleetOnly));
		} else {
			executeMoveOrder();
		}
	}

	public void executeMoveOrder() {
		MoveOrder aOrder = null;
		if(pFromRegion==null || pToRegion==null) {
			return;
		}
		
		//add to the game order list all the units greater than 0
		if(pArmyLifePointsToMove>0 || pNavyLifePointsToMove>0) {
			//add the connection between the starting point and the target 
			RegionConnection nc = new RegionConnection(pFromRegion.nextFreeConnectionId(), pToRegion.id, RegionConnectionType.MoveConnection, 1);
			// Any exception while creating or adding the order leaves aOrder null; the view
			// update, the connection and the sound still follow.
			try {
				aOrder = new MoveOrder(GameController.Instance.players.current.id, pFromRegion.id, pToRegion.id, 
				                                        pArmyLifePointsToMove, pNavyLifePointsToMove);
				
				nc.properties.orderId = aOrder.id;
				// Read before the order is added, so the round equals the number of orders the
				// player already had.
				aOrder.round = GameController.Instance.orders.orderCountForPlayer(GameController.Instance.players.current.id);
				GameController.Instance.orders.addOrderForPlayer(aOrder, GameController.Instance.players.current.id);
			}catch {
				aOrder = null;
			}
			RegionView[] rView = GameController.Instance.regions.viewForRegion(GameController.Instance.regions.currentSelected);
			if(rView!=null && rView.Length>0) {
				rView[0].updateAnchorsView();
			}
			
			GameController.Instance.regions.addConnectionUnidirectional(pFromRegion.id, nc, true);
			
			// When both amounts are set, the sea sound plays.
			if(pNavyLifePointsToMove>0) {
				//SOUND play move navy
				SoundManager.Instance.playSFX(Preferences.COM_SeaMove);
			} else if(pArmyLifePointsToMove > 0) {
				//SOUND play move ground
				SoundManager.Instance.playSFX(Preferences.COM_GroundMove);
			}
		}
		// References are cleared before the scene is popped, so later handler calls find no
		// regions.
		pToRegion = null;
		pFromRegion = null;
		GameController.Instance.sceneLoader.popScene();

	}
	
	public void fadeIn() {
		TweenAlpha aTAlpha = gameObject.GetComponent<TweenAlpha>();
		if(aTAlpha != null) {
			// Uses the appear duration from Preferences.
			aTAlpha.duration = Preferences.guiAppearFadeInDurationTime;
			aTAlpha.PlayForward();
		}
	}
	
	public void fadeOut() {
		TweenAlpha aTAlpha = gameObject.GetComponent<TweenAlpha>();
		if(aTAlpha != null) {
			aTAlpha.duration = Preferences.guiAppearFadeOutDurationTime;
			aTAlpha.PlayReverse();
			// The dialog closes only when the reverse fade finishes.
			aTAlpha.SetOnFinished(onClose);
		}
	}

	public void onOkSendFleetOnly() {
		pForceNavyOnly = true;
		executeMoveOrder();
	}

	/// <summary>
	/// Does nothing, which leaves the dialog open for the user to change amounts.
	/// </summary>
	public void onCancelSendFleetOnly() {

	}

	public void onDontShowSendFleetOnly(bool value) {
		if(GameController.Instance.userProfile != null) {
			// The checkbox value is inverted: ticking it stops the fleet-only alert.
			GameController.Instance.userProfile.showMoveWithoutArmyAlertHints = !value;
		}
	}
	
	public void onClose() {
		GameController.Instance.closeCurrentScene();
	}

	protected void disableSlider(UISlider slider) {
		if(slider==null) {
			return;
		}
		
		slider.alpha = 0.5f;
		slider.enabled = false;
		// The collider is switched off too so the slider no longer receives input, and the half
		// alpha shows it as unavailable.
		slider.GetComponent<Collider>().enabled = false;
	}

	protected void enableSlider(UISlider slider) {
		if(slider==null) {
			return;
		}
		
		slider.alpha = 1.0f;
		slider.enabled = true;
		slider.GetComponent<Collider>().enabled = true;
	}

	private void testAutoShowHelpAlert() {
		// Shown once: the flag is cleared after the first display during the tutorial.
		if(GameController.Instance.userProfile.showTutorial &&
		   GameController.Instance.userProfile.showMoveForcesHelpAlert) {
			showHelpAlert();
		   	GameController.Instance.userProfile.showMoveForcesHelpAlert = false;
		}		
	}

	public void onShowHelpAlert() {
		showHelpAlert();
	}

	protected void showHelpAlert() {
		GameController.Instance.showAlert(LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_MoveForces).ToUpper(),
		                                  LocalizeManager.Instance.strFor(LocalizedStrCode.GUIMoveForces_HelpAlert),
		                                  MsBoxType.INFO);
	}

	protected void showForbiddenNavyMoveMessage(bool show) {
		if(forbiddenNavyMoveRoot==null) {
			return;
		}

		// Shown only when armies are chosen on a ground-adjacent port-to-port move whose navy
		// could otherwise leave; the text depends on whether both regions share a nation.
		if(show && adjacentGroundMove && pArmyLifePointsToMove>0 && pNavyUnit != null &&
		   (pNavyUnit.lifePoints > pMinNavyRegionAllowed) && portToPortMove) {
			if(forbiddenNavyMoveLabel != null) {
				if(pToRegion.nationId == pFromRegion.nationId) {
					forbiddenNavyMoveLabel.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIMoveForces_ForbiddenNavyMove);
				} else {
					forbiddenNavyMoveLabel.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIMoveForces_ForbiddenNavyAttack);
				}
			}
			forbiddenNavyMoveRoot.SetActive(true);
		} else {
			forbiddenNavyMoveRoot.SetActive(false);
		}
	}
}
