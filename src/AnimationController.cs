/*
 * Plays back the results of a resolved turn on the map as a chain of coroutines: unit moves, naval
 * and ground combats, projectile bursts, life point labels, morale sliders, retreat flags and
 * region recolouring. launchAnimationLoop starts a camera shake loop and then one of two
 * sequencers, round by round over players' orders or region by region over the battle statistics.
 * Neither sequencer loops by itself. Each animation coroutine finishes by raising
 * OnAnimationEnd(true), which calls the subscribed prepareNext method; that method advances the
 * shared loop fields and launches the next animation. prefabs and the map must be set through init
 * and setMap first, and prepareFinishAnimationLoop tears everything down once the indices run out
 * or the skip key is held.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Signature of the end-of-animation callback. The bool argument is passed as callByAnim to the
/// prepareNext handlers, and the bool result reports whether the whole sequence has just been
/// finished.
/// </summary>
public delegate bool EventAnimationFinRound(bool b);

public class AnimationController : MonoBehaviour {
	
    /// <summary>
    /// Starting the event with an identity lambda means it is never null, so coroutines can raise
    /// OnAnimationEnd(true) even when no sequencer is subscribed. With several handlers, the caller
    /// gets the result of the last one added, which is the prepareNext method subscribed by the
    /// init method.
    /// </summary>
    private event EventAnimationFinRound OnAnimationEnd = (bool b) => { return b; };

	//Speeds
	private const float spriteMoveSpeed = 0.5f;
	/// <summary>
	/// Fade durations in seconds, passed as the time argument of LerpFadeAnchor; both fade-in and
	/// fade-out of the temporary unit clones use this value.
	/// </summary>
	private const float spriteShowSpeed = 0.4f;
	/// <summary>
	/// Duration of the collapse played by LerpScaleAnchor when a unit clone is destroyed in combat.
	/// </summary>
	private const float spriteScaleSpeed = 0.5f;
	/// <summary>
	/// Duration of the fade of a life point label from its gain or loss colour back to
	/// neutralColor.
	/// </summary>
	private const float labelSpeed = 0.75f;
	private const float cameraMoveSpeed = 0.5f;
	/// <summary>
	/// Used when the camera zooms back out to Preferences.zoomMapMax after a move or at the end of
	/// the sequence.
	/// </summary>
	private const float cameraZoomSpeed = 0.5f;
	/// <summary>
	/// Duration of the 3x to 1x shrink of the newly acquired or burning region anchor.
	/// </summary>
	private const float regionAcquiredAnchorScaleSpeed=0.5f; 
	/// <summary>
	/// Used both as the duration of region and port colour lerps and as the wait that follows them,
	/// so the next step starts only when the colour has settled.
	/// </summary>
	private const float regionAcquiredRegionColorSpeed=1.1f;
	
    /// <summary>
    /// Time given to the camera's travel from origin to destination in moveArmy; the army clone is
    /// shown during that travel.
    /// </summary>
    private const float armyMoveTime = 0.8f;
    private const float navyMoveTime = 0.8f;
    
	/// <summary>
	/// Flight time of a single projectile from shooter to target, in seconds.
	/// </summary>
	private const float armyWeaponMoveTime = 0.1f;
	/// <summary>
	/// Pause between two defender volleys when a supply centre or fortified region fires several
	/// times in one round.
	/// </summary>
	private const float armyWeaponBurstWaitTime = 1.0f;
	
    private const float navyWeaponMoveTime = 0.1f;
	
	/// <summary>
	/// Generic pause before or after a fight step and at the end of each move animation.
	/// </summary>
	private const float animationStandardWaitTime = 0.5f;
	/// <summary>
	/// Wait in prepareFinishAnimationLoop; it is longer than the 0.5 s zoom-out it follows, so the
	/// zoom finishes before isActive is cleared.
	/// </summary>
	private const float animationEndWaitTime = 0.75f;
	/// <summary>
	/// Lifetime of a retreat flag; half of it is also the hold time of a morale slider after it
	/// animates.
	/// </summary>
	private const float retreatingAnimationWaitTime = 2.0f;
	/// <summary>
	/// Duration given to the morale slider's own animation.
	/// </summary>
	private const float moralAnimationWaitTime = 1f;
	
	//Camera
	private const float mapMoveSpeed = 0.75f;
	/// <summary>
	/// Orthographic sizes for the camera. A smaller size shows less of the map, so combats (350)
	/// are framed closer than moves (600).
	/// </summary>
	private const uint moveCameraZoom = 600;
	private const uint attackCameraZoom = 350;
	
    //Refresh rates
	private const uint refreshRate = 25;
	private const uint shakeRefreshRate = 50;
	/// <summary>
	/// Local Y offsets of the morale slider below the unit clone, differing by unit type.
	/// </summary>
	private const int moralSliderArmyPositionY = -30;
	private const int moralSliderNavyPositionY = -27;
	
	//Depth
	private const float armyInstanceDepth = -10;
	private const float navyInstanceDepth = -5;
	private const float fxInstanceDepth = 0;
	private const float moralInstanceDepth = -15;
	
	//Army 
	private const float armyWeaponFireDelay = 0.16f;
	private const float armyWeaponFireDelayRandomDelay = 0.012f;
	private const int armyWeaponShootPointRandomRange = 10;
	private const int armyWeaponImpactPointRandomRange = 10;
	private const int armyMaxBurstProjectiles = 10;
	private const int armyBurstProjectilesDivider = 25;
	private const int armyWeaponShakeEffect = 10;
	
		
    //Navy
	private const float navyWeaponFireDelay = 0.5f;
	private const float navyWeaponFireDelayRandomDelay = 0.02f;
	private const int navyWeaponShootPointRandomRange = 15;
	private const int navyWeaponImpactPointRandomRange = 15;
	private const int navyMaxBurstProjectiles = 10;
	private const int navyBurstProjectilesDivider = 25;
	private const int navyWeaponShakeEffect = 25;
	
	private const int shakeSpeed = 10000;
    /// <summary>
    /// Each shake step multiplies shakeStrength by 0.9, so an impulse of 10 falls to about 3.5
    /// after ten steps (0.9^10 ≈ 0.35).
    /// </summary>
    private const float shakeStrengthAttenuator = 0.9f;
  
    /// <summary>
    /// Chooses the sequencer: false plays orders round by round, true plays battles region by
    /// region from the statistics. It must not change while a sequence runs, because
    /// prepareFinishAnimationLoop reads it to unsubscribe the right handler.
    /// </summary>
    private bool useRegionByRegionOrder = false;


    //Animation loop variables
    private Map _map;
    //Generic animation params
    private int loopCurrentRoundNum = 0;
    /// <summary>
    /// Shared cursor of both sequencers. loopCurrentRoundNum is the order slot or combat round
    /// being played and loopCurrentPlayerIndex the position in GameController's player list;
    /// prepareNext advances them and launch reads them.
    /// </summary>
    private int loopCurrentPlayerIndex = 0;
    private Player loopCurrentPlayer = null;
    //RegionByRegion specific
    private int loopRegionAttackedIndex = 0;
    /// <summary>
    /// Region-by-region cursor: the list of regions the current player attacked last turn, its
    /// length, and the position within it.
    /// </summary>
    private int loopRegionAttackedCount = 0;
    private RegionId[] loopRegionAttackedList = null;
    //Combat animation specific
    private BattleStats loopCurrentBattleStats = null;
    /// <summary>
    /// Bounds for the cursor: loopMaxRound is Preferences.maxMouvementPerRounds and loopMaxPlayer
    /// the player count, both captured at init.
    /// </summary>
    private int loopMaxRound = 0;
    private int loopMaxPlayer = 0;
    private PointeurFonction finishAnimationLoop;
	
	//Tous les prefabs liés aux animations (chargés dans init() et remis à null dans prepareFinishAnimationLoop)
	//Army 
	private Projectile prefabArmyWeaponProjectile;
	//Navy
	private Projectile prefabNavyWeaponProjectile;
	//misc
	private GameObject prefabArmyAnchor;
	/// <summary>
	/// Prefabs for the temporary unit clones. The fortified variant is used only for a defending
	/// army in a fortified region.
	/// </summary>
	private GameObject prefabArmyFortifiedAnchor;
	private GameObject prefabNavyAnchor;
	/// <summary>
	/// Unlike the other prefabs, these two are loaded lazily by RetreatingFlagAnimation and
	/// MoralAnimations and reset to null after each use.
	/// </summary>
	private GameObject prefabUnitRetreatingFlag;
	private GameObject prefabUnitMoralSlider;



	//Shake Effect
    public float shakeStrength;
	public float shakeCosinus;

    /// <summary>
    /// Set true by launchAnimationLoop and false at the end of prepareFinishAnimationLoop; the
    /// camera lerps and the shake loop stop at their next tick once it is false.
    /// </summary>
    private bool isActive;


	/// <summary>
	/// Label colours: green for a gain, red for a loss, yellow when a value is zero or unchanged,
	/// and white as the neutral colour labels fade back to.
	/// </summary>
	public static Color gainColor = Color.green;
	public static Color lossColor = Color.red;
	public static Color flawlessColor = Color.yellow;
	public static Color neutralColor = Color.white;
	


    /// <summary>
    /// Must run before launchAnimationLoop, because the move, combat and projectile coroutines
    /// instantiate these prefabs.
    /// </summary>
    public void init() {
        loadPrefabs(true);
    }
    
		
	/// <summary>
	/// With load true, each prefab is read through Resources.Load from its path in Preferences;
	/// with load false, every reference is cleared so that Resources.UnloadUnusedAssets in
	/// prepareFinishAnimationLoop can release the assets.
	/// </summary>
	public void loadPrefabs(bool load) {
		prefabArmyAnchor = (load) ? (Resources.Load(Preferences.prefabsRegionArmyAnchorPath)) as GameObject : null;
		prefabArmyFortifiedAnchor = (load) ? (Resources.Load(Preferences.prefabsRegionArmyFortifiedAnchorPath)) as GameObject : null;
		prefabNavyAnchor = (load) ? (Resources.Load(Preferences.prefabsRegionNavyAnchorPath)) as GameObject : null;
				
		// The projectile set is filled member by member: the flying projectile, the particle shown
		// at the muzzle, and the particle shown at impact. armyWeaponAnimation and
		// navyWeaponAnimation clone each one per shot.
		prefabArmyWeaponProjectile.projectile = (load) ? (Resources.Load(Preferences.prefabsAnimationArmyWeaponBulletPath)) as GameObject : null;
		prefabArmyWeaponProjectile.shotParticule = (load) ?  (Resources.Load(Preferences.prefabsAnimationArmyWeaponShotParticulePath)) as GameObject : null;
		prefabArmyWeaponProjectile.explosionParticule = (load) ?  (Resources.Load(Preferences.prefabsAnimationArmyWeaponExplosionParticulePath)) as GameObject : null;

		prefabNavyWeaponProjectile.projectile = (load) ?  (Resources.Load(Preferences.prefabsAnimationNavyWeaponBulletPath)) as GameObject : null;
		prefabNavyWeaponProjectile.shotParticule = (load) ?  (Resources.Load(Preferences.prefabsAnimationNavyWeaponShotParticulePath)) as GameObject : null;
		prefabNavyWeaponProjectile.explosionParticule = (load) ?  (Resources.Load(Preferences.prefabsAnimationNavyWeaponExplosionParticulePath)) as GameObject : null;
        
  }

	/// <summary>
	/// isActive is set before the shake coroutine starts, because ShakeCameraCoroutine exits at
	/// once when isActive is false.
	/// </summary>
	public void launchAnimationLoop() {
        isActive = true;
        startShakeCameraCoroutine();
        if (useRegionByRegionOrder) {
            initAnimationsRegionByRegion();
        } else {
            initAnimationsRoundByRound();
        }
    }


    /// <summary>
    /// A round here is an order slot. For slot 0 every player in list order plays their first
    /// non-cancelled order, then slot 1, and so on. With 2 players and 3 slots the order is P0#0,
    /// P1#0, P0#1, P1#1, P0#2, P1#2. The handler is subscribed before the first launch so that the
    /// first animation's OnAnimationEnd already advances the cursor.
    /// </summary>
    public void initAnimationsRoundByRound()
    {
        loopMaxRound = Preferences.maxMouvementPerRounds;
        loopMaxPlayer = GameController.Instance.players.count;
        loopCurrentRoundNum = 0;
        loopCurrentPlayerIndex = 0;
        loopCurrentPlayer = GameController.Instance.players.playerAtIndex(loopCurrentPlayerIndex);
        this.OnAnimationEnd += prepareNextAnimationRoundByRound;
        launchAnimationsRoundByRound();
    }

    //Move, attack and retreat animations
    public void launchAnimationsRoundByRound()
    {
        //Check valid element
        Player currentPlayer = null; MoveOrder currentOrder = null;
        // Searches forward for the next order that can be shown. Each rejected candidate calls
        // prepareNextAnimationRoundByRound(false), which only moves the cursor without launching.
        // When that call reports true the sequence is already finishing, so the loop breaks with
        // currentOrder still null and nothing is launched.
        while (currentPlayer == null || currentOrder == null) {
            //Check valid player
            currentPlayer = loopCurrentPlayer;
            if (currentPlayer == null) {
                if (prepareNextAnimationRoundByRound(false) == true) {
                    break;
                } else {
                    continue;
                }
            }

            //Check order valid for current player
            Order[] orders = AnimationUtils.nonCancelledOrders(GameController.Instance.orders.ordersForPlayer((PlayerId)currentPlayer.id.value));
            // A player without any non-cancelled orders is passed over.
            if (orders == null) {
                if (prepareNextAnimationRoundByRound(false) == true) {
                    break;
                } else {
                    continue;
                }
            }
            
            // A player whose order list is shorter than the current slot has nothing to show in
            // this round. Example: with two orders and loopCurrentRoundNum 2, the player is
            // skipped.
            if (loopCurrentRoundNum >= orders.Length || orders[loopCurrentRoundNum] == null) {
                if (prepareNextAnimationRoundByRound(false) == true) {
                    break;
                } else {
                    continue;
                }
            }

            currentOrder = orders[loopCurrentRoundNum] as MoveOrder;
            //Check RegionId valid
            if (currentOrder.regionOriginId == null || currentOrder.regionOriginId == RegionId.noID) {
                Debugger.LogWarning(string.Format(">> launchAnimationsRoundByRound : order.regionOriginId == null || order.regionOriginId == RegionId.noID, Order log:{0}", currentOrder.log()));
                continue;
            }

            if (currentOrder.regionDestinationId == null || currentOrder.regionDestinationId == RegionId.noID) {
                Debugger.LogWarning(string.Format(">> launchAnimationsRoundByRound : order.regionDestinationId == null || order.regionDestinationId == RegionId.noID, Order log:{0}", currentOrder.log()));
                continue;
            }

            //Check AI ok for animation
            if (!GameController.Instance.userProfile.enableAIAnimations) {
                // When AI animations are turned off in the user profile, an order is kept only if
                // the origin or the destination region belongs to a human player's nation. A
                // nation with no player counts as Disabled, which is not human.
                Player originPlayer = GameController.Instance.players.playerForNation(currentOrder.regionOriginId.toRegion().nationId);
                PlayerType originPlayerType = PlayerType.Disabled; if (originPlayer == null) { } else { originPlayerType = originPlayer.playerType; }
			    Player destinationPlayer = GameController.Instance.players.playerForNation(currentOrder.regionDestinationId.toRegion().nationId);
                PlayerType destinationPlayerType = PlayerType.Disabled; if (destinationPlayer == null) { } else { destinationPlayerType = destinationPlayer.playerType; }
			    if(originPlayerType!= PlayerType.Human && destinationPlayerType != PlayerType.Human) {
				    currentOrder = null;
                    if (prepareNextAnimationRoundByRound(false) == true) {
                        break;
                    } else {
                        continue;
                    }
			    }
            }

            //Break if order is valid and whatever the player type
            break;
        }
                
        //Launch current order
        if (currentOrder != null) {
            // The launched coroutine ends by raising OnAnimationEnd(true), which re-enters
            // prepareNextAnimationRoundByRound with callByAnim true and so reaches this method
            // again for the next order.
            launchAnimationByTypeUsingMoveOrder(currentOrder);
        }

	}

    /// <summary>
    /// Advances to the next player and, after the last one, wraps to player 0 of the next slot.
    /// Example with 3 players and loopMaxRound 2: (slot 0, player 2) becomes (slot 1, player 0);
    /// (slot 1, player 2) makes the slot 2, which equals the maximum, so the sequence finishes.
    /// callByAnim is true when the event calls this method, and the next animation is launched; the
    /// search loop passes false and continues on its own.
    /// </summary>
    private bool prepareNextAnimationRoundByRound(bool callByAnim = true) {
        bool finish = false;
        //Select next player
        this.loopCurrentPlayerIndex++;
        loopCurrentPlayer = GameController.Instance.players.playerAtIndex(loopCurrentPlayerIndex);
        if (loopCurrentPlayerIndex == loopMaxPlayer) {
            //Select next round
            this.loopCurrentRoundNum++;
            this.loopCurrentPlayerIndex = 0;
            loopCurrentPlayer = GameController.Instance.players.playerAtIndex(loopCurrentPlayerIndex);
            if (this.loopCurrentRoundNum == this.loopMaxRound) {
                finish = true;
            }
        }
        
        // Holding the skip key at any step ends the whole sequence. The teardown is a coroutine,
        // so true is returned before its waits and cleanup have run.
        if (finish || Input.GetKey(Preferences.keyShortcutJumpAnimations)) {
            StartCoroutine(prepareFinishAnimationLoop());
            return true;
        } else {
            if (callByAnim)
                launchAnimationsRoundByRound();
            return false;
        }
    }

    /// <summary>
    /// Walks players in list order and, for each one, the regions they attacked last turn according
    /// to StatisticsManager, playing one full battle per region. The first call to
    /// prepareNextAnimationRegionByRegion increments the region index from -1 to 0; since 0 is not
    /// below the count of 0, it moves on to player index 0 and loads that player's list.
    /// </summary>
    public void initAnimationsRegionByRegion() {
        loopMaxRound = Preferences.maxMouvementPerRounds;
        loopMaxPlayer = GameController.Instance.players.count;
        loopCurrentRoundNum = 0;
        //-1 car prepareNextAnimationRegionByRegion passe dès le début au joueur suivant
        loopCurrentPlayerIndex = -1;
        loopRegionAttackedIndex = -1;
        loopRegionAttackedCount = 0;
        loopRegionAttackedList = null;
        this.OnAnimationEnd += prepareNextAnimationRegionByRegion;
        launchAnimationsRegionByRegion();
    }

    public void launchAnimationsRegionByRegion() {
        //Check valid element
        if (loopCurrentPlayer == null || !loopCurrentPlayer.id.valid()) {
            //Passe soit au joueur suivant soit au prochain round si tous les joueurs sont passés dans un round.
            prepareNextAnimationRegionByRegion(false);
        }

        Region regionAttacked = null;
        // The loop ends when the current player has a valid attacked region or when prepareNext
        // reports that the sequence is finishing. Every rejected player or region advances the
        // cursor through prepareNext(false).
        while (loopCurrentPlayer == null || regionAttacked == null) {
            loopCurrentPlayer = GameController.Instance.players.playerAtIndex(loopCurrentPlayerIndex);
            if (loopCurrentPlayer == null) {
                //Check valid player
                if (prepareNextAnimationRegionByRegion(false) == true) {
                    break;
                } else {
                    continue;
                }
            }

            //Check attacked region valid for current player
            if (loopRegionAttackedList == null || loopRegionAttackedIndex >= loopRegionAttackedList.Length || loopRegionAttackedList[loopRegionAttackedIndex] == null) {
                if (prepareNextAnimationRegionByRegion(false) == true) {
                    break;
                } else {
                    continue;
                }
            }
            
            StringBuilder strBuilder = new StringBuilder();
            regionAttacked = loopRegionAttackedList[loopRegionAttackedIndex].toRegion();
            // A region id that does not resolve to a valid region is logged and the next region or
            // player is tried.
            if (regionAttacked == null || regionAttacked.id == null || regionAttacked.id == RegionId.noID) {
                strBuilder.Append("\nError, attacked region not valid.");
                regionAttacked = null;
                if (prepareNextAnimationRegionByRegion(false) == true) {
                    break;
                } else {
                    continue;
                }
            } else {
                // The log uses a one-based position: index 1 of 5 is printed as "2/5".
                strBuilder.AppendFormat("\nRegion Attacked {0}/{1} - {2}", loopRegionAttackedIndex + 1, loopRegionAttackedCount, regionAttacked.name);
                Debugger.Log(strBuilder.ToString());
            }
        }

        // Both checks also catch the case where the search loop broke out because the sequence was
        // finishing, so no battle is launched then.
        if (loopCurrentPlayer == null || loopCurrentPlayer.id == null || loopCurrentPlayer.id == PlayerId.noID) {
            Debugger.LogWarning("launchAnimationsRegionByRegion : loopCurrentPlayer is not valid");
        } else if (regionAttacked == null || regionAttacked.id == null || regionAttacked.id == RegionId.noID) {
            Debugger.LogWarning("launchAnimationsRegionByRegion : regionAttacked is not valid");
        } else {
            //Trigger attack for this region
            BattleStats loopCurrentBattleStats = MonoSingleton<StatisticsManager>.Instance.statsForAttackedRegion(GameController.Instance.scenario.current.turnCount - 1
                    , loopCurrentPlayer.id
                    , regionAttacked.id
                );
            // The local declared just above has the same name as the field and hides it, so the
            // field keeps whatever the round-by-round path last stored. The stats are read for
            // turnCount - 1, the turn that has just been resolved.
            if (loopCurrentBattleStats == null || loopCurrentBattleStats.combatRounds == null || loopCurrentBattleStats.combatRounds.Length == 0) {
                Debugger.LogWarning("battleStats == null || battleStats.combatRounds == null || battleStats.combatRounds.Length == 0");
            } else {
                //Launch attack
                launchAnimationByTypeUsingBattleStats(regionAttacked.id, loopCurrentBattleStats);
            }
        }
	}

    /// <summary>
    /// Moves to the next attacked region of the same player or, when that player's list is
    /// exhausted, to the next player, whose list it then loads for turnCount - 1. A player with no
    /// attacks makes the method call itself again. Example with A (2 regions), B (none) and C (1):
    /// A#0, A#1, B skipped by recursion, C#0, then finish.
    /// </summary>
    private bool prepareNextAnimationRegionByRegion(bool callByAnim = true) {
        StringBuilder strBuilder = new StringBuilder();
        bool finish = false;
        bool checkNextPlayerAgain = false;
        bool tryTestPlayerAttackRegionList = false;

        //Select next region attacked by player
        this.loopRegionAttackedIndex++;
        // While regions remain, the list is reloaded for the same player before the next one is
        // used.
        if (loopRegionAttackedIndex < loopRegionAttackedCount) {
            //Test stats for next attacked region with same player
            tryTestPlayerAttackRegionList = true;
        } else {
            this.loopRegionAttackedIndex = 0;
            //Select next player
            this.loopCurrentPlayerIndex++;
            // Finishing is triggered either when playerAtIndex returns null or when the index
            // reaches loopMaxPlayer.
            loopCurrentPlayer = GameController.Instance.players.playerAtIndex(loopCurrentPlayerIndex);
            if (loopCurrentPlayer != null) {
                strBuilder.AppendFormat("\nJumped to Player : {0}:{1} ({2})", loopCurrentPlayerIndex, loopCurrentPlayer.name, loopCurrentPlayer.nationId.toNation().alias.ToString());
                if (loopCurrentPlayerIndex < loopMaxPlayer) {
                    tryTestPlayerAttackRegionList = true;
                } else {
                    finish = true;
                }
            } else {
                finish = true;
            }
        }

        //Update player attacked region list
        if (tryTestPlayerAttackRegionList) {
            int lastRoundId = GameController.Instance.scenario.current.turnCount - 1;
            // StatisticsManager returns the ids of the regions this player attacked during the
            // last resolved turn, or null if there were none.
            this.loopRegionAttackedList = MonoSingleton<StatisticsManager>.Instance.attackedRegionId(lastRoundId, loopCurrentPlayer.id);
            if (loopRegionAttackedList == null) {
                strBuilder.AppendFormat("No attack order found for Player : {0}:{1} ({2})", loopCurrentPlayerIndex, loopCurrentPlayer.name, loopCurrentPlayer.nationId.toNation().alias.ToString());
                checkNextPlayerAgain = true;
                this.loopRegionAttackedCount = 0;
            } else {
                this.loopRegionAttackedCount = this.loopRegionAttackedList.Length;
            }
            strBuilder.AppendFormat("\nRegion attacked found : {0}", loopRegionAttackedCount);
            strBuilder.Append("\n********************************************");
        }
        // The log is flushed on every call, including calls that only skip a player.
        Debugger.Log(strBuilder.ToString());

        if (finish || Input.GetKey(Preferences.keyShortcutJumpAnimations)) {
            StartCoroutine(prepareFinishAnimationLoop());
            return true;
        } else if (checkNextPlayerAgain) {
            // The recursion depth is bounded by the number of players, because each recursive call
            // moves to the next player index.
            return prepareNextAnimationRegionByRegion(callByAnim);
        } else {
            if (callByAnim)
                launchAnimationsRegionByRegion();
            return false;
        }
    }



    /// <summary>
    /// Runs once at the end of either sequencer. It stops the shake loop, zooms back to zoomMapMax
    /// if needed, and waits 0.75 s, longer than the 0.5 s zoom, so the zoom finishes while isActive
    /// is still true. It then removes the sequencer's handler, drops the prefabs, collects garbage,
    /// unloads unused assets, clears isActive and notifies AnimationManager. ShakeCameraCoroutine
    /// also exits on its own once isActive is false.
    /// </summary>
    private IEnumerator prepareFinishAnimationLoop() {
        StopShakeCameraCoroutine();
        if (_map != null && _map.camera3D != null && _map.camera3D.GetComponent<Camera>().orthographicSize != Preferences.zoomMapMax) {
            StartCoroutine(LerpCameraZoom(Preferences.zoomMapMax, cameraZoomSpeed));
            yield return new WaitForSeconds(animationEndWaitTime);
        }

        // The flag must still hold the value used at launch, otherwise the handler that was
        // actually subscribed stays attached and would fire on the next sequence.
        if(useRegionByRegionOrder) {
            OnAnimationEnd -= prepareNextAnimationRegionByRegion;
        } else {
            OnAnimationEnd -= prepareNextAnimationRoundByRound;
        }

        // The prefab references are cleared before UnloadUnusedAssets so that the unload can
        // release those assets.
        loadPrefabs(false);
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        isActive = false;
        AnimationManager.Instance.FinishAnimations();
    }
    
    /// <summary>
    /// Every camera coroutine does nothing when _map or its camera is null, so setMap must be
    /// called before launchAnimationLoop for any camera movement to happen.
    /// </summary>
    public void setMap(Map map) {
        _map = map;
    }

    #region "launchAnimationByType"
    /// <summary>
    /// Checks the order's result before choosing an animation. Every early exit still raises
    /// OnAnimationEnd(true) so that the chain moves on to the next order. Move orders pick the
    /// embarked, navy or army animation; attack orders play only the combat round whose index
    /// matches the current order slot.
    /// </summary>
    private void launchAnimationByTypeUsingMoveOrder(MoveOrder order) {
        MoveOrderResult orderResult = order.result as MoveOrderResult;
        if (orderResult == null) {
            Debugger.LogWarning(string.Format(">> launchAnimationByTypeUsingMoveOrder : orderResult == null, Order log:{0}", order.log()));
            // Raising the event here and not launching anything keeps the sequence going when an
            // order has no MoveOrderResult.
            OnAnimationEnd(true);
            return;
        }

        if (orderResult.originRegion == null || orderResult.originRegion == RegionId.noID) {
            Debugger.LogWarning(string.Format(">> launchAnimationByTypeUsingMoveOrder : orderResult.originRegion == null || orderResult.originRegion == RegionId.noID, Order log:{0},\norderResult log: {1}", order.log(), orderResult.log()));
            OnAnimationEnd(true);
            return;
        }
        Region regionOrigin = orderResult.originRegion.toRegion();
        
        if (orderResult.destinationRegion == null || orderResult.destinationRegion == RegionId.noID) {
            Debugger.LogWarning(string.Format(">> launchAnimationByTypeUsingMoveOrder : orderResult.destinationRegion == null || orderResult.destinationRegion == RegionId.noID, originRegion: {0}({1}), Order log:{2},\norderResult log: {3},", regionOrigin.name, regionOrigin.id, order.log(), orderResult.log()));
            OnAnimationEnd(true);
            return;
        }
        Region regionDestination = orderResult.destinationRegion.toRegion();

        if (orderResult.originNation == null || orderResult.originNation == NationId.noID) {
            Debugger.LogWarning(string.Format(">> launchAnimationByTypeUsingMoveOrder : orderResult.originNation == null || orderResult.originNation == RegionId.noID, originRegion: {0}({1}), destinationRegion: {2}({3}), Order log:{4}, \norderResult log: {5}", regionOrigin.name, regionOrigin.id, regionDestination.name, regionDestination.id, order.log(), orderResult.log()));
            OnAnimationEnd(true);
            return;
        }

        // viewForRegion returns an array; the first view is the one animated.
        RegionView regionOriginView = GameController.Instance.regions.viewForRegion(orderResult.originRegion.toRegion())[0];
        RegionView regionDestinationView = GameController.Instance.regions.viewForRegion(orderResult.destinationRegion.toRegion())[0];

        Player originPlayer = GameController.Instance.players.playerForNation(orderResult.originNation);
        PlayerType originPlayerType = PlayerType.Disabled ;if (originPlayer== null) { } else { originPlayerType = originPlayer.playerType;}

        // The stats are fetched for the previous turn and stored in the field, so they are
        // available to the attack branch below.
        loopCurrentBattleStats = MonoSingleton<StatisticsManager>.Instance.statsForAttackedRegion(GameController.Instance.scenario.current.turnCount - 1
            , loopCurrentPlayer.id
            , orderResult.destinationRegion
        );

        if (order.type == OrderType.Move) {
            //Jump if AI move and AI move animations disabled
            if(originPlayerType != PlayerType.Human && !Preferences.enableAIMoveAnimations) {
                OnAnimationEnd(true);
                return;
            }

            //Jump if human move and move animations disabled, or if there is not exactly one human player
            if(originPlayerType == PlayerType.Human && !Preferences.enableMoveAnimations || GameController.Instance.players.nbHumanPlayers!=1) {
                OnAnimationEnd(true);
                return;
            }

            // Embarked movement is tested first, because an order that moved both army and navy
            // would also pass isNavyMovement.
            if (isEmbarquedMovement(order)) {
                StartCoroutine(moveArmyAndNavy(regionOriginView, regionDestinationView, order));
            } else if (isNavyMovement(order)) {
                StartCoroutine(moveNavy(regionOriginView, regionDestinationView, order, originPlayerType));
            } else {
                StartCoroutine(moveArmy(regionOriginView, regionDestinationView, order));
            }
        } else if (order.type == OrderType.Attack) {
            if (loopCurrentBattleStats == null || loopCurrentBattleStats.combatRounds == null || loopCurrentBattleStats.combatRounds.Length==0) {
                Debugger.LogWarning(string.Format("battleStats == null, Order log:{0},\norderResult log: {1}", order.log(), orderResult.log()));
                OnAnimationEnd(true);
                return;
            }            
            // loopCurrentRoundNum is passed as onlyUseRoundIndex, so only this slot's combat round
            // is played, plus following rounds of the same group when multi-round playback is on.
            StartCoroutine(attackWithArmyAndNavy(orderResult.destinationRegion, loopCurrentBattleStats, loopCurrentRoundNum));
        }
    }

    /// <summary>
    /// No round index is passed, so the default of -1 lets attackWithArmyAndNavy play every round
    /// of the battle.
    /// </summary>
    private void launchAnimationByTypeUsingBattleStats(RegionId attackedRegionId, BattleStats battleStats) {
        StartCoroutine(attackWithArmyAndNavy(attackedRegionId, battleStats));
    }
    #endregion
    
    #region "Army"

    /// <summary>
    /// Shows an army move by spawning a temporary army clone at the origin. The camera flies to the
    /// origin, the clone fades in with its flag and moved life points, and the camera travels to
    /// the destination. The destination total is then shown, the clone fades out and is destroyed,
    /// and the camera zooms back out before OnAnimationEnd is raised.
    /// </summary>
    private IEnumerator moveArmy(RegionView attackRegionView, RegionView defenseRegionView, MoveOrder order) {
        if (order == null) {
            Debugger.LogWarning(">>AnimationController >> moveArmy : order == null);");
            OnAnimationEnd(true);
            yield break;
        }
        
        //Reference ArmyAnchorView
        RegionAnchorUnitView anchorAttackerArmyView = AnimationUtils.findAnchorUnitWithType(UnitType.Army, attackRegionView.transform) as RegionAnchorUnitView;
        RegionAnchorUnitView anchorDefenderArmyView = AnimationUtils.findAnchorUnitWithType(UnitType.Army, defenseRegionView.transform) as RegionAnchorUnitView;
        MoveOrderResult orderResult = order.result as MoveOrderResult;

        // When either permanent anchor is missing, only a warning is logged; the zoom-back, the
        // wait and the end event below still run.
        if (anchorAttackerArmyView == null || anchorDefenderArmyView == null) {
            Debugger.LogWarning(string.Format(">> AnimationController >> moveArmy : some essential RegionAnchorUnitView not found, Order log:{0}", order.log()));
        } else {
            //Update avant un LerpFadeAnchor
            anchorAttackerArmyView.update();
            anchorDefenderArmyView.update();

            //CameraMove to current attacking army unit
            yield return StartCoroutine(LerpCameraZoomAndMove(anchorAttackerArmyView.transform.position, moveCameraZoom, mapMoveSpeed));
            //On retire l'affichage des ports mais pas leur couleur
            showSeaPortAnchors(false);
            
            //Show Army Anchor
            GameObject regionArmyAttackAnchor = Instantiate(prefabArmyAnchor, anchorAttackerArmyView.transform.position, anchorAttackerArmyView.transform.rotation) as GameObject;
            // The clone's components are looked up once; the label is kept so the destination
            // total can be written on the same clone later.
            RegionAnchorUnitView anchorUnitView = regionArmyAttackAnchor.GetComponent<RegionAnchorUnitView>();
            UISprite anchorSprite = regionArmyAttackAnchor.GetComponent<UISprite>();
            UILabel regionArmyAttackUnitCountLabel = anchorUnitView.unitCount;
            // The clone is parented to the camera. Everything under the camera is destroyed when a
            // combat ends, and this clone is destroyed explicitly below.
            regionArmyAttackAnchor.transform.parent = _map.camera3D.transform;
            // The clone is placed at the origin anchor at armyInstanceDepth.
            AnimationUtils.TranslateWithSpecificDepth(regionArmyAttackAnchor, anchorAttackerArmyView.transform.position, armyInstanceDepth);
            
            // The flag, units and life points are shown only when the prefab carries a
            // RegionAnchorUnitView. The unit count label is disabled so that only the moved life
            // points are displayed.
            if (anchorUnitView != null) {
                //Update Army flag
                regionArmyAttackUnitCountLabel.enabled = false;
                if (orderResult.originNation != null || orderResult.originNation != NationId.noID) {
                    anchorUnitView.setFlagForNation(orderResult.originNation.toNation());
                }
            
                //Show Army Units
                showUnit(anchorUnitView, order);
                // The clone displays only the moved life points, not the origin region's total.
                showUnitLifepoints(regionArmyAttackAnchor, orderResult.movedArmyUnitLifePoints);
                yield return StartCoroutine(LerpFadeAnchor(regionArmyAttackAnchor, true, spriteShowSpeed));
            }

            //Army Move
		    MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_GroundMove, regionArmyAttackAnchor);
		    yield return StartCoroutine(LerpCameraZoomAndMove(anchorDefenderArmyView.transform.position, moveCameraZoom, armyMoveTime));
            
            //Check gain or loss of UnitLifePoints
            if (Preferences.enableGainAndLossVariableAnimations)
            {
                // The destination total is the moved life points plus the life points already
                // there. Example: 40 moved into a region holding 25 shows 65, in green, or in
                // yellow if the label already read 65.
                uint totalLifePoints = orderResult.movedArmyUnitLifePoints + orderResult.initialDestRegionArmyUnitLifePoints;
                showUnitTotalLifepointGain(regionArmyAttackUnitCountLabel, totalLifePoints);
                // A sound is played only when the moved value is zero.
                playUnitLifePointSound(UnitType.Army, orderResult.movedArmyUnitLifePoints, regionArmyAttackAnchor);
                // The label stays visible, fading from its gain colour back to white over
                // labelSpeed.
                yield return StartCoroutine(LerpLabelColor(neutralColor, regionArmyAttackUnitCountLabel, labelSpeed));
            } else {
                hideUnitLabel(regionArmyAttackUnitCountLabel);
            }
		    
            //Fade out Anchor
            yield return StartCoroutine(LerpFadeAnchor(anchorSprite, false, spriteShowSpeed));

            // The clone exists only for this move and is removed once its fade-out completes.
            Destroy(regionArmyAttackAnchor.gameObject);
        }
        
        //CameraMove to initial position
        if (Preferences.enableAllCameraZoomAnimations && _map.camera3D.GetComponent<Camera>().orthographicSize != Preferences.zoomMapMax) {
            // The zoom-back is started without waiting, so it overlaps the standard wait below.
            StartCoroutine(LerpCameraZoom(Preferences.zoomMapMax));
        }

        // The wait lets the zoom progress before the next animation starts.
        yield return new WaitForSeconds(animationStandardWaitTime);

        //On retire l'affichage des ports mais pas leur couleur
        showSeaPortAnchors(false);

        // Raising the event here triggers prepareNext, which launches the next animation.
        OnAnimationEnd(true);
    }
    #endregion
    
    #region "Navy"
    /// <summary>
    /// Shows a fleet move with a temporary navy clone. The camera goes to the origin fleet, where
    /// the clone fades in and then fades out. The camera then flies to the first attacker position
    /// given by SeaMoveView, the clone fades back in, and the camera moves on to the defender
    /// fleet. Totals are shown, nearby ports are recoloured for the destination nation, and the
    /// clone fades out and is destroyed.
    /// </summary>
    private IEnumerator moveNavy(RegionView attackerRegionView, RegionView defenderRegionView, MoveOrder order, PlayerType originRegionPlayerType) {
        if (order == null) {
            Debugger.LogWarning(">> AnimationController >> moveNavy : order == null ");
            OnAnimationEnd(true);
            yield break;
        }

        //Reference NavyAnchorView
        RegionAnchorUnitView anchorAttackViewNavy = AnimationUtils.findAnchorUnitWithType(UnitType.Navy, attackerRegionView.transform) as RegionAnchorUnitView;
        RegionAnchorUnitView anchorDefenseViewNavy = AnimationUtils.findAnchorUnitWithType(UnitType.Navy, defenderRegionView.transform) as RegionAnchorUnitView;
        MoveOrderResult orderResult = order.result as MoveOrderResult;
        // Unlike moveArmy, a missing anchor ends the animation at once with OnAnimationEnd.
        if (anchorAttackViewNavy == null || anchorDefenseViewNavy == null) {
            Debugger.LogWarning(string.Format(">> AnimationController >> moveNavy : some essential RegionAnchorUnitView not found, Order log:{0}", order.log()));
            OnAnimationEnd(true);
            yield break;
        }
		
        anchorAttackViewNavy.update();
        anchorDefenseViewNavy.update();
		
		//CameraMove to current attacking navy unit
		yield return StartCoroutine(LerpCameraZoomAndMove(anchorAttackViewNavy.transform.position, moveCameraZoom, mapMoveSpeed));
        //On retire l'affichage des ports mais pas leur couleur
        showSeaPortAnchors(false);
        
        //Show Navy Anchor
        GameObject regionNavyAttackAnchor = Instantiate(prefabNavyAnchor) as GameObject;
        RegionAnchorUnitView anchorUnitView = regionNavyAttackAnchor.GetComponent<RegionAnchorUnitView>();
        UILabel regionNavyAttackUnitCountLabel = anchorUnitView.unitCount;
        UISprite anchorSprite = regionNavyAttackAnchor.GetComponent<UISprite>();
        regionNavyAttackAnchor.transform.parent = _map.camera3D.transform;
		AnimationUtils.TranslateWithSpecificDepth(regionNavyAttackAnchor, anchorAttackViewNavy.transform.position, navyInstanceDepth);
        
        // The flag, units and life points are set up only when the clone has a
        // RegionAnchorUnitView; the count label is hidden first, so only the moved life points are
        // displayed.
        if (anchorUnitView != null) {
		//Update Navy flag
		regionNavyAttackUnitCountLabel.enabled = false;
		if (orderResult.originNation != null || orderResult.originNation != NationId.noID) {
			anchorUnitView.setFlagForNation(orderResult.originNation.toNation());
		}
		
        //Show Navy Units
        showUnit(anchorUnitView, order);
        showUnitLifepoints(regionNavyAttackAnchor, orderResult.movedNavyUnitLifePoints);
        yield return StartCoroutine(LerpFadeAnchor(regionNavyAttackAnchor, true, spriteShowSpeed));
        }

        //Navy Move
		MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaMove, regionNavyAttackAnchor);
		// The clone disappears during the camera's flight and reappears at the destination.
		yield return StartCoroutine(LerpFadeAnchor(anchorSprite, false, spriteShowSpeed));
        // Only the first position returned by SeaMoveView is used here, as the camera target for
        // the arrival.
        Vector3[] destinationNavyPositions = SeaMoveView.getAttackerPositionAtDestination(defenderRegionView);
        if (destinationNavyPositions != null && destinationNavyPositions.Length > 0)
        {
            yield return StartCoroutine(LerpCameraZoomAndMove(destinationNavyPositions[0], moveCameraZoom, mapMoveSpeed));
        } else
        {
            Debugger.LogWarning(">> AnimationController >> MoveNavy : destinationNavyPositions != null && destinationNavyPositions.Length>0 (from : SeaMoveView.getAttackerPositionAtDestination(defenderRegionView))"); 
        }
        // The same clone fades back in once the camera has arrived at the landing point.
        yield return StartCoroutine(LerpFadeAnchor(anchorSprite, true, spriteShowSpeed));
        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaMove, anchorDefenseViewNavy.gameObject);
        // The time given is mapMoveSpeed * 0.5 = 0.375 s, so this final step to the defender fleet
        // is quicker than the 0.75 s flights.
        yield return StartCoroutine(LerpCameraZoomAndMove(anchorDefenseViewNavy.transform.position, moveCameraZoom, mapMoveSpeed * 0.5f));
        
        //Check gain or loss of UnitLifePoints
        if (Preferences.enableGainAndLossVariableAnimations)
        {
            // Same sum as for armies: the moved navy plus the navy already at the destination.
            uint totalLifePoints = orderResult.movedNavyUnitLifePoints + orderResult.initialDestRegionNavyUnitLifePoints;
            showUnitTotalLifepointGain(regionNavyAttackUnitCountLabel, totalLifePoints);
            playUnitLifePointSound(UnitType.Navy, orderResult.movedNavyUnitLifePoints, regionNavyAttackAnchor);
            yield return StartCoroutine(LerpLabelColor(neutralColor, regionNavyAttackUnitCountLabel, labelSpeed));
        } else {
            hideUnitLabel(regionNavyAttackUnitCountLabel);
        }

        //Change color/portColor
        if (Preferences.enableSeaPortColorAnimations) {
            if (orderResult.destinationNation != null && orderResult.destinationNation != NationId.noID) {
                //Update Attacker and Defender PortColor near acquired region
                StartCoroutine(UpdateSeaPortsNearRegion(defenderRegionView.region, orderResult.destinationNation));
                yield return new WaitForSeconds(regionAcquiredRegionColorSpeed);
            }
        }
        
        //Fade Out Anchor
        yield return StartCoroutine(LerpFadeAnchor(anchorSprite, false, spriteShowSpeed));

        //Delete attack anchors
        Destroy(regionNavyAttackAnchor.gameObject);

        // The pause before the next animation; OnAnimationEnd is raised right after it.
        yield return new WaitForSeconds(animationStandardWaitTime);
        OnAnimationEnd(true);
    }
    #endregion
    
    #region "Embarqued Movement"
    /// <summary>
    /// Shows troops carried by sea. The army clone slides onto the navy clone and both fade out;
    /// the camera flies to the landing point and the navy fades back in. The camera then moves on
    /// to the defender fleet and the navy total is shown. The army reappears at the fleet, walks to
    /// the defender army anchor and shows its total. Ports are recoloured, both clones fade out and
    /// are destroyed, and the camera zooms back out. All four permanent anchors must exist,
    /// otherwise the animation ends at once.
    /// </summary>
    private IEnumerator moveArmyAndNavy(RegionView attackerRegionView, RegionView defenderRegionView, MoveOrder order) {
        if (order == null) {
            Debugger.LogWarning(">>AnimationController >> moveArmyAndNavy : order == null);");
            OnAnimationEnd(true);
            yield break;
        }
        
        //Reference RegionAnchorView for each faction units
        RegionAnchorUnitView anchorAttackViewArmy = AnimationUtils.findAnchorUnitWithType(UnitType.Army, attackerRegionView.transform) as RegionAnchorUnitView;
        RegionAnchorUnitView anchorDefenseViewArmy = AnimationUtils.findAnchorUnitWithType(UnitType.Army, defenderRegionView.transform) as RegionAnchorUnitView;
        RegionAnchorUnitView anchorAttackViewNavy = AnimationUtils.findAnchorUnitWithType(UnitType.Navy, attackerRegionView.transform) as RegionAnchorUnitView;
        RegionAnchorUnitView anchorDefenseViewNavy = AnimationUtils.findAnchorUnitWithType(UnitType.Navy, defenderRegionView.transform) as RegionAnchorUnitView;
        MoveOrderResult orderResult = order.result as MoveOrderResult;
        if (anchorAttackViewArmy == null || anchorDefenseViewArmy == null || anchorAttackViewNavy == null || anchorDefenseViewNavy == null) {
            Debugger.LogWarning(string.Format(">> AnimationController >> moveArmyAndNavy : some essential RegionAnchorUnitView not found, Order log:{0}", order.log()));
            OnAnimationEnd(true);
            yield break;
        }

        //Update RegionAnchorView
        anchorAttackViewArmy.update();
        anchorDefenseViewArmy.update();
        anchorAttackViewNavy.update();
        anchorDefenseViewNavy.update();

		//CameraMove to current attacking navy unit
		yield return StartCoroutine(LerpCameraZoomAndMove(anchorAttackViewNavy.transform.position, moveCameraZoom, mapMoveSpeed));
        showSeaPortAnchors(false);
        
        //Show Navy Anchor
        GameObject regionNavyAttackAnchor = Instantiate(prefabNavyAnchor) as GameObject;
        // The navy clone is placed at the origin port at navy depth.
        RegionAnchorUnitView navyAnchorUnitView = regionNavyAttackAnchor.GetComponent<RegionAnchorUnitView>();
        UISprite navyAnchorSprite = regionNavyAttackAnchor.GetComponent<UISprite>();
        UILabel regionNavyAttackUnitCountLabel = navyAnchorUnitView.unitCount;
        regionNavyAttackAnchor.transform.parent = _map.camera3D.transform;
        AnimationUtils.TranslateWithSpecificDepth(regionNavyAttackAnchor, anchorAttackViewNavy.transform.position, navyInstanceDepth);

        if (navyAnchorUnitView != null) {
            //Update Navy flag
            if (orderResult.originNation != null || orderResult.originNation != NationId.noID) {
                navyAnchorUnitView.setFlagForNation(orderResult.originNation.toNation());
            }

            showUnit(navyAnchorUnitView, order);
            showUnitLifepoints(regionNavyAttackAnchor, orderResult.movedNavyUnitLifePoints);
            yield return StartCoroutine(LerpFadeAnchor(regionNavyAttackAnchor, true, spriteShowSpeed));
        }
        
        //Show Army Anchor
        GameObject regionArmyAttackAnchor = Instantiate(prefabArmyAnchor) as GameObject;
        // The army clone is placed at the origin army anchor at army depth.
        RegionAnchorUnitView armyAnchorUnitView = regionArmyAttackAnchor.GetComponent<RegionAnchorUnitView>();
        UISprite armyAnchorSprite = armyAnchorUnitView.GetComponent<UISprite>();
        UILabel regionArmyAttackUnitCountLabel = armyAnchorUnitView.unitCount;
        regionArmyAttackAnchor.transform.parent = _map.camera3D.transform;
        AnimationUtils.TranslateWithSpecificDepth(regionArmyAttackAnchor, anchorAttackViewArmy.transform.position, armyInstanceDepth);

        if (armyAnchorUnitView != null) {
            //Update Army flag
            if (orderResult.originNation != null || orderResult.originNation != NationId.noID) {
                armyAnchorUnitView.setFlagForNation(orderResult.originNation.toNation());
            }

            showUnit(armyAnchorUnitView, order);
            showUnitLifepoints(regionArmyAttackAnchor, orderResult.movedArmyUnitLifePoints);
            yield return StartCoroutine(LerpFadeAnchor(regionArmyAttackAnchor, true, spriteShowSpeed));
        }

        //Army loading
        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaMove, anchorAttackViewArmy.gameObject);
        // Boarding: the army clone moves onto the navy clone's position, taking navy depth while
        // it moves, over 0.5 s.
        yield return StartCoroutine(LerpPos(regionArmyAttackAnchor, regionNavyAttackAnchor.transform.position, navyInstanceDepth, spriteMoveSpeed));
        yield return StartCoroutine(LerpFadeAnchor(armyAnchorSprite, false, spriteShowSpeed));
        // Both clones are hidden for the sea crossing; only the navy returns at the landing point.
        yield return StartCoroutine(LerpFadeAnchor(navyAnchorSprite, false, spriteShowSpeed));
        
        //Navy Move
        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaMove, regionNavyAttackAnchor);
        Vector3[] destinationNavyPositions = SeaMoveView.getAttackerPositionAtDestination(defenderRegionView);
        if (destinationNavyPositions != null && destinationNavyPositions.Length > 0)
        {
            yield return StartCoroutine(LerpCameraZoomAndMove(destinationNavyPositions[0], moveCameraZoom, mapMoveSpeed));
        } else
        {
            Debugger.LogWarning(">> AnimationController >> moveArmyAndNavy : destinationNavyPositions != null && destinationNavyPositions.Length > 0 (from:SeaMoveView.getAttackerPositionAtDestination(defenderRegionView))");
        }
        // Only the navy is faded back in here; the army stays hidden until it disembarks.
        yield return StartCoroutine(LerpFadeAnchor(navyAnchorSprite, true, spriteShowSpeed));

        //Navy Move
        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaMove, anchorDefenseViewNavy.gameObject);
        // The same 0.375 s step to the defender fleet as in moveNavy.
        yield return StartCoroutine(LerpCameraZoomAndMove(anchorDefenseViewNavy.transform.position, moveCameraZoom, mapMoveSpeed * 0.5f));
        
        //Check gain or loss of UnitLifePoints (Navy)
        if (Preferences.enableGainAndLossVariableAnimations)
        {
            uint totalLifePoints = orderResult.movedNavyUnitLifePoints + orderResult.initialDestRegionNavyUnitLifePoints;
            showUnitTotalLifepointGain(regionNavyAttackUnitCountLabel, totalLifePoints);
            playUnitLifePointSound(UnitType.Navy, orderResult.movedNavyUnitLifePoints, regionNavyAttackAnchor);
            yield return StartCoroutine(LerpLabelColor(neutralColor, regionNavyAttackUnitCountLabel, labelSpeed));
        } else {
            hideUnitLabel(regionNavyAttackUnitCountLabel);
        }
        //Army disembark
        AnimationUtils.TranslateWithSpecificDepth(regionArmyAttackAnchor, regionNavyAttackAnchor.transform.position, armyInstanceDepth);
        yield return StartCoroutine(LerpFadeAnchor(armyAnchorSprite, true, spriteShowSpeed));
        
        //Army Move
        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_GroundMove, regionNavyAttackAnchor);
        // The army then walks from the fleet to the defender army anchor over spriteMoveSpeed.
        yield return StartCoroutine(LerpPos(regionArmyAttackAnchor, anchorDefenseViewArmy.transform.position, armyInstanceDepth, spriteMoveSpeed));

        //Check gain or loss of UnitLifePoints (Army)
        if (Preferences.enableGainAndLossVariableAnimations)
        {
            // The army total is computed the same way as the navy's: moved army plus the army
            // already at the destination.
            uint totalLifePoints = orderResult.movedArmyUnitLifePoints + orderResult.initialDestRegionArmyUnitLifePoints;
            showUnitTotalLifepointGain(regionArmyAttackUnitCountLabel, totalLifePoints);
            playUnitLifePointSound(UnitType.Army, orderResult.movedArmyUnitLifePoints, regionArmyAttackAnchor);
            yield return StartCoroutine(LerpLabelColor(neutralColor, regionArmyAttackUnitCountLabel, labelSpeed));
        } else {
            hideUnitLabel(regionArmyAttackUnitCountLabel);
        }

        //Change color/portColor
        if (Preferences.enableSeaPortColorAnimations) {
            // Ports are recoloured only when the destination nation is known.
            if (orderResult.destinationNation != null && orderResult.destinationNation != NationId.noID) {
                //Update Attacker and Defender PortColor near acquired region
                StartCoroutine(UpdateSeaPortsNearRegion(defenderRegionView.region, orderResult.destinationNation));
                yield return new WaitForSeconds(regionAcquiredRegionColorSpeed);
            }
        }

        // Both clones fade out in turn before being destroyed.
        yield return StartCoroutine(LerpFadeAnchor(armyAnchorSprite, false, spriteShowSpeed));
        yield return StartCoroutine(LerpFadeAnchor(navyAnchorSprite, false, spriteShowSpeed));
        Destroy(regionNavyAttackAnchor.gameObject);
        Destroy(regionArmyAttackAnchor.gameObject);
        
        //CameraMove to initial position
        if (Preferences.enableAllCameraZoomAnimations && _map.camera3D.GetComponent<Camera>().orthographicSize != Preferences.zoomMapMax) {
            // Unlike moveArmy, the zoom-back here passes cameraZoomSpeed explicitly.
            StartCoroutine(LerpCameraZoom(Preferences.zoomMapMax, cameraZoomSpeed));
        }

        yield return new WaitForSeconds(animationStandardWaitTime);
        showSeaPortAnchors(false);
        // The ports are hidden again just before the end event, as in the other move animations.
        OnAnimationEnd(true);
    }
    #endregion   
	
	/// <summary>
	/// Plays the combat for one attacked region. For each round from loopCurrentRoundNum to
	/// loopMaxRound it reads the round's stats and unit offense groups; for each group it derives
	/// initial, lost and remaining life and morale. It then decides between a naval and a ground
	/// fight, enables visuals according to player types and Preferences, and plays fire bursts,
	/// label changes, morale sliders, retreat flags and the outcome. With onlyUseRoundIndex -1
	/// every round is eligible. Clones are kept across rounds while the same group fights on.
	/// Everything under the camera is destroyed before OnAnimationEnd is raised.
	/// </summary>
	private IEnumerator attackWithArmyAndNavy(RegionId regionAttacked, BattleStats battleStats, int onlyUseRoundIndex=-1) {
        // Invalid input still raises the end event, so the sequencer does not stall.
        if (regionAttacked == null || regionAttacked == RegionId.noID || battleStats == null) {
            Debugger.LogWarning(">> AnimationController >> attackWithArmyAndNavy : regionAttacked == null || regionAttacked == RegionId.noID || battleStats == null");
            OnAnimationEnd(true);
            yield break;
        }

        int uOGInfosCount = 0;
        Region regionAttacker = null;
        BattlefieldRoundStats battlefieldRoundStats = null;
        UnitOffenseGroupInfos[] uOGInfos = null;

        StringBuilder outStr = new StringBuilder();
        
        //Texte pour le débugger distant
        outStr.AppendFormat(">> attackWithArmyAndNavy Start");

        //Combat rounds of the attack
        int[] combatRounds = battleStats.combatRounds;

        // A battle without any combat rounds has nothing to play; the end event is raised as for
        // invalid input.
        if (combatRounds == null || combatRounds.Length == 0)
        {
            outStr.Append(string.Format("\nError, no rounds found, BattleStats log:{0}", battleStats.log()));
            Debugger.LogWarning(outStr.ToString());
            OnAnimationEnd(true);
            yield break;
        }
        // The count is read once and is used below only for logging.
        int combatRoundsCount = combatRounds.Length;

        outStr.AppendFormat("\nBattle for Region {0}:{1} Starts for {2} rounds (from #{3} to #{4}):", regionAttacked.ToString(), regionAttacked.toRegion().name, (combatRoundsCount- onlyUseRoundIndex), combatRounds[0], combatRounds[combatRounds.Length-1]);
        outStr.AppendFormat("\n\nINITIAL Total Unit  Army {0} / Navy {1} - Defender Army {2} / Navy {3}", battleStats.totalAttackerUnit(UnitType.Army), battleStats.totalAttackerUnit(UnitType.Navy), battleStats.initialDefenderUnitForRound(UnitType.Army, onlyUseRoundIndex), battleStats.initialDefenderUnitForRound(UnitType.Navy, onlyUseRoundIndex));
        outStr.AppendFormat("\n\nTOTAL Unit Losses Attacker Army {0} / Navy {1} - Defender Army {2} / Navy {3}", battleStats.totalAttackerUnitLost(UnitType.Army), battleStats.totalAttackerUnitLost(UnitType.Navy),battleStats.totalDefenderUnitLost(UnitType.Army), battleStats.totalDefenderUnitLost(UnitType.Navy));
        outStr.AppendFormat("\n\nTOTAL Unit Losses Attacker Army {0} / Navy {1} - Defender Army {2} / Navy {3}", battleStats.totalAttackerUnitLost(UnitType.Army), battleStats.totalAttackerUnitLost(UnitType.Navy), battleStats.totalDefenderUnitLost(UnitType.Army), battleStats.totalDefenderUnitLost(UnitType.Navy));
        outStr.AppendFormat("\nTOTAL Moral Losses Attacker Army {0} / Navy {1} - Defender Army {2} / Navy {3}", battleStats.totalAttackerMoralLost(UnitType.Army), battleStats.totalAttackerMoralLost(UnitType.Navy), battleStats.totalDefenderMoralLost(UnitType.Army), battleStats.totalDefenderMoralLost(UnitType.Navy));

        RegionId originAttackerRegionId = null;
        NationId originAttackerNationId = null;
        RegionId originDefenderRegionId = null;
        NationId originDefenderNationId = null;
        NationId finalDefenderNationId = null;
        // Resetting Length to 0 empties the builder so it can be reused for the next log message.
        Debugger.Log(outStr.ToString());
        outStr.Length = 0;
        // True when the group just played also takes part in a later round. The next round then
        // keeps the camera where it is and skips the travel animation, so the units appear to
        // fight on in place.
        bool sameUOGAliveFromLastRound = false;

        //Anchors are recreated for each combat
        GameObject regionAttackerNavyAnchor = null;
        GameObject regionDefenderNavyAnchor = null;
        GameObject regionAttackerArmyAnchor = null;
        GameObject regionDefenderArmyAnchor = null;
        // Set to true just before each group's playback and cleared only when the same group is
        // found in a following round. It decides whether the clones are cleaned up, and it breaks
        // out of both the group loop and the round loop.
        bool isLastRound = false;
        //Init combat rounds
        int combatRoundsIndex = 0;  //indice sur les rounds actifs de l'attaque
        // The loop runs over absolute round numbers. Region-by-region mode starts at 0, because
        // its init sets loopCurrentRoundNum to 0; round-by-round mode starts at the order slot
        // being played.
        for (int combatRoundsNum = loopCurrentRoundNum; combatRoundsNum < loopMaxRound; combatRoundsNum++) {

            // The preference is read again on every round.
            bool enableMultiRoundForSameUOG = Preferences.enableMultiRoundForSameUOG;

            //Get current round battle stats
            battlefieldRoundStats = battleStats.battlefieldRoundStatsForRound(combatRoundsNum);
            // A round with no stats is skipped, and any group carried over from the previous round
            // is no longer treated as continuing.
            if (battlefieldRoundStats == null) {
                outStr.AppendLine(string.Format("BattlefieldRoundStats == null, for combatRoundsNum: {0} (#{1} on total count: {2}) :" +
                                                "\nlast originAttackerRegionId: {3} / last originAttackerNationI: {4} / last originDefenderRegionId: {5} / last finalDefenderNationId: {6}" +
                                                "\nBattleStats log: {7}", combatRoundsNum, combatRoundsIndex, loopMaxRound,
                                                (originAttackerRegionId != null) ? originAttackerRegionId.ToString() : "null", (originAttackerNationId != null) ? originAttackerNationId.ToString() : "null", (originDefenderRegionId != null) ? originDefenderRegionId.ToString() : "null", (finalDefenderNationId != null) ? finalDefenderNationId.ToString() : "null",
                                                battleStats.log())
                );
                Debugger.LogWarning(outStr.ToString());
                outStr.Length = 0;
                sameUOGAliveFromLastRound = false;
                continue;
            }
            //Current round battle stats check
            if (onlyUseRoundIndex != -1 && onlyUseRoundIndex != combatRoundsNum) {
                //Execute another round only if the same UOG is still in battle
                if (enableMultiRoundForSameUOG == false || (enableMultiRoundForSameUOG && isLastRound)) {
                    // Only reached when a single round was requested and this is a different one.
                    // With multi-round playback off, every such round is skipped. With it on, a
                    // round is skipped when the previous playback was a last round, though in that
                    // case the loop has usually already broken out below.
                    outStr.AppendFormat("Skipping this round:{0} because need only round:{1}\n", combatRoundsNum, onlyUseRoundIndex);
                    Debugger.Log(outStr.ToString());
                    outStr.Length = 0;
                    sameUOGAliveFromLastRound = false;
                    continue;
                }
            }

            //Launch animation for selected round 
            outStr.AppendFormat("Start attack animation for round {0}\n", combatRoundsNum);

            //Update values from battle stats for new round
            RegionId[] originAttackerRegionIds = battleStats.attackerRegionsOriginForRound(loopCurrentRoundNum);
            // A round with no attacker origin regions is skipped.
            if (originAttackerRegionIds == null || originAttackerRegionIds.Length == 0) {
                outStr.AppendLine(string.Format("originAttackerRegionIds == null || originAttackerRegionIds.Length == 0, BattleStats log:{0}", battleStats.log()));
                Debugger.LogWarning(outStr.ToString());
                outStr.Length = 0;
                sameUOGAliveFromLastRound = false;
                continue;
            }

            //Get UOG for current round
            uOGInfos = battleStats.unitOffenseGroupForRound(combatRoundsNum);
            // A round without unit offense groups is skipped. The message is appended but not
            // flushed here, so it is logged with the next flush.
            if (uOGInfos == null) {
                outStr.Append("\nError, no Unit Offense Group found.");
                sameUOGAliveFromLastRound = false;
                continue;
            }

            //Count army and navy UOG
            uOGInfosCount = uOGInfos.Length;
            // Counts groups per unit type; a group listing both Army and Navy counts once in each.
            // These counts divide the attacker losses among groups below. Example: 3 army groups
            // sharing 30 lost life points take 10 each.
            int uOGInfosArmyCount = 0;
            int uOGInfosNavyCount = 0;
            for (int uOGInfosIndex = 0; uOGInfosIndex < uOGInfosCount; uOGInfosIndex++) {
                if (uOGInfos[uOGInfosIndex] == null) {
                    Debugger.LogWarning(">> AnimationController >> attackWithArmyAndNavy : uOGInfos[uOGInfosIndex] == null at uOGInfosIndex=" + uOGInfosIndex);
                    continue;
                }
                for (int unitTypes = 0; unitTypes < uOGInfos[uOGInfosIndex].types.Length; unitTypes++) {
                    if (uOGInfos[uOGInfosIndex].types[unitTypes] == UnitType.Army) {
                        uOGInfosArmyCount++;
                    } else if (uOGInfos[uOGInfosIndex].types[unitTypes] == UnitType.Navy) {
                        uOGInfosNavyCount++;
                    }
                }
            }

            //Summarize all UOGInfos
            outStr.AppendFormat("{0} Unit Offense Groups used in combat ({0} ({1} Army / {2} Navy) for round {1}:", uOGInfosCount, uOGInfosArmyCount, uOGInfosNavyCount, combatRoundsNum);
            // The log lists every group of the round before any of them is animated.
            for (int uOGInfosIndex = 0; uOGInfosIndex < uOGInfosCount; uOGInfosIndex++) {
                if (uOGInfos[uOGInfosIndex] == null) {
                    Debugger.LogWarning(">> AnimationController >> attackWithArmyAndNavy : uOGInfos[uOGInfosIndex] == null at uOGInfosIndex=" + uOGInfosIndex);
                    continue;
                }
                outStr.AppendFormat("\n\n Group {0} - ID {1}", uOGInfosIndex, uOGInfos[uOGInfosIndex].id);

                outStr.AppendFormat("\n ........ Initial Army {0} / Moral {1} - Navy {2} / Moral {3}", uOGInfos[uOGInfosIndex].lifepointsInitial(UnitType.Army), uOGInfos[uOGInfosIndex].moralInitial(UnitType.Army),
                                                                                                  uOGInfos[uOGInfosIndex].lifepointsInitial(UnitType.Navy), uOGInfos[uOGInfosIndex].moralInitial(UnitType.Navy));
                outStr.AppendFormat("\n ........ TOTAL Lost Army {0} / Moral {1} - Navy {2} / Moral {3}", uOGInfos[uOGInfosIndex].lifepointsLost(UnitType.Army), uOGInfos[uOGInfosIndex].moralLost(UnitType.Army),
                                                                                                  uOGInfos[uOGInfosIndex].lifepointsLost(UnitType.Navy), uOGInfos[uOGInfosIndex].moralLost(UnitType.Navy));
                outStr.AppendFormat("\n ................ Lost In Attack Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsLostInAttack(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsLostInAttack(UnitType.Navy));
                outStr.AppendFormat("\n ................ Lost In Defense Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsLostInDefense(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsLostInDefense(UnitType.Navy));

                outStr.AppendFormat("\n ........ TOTAL Killed by Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].unitKilled(UnitType.Army), uOGInfos[uOGInfosIndex].unitKilled(UnitType.Navy));
                outStr.AppendFormat("\n ................ Killed In Attack by Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].unitKilledInAttack(UnitType.Army), uOGInfos[uOGInfosIndex].unitKilledInAttack(UnitType.Navy));
                outStr.AppendFormat("\n ................ Killed In Defense by Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].unitKilledInDefense(UnitType.Army), uOGInfos[uOGInfosIndex].unitKilledInDefense(UnitType.Navy));

                outStr.AppendFormat("\n ........ Retreated Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsRetreated(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsRetreated(UnitType.Navy));
                outStr.AppendFormat("\n ........ Colony Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsInColony(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsInColony(UnitType.Navy));
                outStr.AppendFormat("\n ........ MIA Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsLostMIA(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsLostMIA(UnitType.Navy));
            }
            Debugger.Log(outStr.ToString());
            outStr.Length = 0;

            //Launch individual combat animation for each UOG in current round
            for (int uOGInfosIndex = 0; uOGInfosIndex < uOGInfosCount; uOGInfosIndex++) {
                // Each group is played separately, in array order, and null entries are skipped
                // with a warning.
                if (uOGInfos[uOGInfosIndex] == null) {
                    Debugger.LogWarning(">> AnimationController >> attackWithArmyAndNavy : uOGInfos[uOGInfosIndex] == null at uOGInfosIndex=" + uOGInfosIndex);
                    continue;
                }

                //Log current UOG
                outStr.AppendLine(string.Format("{0} Unit Offense Groups used in combat ({0} ({1} Army / {2} Navy) for round {1}:", uOGInfosCount, uOGInfosArmyCount, uOGInfosNavyCount, combatRoundsNum));
                outStr.AppendFormat("\n Execute UOG {0} (id={1}", uOGInfosIndex, uOGInfos[uOGInfosIndex].id);

                //Display all round usage for this UOG
                int[] presenceRounds = battleStats.unitOffenseGroupPresenceRounds(uOGInfos[uOGInfosIndex].id);
                outStr.AppendFormat("\n (prÃ©sence aux rounds : ");
                for (int j = 0; j < presenceRounds.Length; j++) {
                    outStr.AppendFormat(presenceRounds[j] + ",");
                }
                outStr.AppendFormat(")");

                outStr.AppendFormat("\n\n Group {0}/{2} (ID {1})", uOGInfosIndex, uOGInfos[uOGInfosIndex].id, uOGInfosCount);
                outStr.AppendFormat("\n ........ Initial Army {0} / Moral {1} - Navy {2} / Moral {3}", uOGInfos[uOGInfosIndex].lifepointsInitial(UnitType.Army), uOGInfos[uOGInfosIndex].moralInitial(UnitType.Army),
                                                                                                  uOGInfos[uOGInfosIndex].lifepointsInitial(UnitType.Navy), uOGInfos[uOGInfosIndex].moralInitial(UnitType.Navy));
                outStr.AppendFormat("\n ........ TOTAL Lost Army {0} / Moral {1} - Navy {2} / Moral {3}", uOGInfos[uOGInfosIndex].lifepointsLost(UnitType.Army), uOGInfos[uOGInfosIndex].moralLost(UnitType.Army),
                                                                                                  uOGInfos[uOGInfosIndex].lifepointsLost(UnitType.Navy), uOGInfos[uOGInfosIndex].moralLost(UnitType.Navy));
                outStr.AppendFormat("\n ................ Lost In Attack Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsLostInAttack(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsLostInAttack(UnitType.Navy));
                outStr.AppendFormat("\n ................ Lost In Defense Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsLostInDefense(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsLostInDefense(UnitType.Navy));

                outStr.AppendFormat("\n ........ TOTAL Killed by Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].unitKilled(UnitType.Army), uOGInfos[uOGInfosIndex].unitKilled(UnitType.Navy));
                outStr.AppendFormat("\n ................ Killed In Attack by Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].unitKilledInAttack(UnitType.Army), uOGInfos[uOGInfosIndex].unitKilledInAttack(UnitType.Navy));
                outStr.AppendFormat("\n ................ Killed In Defense by Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].unitKilledInDefense(UnitType.Army), uOGInfos[uOGInfosIndex].unitKilledInDefense(UnitType.Navy));

                outStr.AppendFormat("\n ........ Retreated Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsRetreated(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsRetreated(UnitType.Navy));
                outStr.AppendFormat("\n ........ Colony Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsInColony(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsInColony(UnitType.Navy));
                outStr.AppendFormat("\n ........ MIA Army {0} - Navy {1}", uOGInfos[uOGInfosIndex].lifepointsLostMIA(UnitType.Army), uOGInfos[uOGInfosIndex].lifepointsLostMIA(UnitType.Navy));


                //Get total value
                UnitOffenseGroupInfos attackerUOGInfos = uOGInfos[uOGInfosIndex];
                // The attacker side comes from the group, the defender side from the attacked
                // region and the round's recorded defender nation.
                originAttackerRegionId = attackerUOGInfos.fromRegionId;
                originAttackerNationId = attackerUOGInfos.fromNationId;
                originDefenderRegionId = regionAttacked;
                originDefenderNationId = battleStats.defenderRegionNationForRound(combatRoundsNum);
                // The winner is decided from the battle as a whole, not per group. The attacker
                // wins only if attackerWonLastBattle is true and defenderWonLastBattle is false;
                // any other combination, including both true, counts as a defender win.
                NationId winningNation = (battleStats.attackerWonLastBattle() && battleStats.defenderWonLastBattle() == false) ? originAttackerNationId : originDefenderNationId;
                NationId losingNation = (battleStats.attackerWonLastBattle() && battleStats.defenderWonLastBattle() == false) ? originDefenderNationId : originAttackerNationId;
                // The nation the attacked region shows once the battle is over; it is used to
                // restore the region's colour after the highlight.
                finalDefenderNationId = (winningNation == originAttackerNationId) ? originAttackerNationId : originDefenderNationId;

                //Start animations phase
                Player attackerPlayer = GameController.Instance.players.playerForNation(originAttackerNationId);
                // A nation with no player is treated as Disabled, which every test below reads as
                // not human.
                PlayerType attackerPlayerType = PlayerType.Disabled ; if (attackerPlayer== null) { } else { attackerPlayerType = attackerPlayer.playerType;}
                Player defenderPlayer = GameController.Instance.players.playerForNation(originDefenderNationId);
                PlayerType defenderPlayerType = PlayerType.Disabled; if (defenderPlayer== null) { } else { defenderPlayerType = defenderPlayer.playerType;}
                // viewForRegion returns an array; the first view of each region is used.
                RegionView attackerRegionView = GameController.Instance.regions.viewForRegion(originAttackerRegionId.toRegion())[0];
                RegionView defenderRegionView = GameController.Instance.regions.viewForRegion(regionAttacked.toRegion())[0];
                // The permanent unit anchors of both regions are hidden, so only the temporary
                // clones created below are seen during the fight.
                RegionAnchorUnitView anchorAttackerArmyView = AnimationUtils.findAnchorUnitWithType(UnitType.Army, attackerRegionView.transform) as RegionAnchorUnitView;
                if (anchorAttackerArmyView != null) {
                    showAnchorView(anchorAttackerArmyView, false);
                }
                RegionAnchorUnitView anchorDefenderArmyView = AnimationUtils.findAnchorUnitWithType(UnitType.Army, defenderRegionView.transform) as RegionAnchorUnitView;
                if (anchorDefenderArmyView != null) {
                    showAnchorView(anchorDefenderArmyView, false);
                }
                RegionAnchorUnitView anchorAttackerNavyView = AnimationUtils.findAnchorUnitWithType(UnitType.Navy, attackerRegionView.transform) as RegionAnchorUnitView;
                if (anchorAttackerNavyView != null) {
                    showAnchorView(anchorAttackerNavyView, false);
                }
                RegionAnchorUnitView anchorDefenderNavyView = AnimationUtils.findAnchorUnitWithType(UnitType.Navy, defenderRegionView.transform) as RegionAnchorUnitView;
                if (anchorDefenderNavyView != null) {
                    showAnchorView(anchorDefenderNavyView, false);
                }

                outStr.AppendFormat("\n\nFOR ROUND {0}", combatRoundsNum);

                //Get Total Points                
                uint attackerArmyTotalLifePointsLost = battleStats.totalAttackerUnitLost(UnitType.Army);
                // Totals for the whole battle across all rounds.
                uint attackerNavyTotalLifePointsLost = battleStats.totalAttackerUnitLost(UnitType.Navy);
                uint defenderArmyTotalLifePointsLost = battleStats.totalDefenderUnitLost(UnitType.Army);
                uint defenderNavyTotalLifePointsLost = battleStats.totalDefenderUnitLost(UnitType.Navy);
                //Get Round Points
                uint initialArmyAttackerUnitLifePointsForRound = battleStats.initialAttackerUnitForRound(UnitType.Army, combatRoundsNum);
                // Values for this round alone, across all groups.
                uint initialNavyAttackerUnitLifePointsForRound = battleStats.initialAttackerUnitForRound(UnitType.Navy, combatRoundsNum);
                uint initialArmyAttackerUnitMoralForRound = battleStats.initialAttackerMoralForRound(UnitType.Army, combatRoundsNum);
                uint initialNavyAttackerUnitMoralForRound = battleStats.initialAttackerMoralForRound(UnitType.Navy, combatRoundsNum);
                uint initialArmyDefenderUnitLifePointsForRound = battleStats.initialDefenderUnitForRound(UnitType.Army, combatRoundsNum);
                uint initialNavyDefenderUnitLifePointsForRound = battleStats.initialDefenderUnitForRound(UnitType.Navy, combatRoundsNum);
                uint initialArmyDefenderUnitMoralForRound = battleStats.initialDefenderMoralForRound(UnitType.Army, combatRoundsNum);
                uint initialNavyDefenderUnitMoralForRound = battleStats.initialDefenderMoralForRound(UnitType.Navy, combatRoundsNum);
                //Get Lost Points For Round
                uint attackerArmyLifePointsLostForRound = battleStats.attackerUnitLostForRound(UnitType.Army, combatRoundsNum);
                uint attackerNavyLifePointsLostForRound = battleStats.attackerUnitLostForRound(UnitType.Navy, combatRoundsNum);
                uint defenderArmyLifePointsLostForRound = battleStats.defenderUnitLostForRound(UnitType.Army, combatRoundsNum);
                uint defenderNavyLifePointsLostForRound = battleStats.defenderUnitLostForRound(UnitType.Navy, combatRoundsNum);
                uint attackerArmyMoralLostForRound = battleStats.attackerMoralLostForRound(UnitType.Army, combatRoundsNum);
                uint defenderArmyMoralLostForRound = battleStats.defenderMoralLostForRound(UnitType.Army, combatRoundsNum);
                uint attackerNavyMoralLostForRound = battleStats.attackerMoralLostForRound(UnitType.Navy, combatRoundsNum);
                uint defenderNavyMoralLostForRound = battleStats.defenderMoralLostForRound(UnitType.Navy, combatRoundsNum);
                //Get Total Points For Round
                uint attackerArmyTotalLifePointsLostForRound = battlefieldRoundStats.totalAttackerUnitLost(UnitType.Army);
                uint attackerNavyTotalLifePointsLostForRound = battlefieldRoundStats.totalAttackerUnitLost(UnitType.Navy);
                uint defenderArmyTotalLifePointsLostForRound = battlefieldRoundStats.totalDefenderUnitLost(UnitType.Army);
                uint defenderNavyTotalLifePointsLostForRound = battlefieldRoundStats.totalDefenderUnitLost(UnitType.Navy);
                //Get Remaining
                uint attackerArmyRemainingLifeForRound = initialArmyAttackerUnitLifePointsForRound - attackerArmyLifePointsLostForRound;
                // These are unsigned subtractions.
                uint attackerNavyRemainingLifeForRound = initialNavyAttackerUnitLifePointsForRound - attackerNavyLifePointsLostForRound;
                uint defenderArmyRemainingLifeForRound = initialArmyDefenderUnitLifePointsForRound - defenderArmyLifePointsLostForRound;
                uint defenderNavyRemainingLifeForRound = initialNavyDefenderUnitLifePointsForRound - defenderNavyLifePointsLostForRound;
                uint attackerArmyRemainingMoralForRound = initialArmyAttackerUnitMoralForRound - attackerArmyMoralLostForRound;
                uint attackerNavyRemainingMoralForRound = initialNavyAttackerUnitMoralForRound - attackerNavyMoralLostForRound;
                uint defenderArmyRemainingMoralForRound = initialArmyDefenderUnitMoralForRound - defenderArmyMoralLostForRound;
                uint defenderNavyRemainingMoralForRound = initialNavyDefenderUnitMoralForRound - defenderNavyMoralLostForRound;
                //Get Attack/Defense Points For Round
                uint attackerArmyTotalInAttack = battleStats.totalInitialAttackerUnitForRound(UnitType.Army, combatRoundsNum);
                uint attackerNavyTotalInAttack = battleStats.totalInitialAttackerUnitForRound(UnitType.Navy, combatRoundsNum);
                uint defenderArmyTotalInDefense = battlefieldRoundStats.totalInDefense(UnitType.Army);
                uint defenderNavyTotalInDefense = battlefieldRoundStats.totalInDefense(UnitType.Navy);
                uint totalStillAliveForRoundAttackerArmy = battleStats.totalStillAliveAttackerUnitForRound(UnitType.Army, combatRoundsNum);
                uint totalStillAliveForRoundAttackerNavy = battleStats.totalStillAliveAttackerUnitForRound(UnitType.Navy, combatRoundsNum);

                //XXXByUOG = Unit Offensive Group
                //Get Initial Points for UOG
                uint initialArmyAttackerUnitLifePointsByUOG = attackerUOGInfos.lifepointsInitial(UnitType.Army);
                uint initialNavyAttackerUnitLifePointsByUOG = attackerUOGInfos.lifepointsInitial(UnitType.Navy);
                uint initialArmyAttackerUnitMoralByUOG = attackerUOGInfos.moralInitial(UnitType.Army);
                uint initialNavyAttackerUnitMoralByUOG = attackerUOGInfos.moralInitial(UnitType.Navy);
                uint initialArmyDefenderUnitLifePointsByUOG = battleStats.initialDefenderUnitForRound(UnitType.Army, combatRoundsNum);
                uint initialNavyDefenderUnitLifePointsByUOG = battleStats.initialDefenderUnitForRound(UnitType.Navy, combatRoundsNum);
                uint initialArmyDefenderUnitMoralByUOG = battleStats.initialDefenderMoralForRound(UnitType.Army, combatRoundsNum);
                uint initialNavyDefenderUnitMoralByUOG = battleStats.initialDefenderMoralForRound(UnitType.Navy, combatRoundsNum);
                //Get Lost Points for UOG
                uint attackerArmyLifePointsLostRawByUOG = attackerUOGInfos.lifepointsLost(UnitType.Army);
                uint attackerNavyLifePointsLostRawByUOG = attackerUOGInfos.lifepointsLost(UnitType.Navy);
                uint attackerArmyLifePointsLostInAttackByUOG = attackerUOGInfos.lifepointsLostInAttack(UnitType.Army);
                uint attackerNavyLifePointsLostInAttackByUOG = attackerUOGInfos.lifepointsLostInAttack(UnitType.Navy);
                uint attackerArmyLifePointsLostInDefenseByUOG = attackerUOGInfos.lifepointsLostInDefense(UnitType.Army);
                uint attackerNavyLifePointsLostInDefenseByUOG = attackerUOGInfos.lifepointsLostInDefense(UnitType.Navy);
                // The defender's losses attributable to this group are the units the group killed.
                uint defenderArmyLifePointsLostRawByUOG = attackerUOGInfos.unitKilled(UnitType.Army);
                uint defenderNavyLifePointsLostRawByUOG = attackerUOGInfos.unitKilled(UnitType.Navy);
                uint defenderArmyLifePointsLostInAttackByUOG = attackerUOGInfos.unitKilledInAttack(UnitType.Army);
                uint defenderNavyLifePointsLostInAttackByUOG = attackerUOGInfos.unitKilledInAttack(UnitType.Navy);
                uint defenderArmyLifePointsLostInDefenseByUOG = attackerUOGInfos.unitKilledInDefense(UnitType.Army);
                uint defenderNavyLifePointsLostInDefenseByUOG = attackerUOGInfos.unitKilledInDefense(UnitType.Navy);
                uint attackerArmyMoralLostByUOG = attackerUOGInfos.moralLost(UnitType.Army);
                uint attackerNavyMoralLostByUOG = attackerUOGInfos.moralLost(UnitType.Navy);
                uint defenderArmyMoralLostByUOG = battleStats.defenderMoralLostForRound(UnitType.Army, combatRoundsNum);
                uint defenderNavyMoralLostByUOG = battleStats.defenderMoralLostForRound(UnitType.Navy, combatRoundsNum);

                //=======================================================================================
                //Use UnitOffenseStats or RoundStats
                bool useUOGStats = true;
                // Each of these values is first chosen through useUOGStats and then reassigned on
                // the next line to the round-wide figure. So initial life and morale, attacker
                // losses in attack, and defender army losses in defense come from the round, while
                // the other values come from the group.
                uint initialArmyAttackerUnitLifePoints = (useUOGStats) ? (initialArmyAttackerUnitLifePointsByUOG) : (initialArmyAttackerUnitLifePointsForRound);
                initialArmyAttackerUnitLifePoints = initialArmyAttackerUnitLifePointsForRound;
                uint initialNavyAttackerUnitLifePoints = (useUOGStats) ? (initialNavyAttackerUnitLifePointsByUOG) : (initialNavyAttackerUnitLifePointsForRound);
                initialNavyAttackerUnitLifePoints = initialNavyAttackerUnitLifePointsForRound;
                uint initialArmyAttackerUnitMoral = (useUOGStats) ? (initialArmyAttackerUnitMoralByUOG) : (initialArmyAttackerUnitMoralForRound);
                initialArmyAttackerUnitMoral = initialArmyAttackerUnitMoralForRound;
                // A zero initial morale is raised to 1 after a warning. The retreat test below,
                // lost morale >= initial morale, then needs at least one point of lost morale.
                if (initialArmyAttackerUnitMoral == 0) {
                    Debugger.LogWarning("initialArmyAttackerUnitMoral==0, BattleStats log:" + battleStats.log()); initialArmyAttackerUnitMoral = 1;
                }
                uint initialNavyAttackerUnitMoral = (useUOGStats) ? (initialNavyAttackerUnitMoralByUOG) : (initialNavyAttackerUnitMoralForRound);
                initialNavyAttackerUnitMoral = initialNavyAttackerUnitMoralForRound;

                uint initialArmyDefenderUnitLifePoints = (useUOGStats) ? (initialArmyDefenderUnitLifePointsByUOG) : (initialArmyDefenderUnitLifePointsForRound);
                initialArmyDefenderUnitLifePoints = initialArmyDefenderUnitLifePointsForRound;
                uint initialNavyDefenderUnitLifePoints = (useUOGStats) ? (initialNavyDefenderUnitLifePointsByUOG) : (initialNavyDefenderUnitLifePointsForRound);
                initialNavyDefenderUnitLifePoints = initialNavyDefenderUnitLifePointsForRound;
                uint initialArmyDefenderUnitMoral = (useUOGStats) ? (initialArmyDefenderUnitMoralByUOG) : (initialArmyDefenderUnitMoralForRound);
                initialArmyDefenderUnitMoral = initialArmyDefenderUnitMoralForRound;
                if (initialArmyDefenderUnitMoral == 0) { Debugger.LogWarning("initialArmyDefenderUnitMoral==0, BattleStats log:" + battleStats.log()); initialArmyDefenderUnitMoral = 1; }
                uint initialNavyDefenderUnitMoral = (useUOGStats) ? (initialNavyDefenderUnitMoralByUOG) : (initialNavyDefenderUnitMoralForRound);
                initialNavyDefenderUnitMoral = initialNavyDefenderUnitMoralForRound;

                // The attacker's total raw losses come from the group, as long as useUOGStats
                // holds.
                uint attackerArmyLifePointsLostRaw = (useUOGStats) ? (attackerArmyLifePointsLostRawByUOG) : (attackerArmyLifePointsLostForRound);
                uint attackerNavyLifePointsLostRaw = (useUOGStats) ? (attackerNavyLifePointsLostRawByUOG) : (attackerNavyLifePointsLostForRound);

                //Attacker losses in attack use the round values
                uint attackerArmyLifePointsLostInAttack = (useUOGStats) ? (attackerArmyLifePointsLostInAttackByUOG) : (attackerArmyLifePointsLostForRound);
                attackerArmyLifePointsLostInAttack = attackerArmyLifePointsLostForRound;
                uint attackerNavyLifePointsLostInAttack = (useUOGStats) ? (attackerNavyLifePointsLostInAttackByUOG) : (attackerNavyLifePointsLostForRound);
                attackerNavyLifePointsLostInAttack = attackerNavyLifePointsLostForRound;
                uint attackerArmyLifePointsLostInDefense = (useUOGStats) ? (attackerArmyLifePointsLostInDefenseByUOG) : (attackerArmyLifePointsLostForRound);
                uint attackerNavyLifePointsLostInDefense = (useUOGStats) ? (attackerNavyLifePointsLostInDefenseByUOG) : (attackerNavyLifePointsLostForRound);

                uint defenderArmyLifePointsLostInAttack = (useUOGStats) ? (defenderArmyLifePointsLostInAttackByUOG) : (defenderArmyLifePointsLostForRound);
                uint defenderNavyLifePointsLostInAttack = (useUOGStats) ? (defenderNavyLifePointsLostInAttackByUOG) : (defenderNavyLifePointsLostForRound);
                uint defenderArmyLifePointsLostInDefense = (useUOGStats) ? (defenderArmyLifePointsLostInDefenseByUOG) : (defenderArmyLifePointsLostForRound);
                defenderArmyLifePointsLostInDefense = defenderArmyLifePointsLostForRound;
                uint defenderNavyLifePointsLostInDefense = (useUOGStats) ? (defenderNavyLifePointsLostInDefenseByUOG) : (defenderNavyLifePointsLostForRound);


                //Consolidated lost value for UOG in UOG group
                uint attackerArmyLifePointsLost = (uint)((attackerUOGInfos.invasion == true) ? (Mathf.Max(0, ((float)attackerArmyLifePointsLostInAttack / uOGInfosArmyCount))) : (((uint)(Mathf.Clamp(((float)attackerArmyLifePointsLostInAttack / uOGInfosArmyCount), 0, attackerArmyTotalLifePointsLostForRound)))));
                uint attackerNavyLifePointsLost = (uint)((attackerUOGInfos.invasion == true) ? (Mathf.Max(0, ((float)attackerNavyLifePointsLostInAttack / uOGInfosNavyCount))) : (((uint)(Mathf.Clamp(((float)attackerNavyLifePointsLostInAttack / uOGInfosNavyCount), 0, attackerNavyTotalLifePointsLostForRound)))));

                //Defender losses are clamped to the round totals
                uint defenderArmyLifePointsLost = (uint)Mathf.Clamp(defenderArmyLifePointsLostInAttack, 0, defenderArmyTotalLifePointsLostForRound);
                uint defenderNavyLifePointsLost = (uint)Mathf.Clamp(defenderNavyLifePointsLostInAttack, 0, defenderNavyTotalLifePointsLostForRound);

                // Attacker morale loss comes from the group; defender morale loss is the round
                // value already placed in the ByUOG variables.
                uint attackerArmyMoralLost = (useUOGStats) ? (attackerArmyMoralLostByUOG) : (attackerArmyMoralLostForRound);
                uint attackerNavyMoralLost =  (useUOGStats) ? (attackerNavyMoralLostByUOG) : (attackerNavyMoralLostForRound);
                uint defenderArmyMoralLost =  (useUOGStats) ? (defenderArmyMoralLostByUOG) : (defenderArmyMoralLostForRound);
                uint defenderNavyMoralLost = (useUOGStats) ? (defenderNavyMoralLostByUOG) : (defenderNavyMoralLostForRound);

                //Consolidated remaining value for UOG
                uint attackerArmyRemainingLifeInAttack = initialArmyAttackerUnitLifePoints - attackerArmyLifePointsLostInAttack;
                uint attackerNavyRemainingLifeInAttack = initialNavyAttackerUnitLifePoints - attackerNavyLifePointsLostInAttack;
                uint defenderArmyRemainingLifeInAttack = initialArmyDefenderUnitLifePoints - defenderArmyLifePointsLostInAttack;
                uint defenderNavyRemainingLifeInAttack = initialNavyDefenderUnitLifePoints - defenderNavyLifePointsLostInAttack;
                uint attackerArmyRemainingLifeInDefense = initialArmyAttackerUnitLifePoints - attackerArmyLifePointsLostInDefense;
                uint attackerNavyRemainingLifeInDefense = initialNavyAttackerUnitLifePoints - attackerNavyLifePointsLostInDefense;
                uint defenderArmyRemainingLifeInDefense = initialArmyDefenderUnitLifePoints - defenderArmyLifePointsLostInDefense;
                uint defenderNavyRemainingLifeInDefense = initialNavyDefenderUnitLifePoints - defenderNavyLifePointsLostInDefense;
				// An unsigned subtraction wraps around when the loss exceeds the initial value.
				// The wrapped result is then larger than the initial value, which the next line
				// detects and resets to 0. Example: initial 5 and loss 8 give 4294967293, which
				// becomes 0.
				uint attackerArmyRemainingLife = initialArmyAttackerUnitLifePoints - attackerArmyLifePointsLost;
                if (attackerArmyRemainingLife > initialArmyAttackerUnitLifePoints) { Debugger.LogWarning("attackerArmyRemainingLife>initialArmyAttackerUnitLifePoints, BattleStats log:" + battleStats.log()); attackerArmyRemainingLife = 0; }
                uint attackerNavyRemainingLife = initialNavyAttackerUnitLifePoints - attackerNavyLifePointsLost;
                if (attackerNavyRemainingLife > initialNavyAttackerUnitLifePoints) { Debugger.LogWarning("attackerNavyRemainingLife>initialNavyAttackerUnitLifePoints, BattleStats log:" + battleStats.log()); attackerNavyRemainingLife = 0; }
                uint defenderArmyRemainingLife = initialArmyDefenderUnitLifePoints - defenderArmyLifePointsLost;
                if (defenderArmyRemainingLife > initialArmyDefenderUnitLifePoints) { Debugger.LogWarning("defenderArmyRemainingLife>initialArmyDefenderUnitLifePoints, BattleStats log:" + battleStats.log()); defenderArmyRemainingLife = 0; }
                uint defenderNavyRemainingLife = initialNavyDefenderUnitLifePoints - defenderNavyLifePointsLost;
                if (defenderNavyRemainingLife > initialNavyDefenderUnitLifePoints) { Debugger.LogWarning("defenderNavyRemainingLife>initialNavyDefenderUnitLifePoints, BattleStats log:" + battleStats.log()); defenderNavyRemainingLife = 0; }
                uint attackerArmyRemainingMoral = initialArmyAttackerUnitMoral - attackerArmyMoralLost;
                uint attackerNavyRemainingMoral = initialNavyAttackerUnitMoral - attackerNavyMoralLost;
                uint defenderArmyRemainingMoral = initialArmyDefenderUnitMoral - defenderArmyMoralLost;
                uint defenderNavyRemainingMoral = initialNavyDefenderUnitMoral - defenderNavyMoralLost;

                //Summary
                outStr.AppendFormat("\n\nResume :\nAttacker Army {0}->{1}(-{2})\t& Navy {3}->{4}(-{5})", initialArmyAttackerUnitLifePoints, attackerArmyRemainingLife, attackerArmyLifePointsLost, initialNavyAttackerUnitLifePoints, attackerNavyRemainingLife, attackerNavyLifePointsLost);
                outStr.AppendFormat("\nVS\t:\nDefender Army {0}->{1}(-{2})\t& Navy {3}->{4}(-{5})", initialArmyDefenderUnitLifePoints, defenderArmyRemainingLife, defenderArmyLifePointsLost, initialNavyDefenderUnitLifePoints, defenderNavyRemainingLife, defenderNavyLifePointsLost);
                outStr.AppendFormat("\n\nVictory to:\t{0}", ((battleStats.attackerWonLastBattle() && battleStats.defenderWonLastBattle() == false) ? "Attacker" : "Defender"));
                outStr.AppendFormat("\n\noriginAttackerNationId:\t{0}\tVS\toriginDefenderNationId:\t{1}\nwinningNation:\t{2}\tVS\tlosingNation:\t{3}", originAttackerNationId.toNation().nameM, originDefenderNationId.toNation().nameM, winningNation.toNation().nameM, losingNation.toNation().nameM);
                
                //Check FightType
                bool invasion = attackerUOGInfos.invasion;
                // A naval fight happens when the defended region has a port and both sides bring
                // navy. It also happens when the attacker brings both navy and army against a
                // defending army, which is the seaborne assault case.
                bool navalFight = ((defenderRegionView.region.port && (initialNavyDefenderUnitLifePoints > 0) && initialNavyAttackerUnitLifePoints > 0) || ((initialNavyAttackerUnitLifePoints > 0) && (initialArmyAttackerUnitLifePoints > 0) && (initialArmyDefenderUnitLifePoints > 0)));
                // A ground fight needs an army on both sides. For an invasion it also needs the
                // defender navy to be gone first, that is remaining navy life of 0.
                bool groundFight = (initialArmyDefenderUnitLifePoints > 0 && initialArmyAttackerUnitLifePoints > 0 && (invasion == false || (invasion == true && defenderNavyRemainingLife == 0)));

                //Check animation flags
                bool enableOriginRegionUnitLifePoints = (GameController.Instance.players.nbHumanPlayers == 1 && ((attackerPlayerType == PlayerType.Human && Preferences.enableSinglePlayerUnitLifePointsAnimations == true) || (attackerPlayerType != PlayerType.Human && Preferences.enableAIUnitLifePointsAnimations == true))) || (GameController.Instance.players.nbHumanPlayers != 1 && (attackerPlayerType != PlayerType.Human && Preferences.enableAIUnitLifePointsAnimations == true));
                // The defender's counterpart, which also has a multiplayer preference for a human
                // defender in games without exactly one human.
                bool enableDestinationRegionUnitLifePoints = (GameController.Instance.players.nbHumanPlayers == 1 && ((defenderPlayerType == PlayerType.Human && Preferences.enableSinglePlayerUnitLifePointsAnimations == true) || (defenderPlayerType != PlayerType.Human && Preferences.enableAIUnitLifePointsAnimations == true))) || (GameController.Instance.players.nbHumanPlayers != 1 && ((defenderPlayerType == PlayerType.Human && Preferences.enableMultiPlayerUnitLifePointsAnimations == true) || (defenderPlayerType != PlayerType.Human && Preferences.enableAIUnitLifePointsAnimations == true)));
                // Clones of the attacker are shown only in single-human games, when the human
                // attacks a non-human or when the force-offensive preference is on for a human
                // attacker.
                bool enableAttackerUnitsAnimations = (GameController.Instance.players.nbHumanPlayers == 1 && ((attackerPlayerType == PlayerType.Human && defenderPlayerType != PlayerType.Human && Preferences.enableAttackerUnitsAnimations == true) || (attackerPlayerType == PlayerType.Human && Preferences.enableForcePlayerOffensiveAnimations)));
                // Defender volleys follow the same rule as the attacker clones, with their own
                // preference.
                bool enableDefenseFireAnimations = (GameController.Instance.players.nbHumanPlayers == 1 && ((attackerPlayerType == PlayerType.Human && defenderPlayerType != PlayerType.Human && Preferences.enableDefenseFireAnimations == true) || (attackerPlayerType == PlayerType.Human && Preferences.enableForcePlayerOffensiveAnimations)));
                bool enableRetreatingFlagAnimations = Preferences.enableForceRetreatingFlagAnimations || Preferences.enableRetreatingFlagAnimations;
                bool enableAIRetreatingFlagAnimations = Preferences.enableForceRetreatingFlagAnimations || Preferences.enableAIRetreatingFlagAnimations;
                // The force preference shows morale sliders everywhere. Otherwise the morale
                // preference must be on, and either one side is the single human, or the AI
                // preference is on and neither side is human.
                bool enableMoralAnimations = (Preferences.enableForceMoralAnimations == true) || (Preferences.enableMoralAnimations == true && ((GameController.Instance.players.nbHumanPlayers == 1 && (attackerPlayerType == PlayerType.Human || defenderPlayerType == PlayerType.Human)) || (Preferences.enableAIMoralAnimations == true && attackerPlayerType != PlayerType.Human && defenderPlayerType != PlayerType.Human)));
                bool enableGainAndLossVariableAnimations = Preferences.enableGainAndLossVariableAnimations;
                bool enableMoveAttackerArmyOnDefenderGround = Preferences.enableMoveAttackerArmyOnDefenderGround;
                // Port recolouring is limited to single-human games.
                bool enableSeaPortAnimations = GameController.Instance.players.nbHumanPlayers == 1 && Preferences.enableSeaPortColorAnimations;
                bool enableForcePlayerOffensiveAnimations = Preferences.enableForcePlayerOffensiveAnimations;
                bool enableAllCameraZoomAnimations = Preferences.enableAllCameraZoomAnimations;
                // The travel from the attacker's fortification runs only on the first round a
                // group is shown, not when it fights on from the previous round.
                bool enableMoveAttackerTravelAnimations = (sameUOGAliveFromLastRound == false && Preferences.enableMoveAttackerTravelAnimations); 
                bool enableRegionViewHighlight = Preferences.enableRegionViewHighlightAnimations;

				//Force end of attack animation
				bool enableAvoidEmptyCombatAnimations = (Preferences.enableAvoidEmptyCombatAnimations == true) && ((GameController.Instance.players.nbHumanPlayers == 1 && (attackerPlayerType != PlayerType.Human)) || (GameController.Instance.players.nbHumanPlayers != 1));
                // Where the preference applies, the attacker navy is made to fire even with
                // nothing left, and its shots land at once. This covers a naval-only fight, or a
                // fight where defender volleys are hidden and the attacker navy was destroyed.
                bool forceNonEmptyDefenderNavalCombatFightAnimation = enableAvoidEmptyCombatAnimations && (navalFight == true) && ((groundFight == false) || (enableDefenseFireAnimations == false && attackerNavyRemainingLife == 0));
                // The same rule for the attacker army in a ground fight.
                bool forceNonEmptyDefenderGroundCombatFightAnimation = enableAvoidEmptyCombatAnimations && (groundFight == true) && ((navalFight == false) || (enableDefenseFireAnimations == false && attackerArmyRemainingLife == 0));
				
				//Projectile hit animations
				bool enableInstantProjectileHitAnimations = Preferences.enableInstantProjectileHitAnimations;
				
                //Launch round animation
                bool enableAnimation = ((GameController.Instance.players.nbHumanPlayers == 1 && attackerPlayerType == PlayerType.Human && defenderPlayerType == PlayerType.Human) || (enableDefenseFireAnimations) || (enableDefenseFireAnimations == false && (attackerNavyRemainingLife > 0 || attackerArmyRemainingLife > 0)) || (GameController.Instance.players.nbHumanPlayers != 1));
                // The round is animated in every game without exactly one human, in single-human
                // human-versus-human fights, when defender volleys are shown, or when the attacker
                // has any army or navy left. Otherwise only a log line is written.
                if (enableAnimation == true) {
                
                    GameObject regionAttackerFortificationAnchor = null;
                    GameObject regionDefenderFortificationAnchor = null;
                    GameObject regionAttackerPortAnchor = null;
                    GameObject regionDefenderPortAnchor = null;
                    Vector3 finalAttackerNavyPosition = Vector3.zero;
                    Vector3 finalAttackerArmyPosition = Vector3.zero;
                    Vector3 finalDefenderNavyPosition = Vector3.zero;
                    Vector3 finalDefenderArmyPosition = Vector3.zero;
                    Transform finalAttackerNavy = null;
                    Transform finalDefenderNavy = null;
                    Transform finalAttackerArmy = null;
                    Transform finalDefenderArmy = null;

                    // When a human attacks a non-human with attacker clones shown, projectiles
                    // always fly instead of hitting at once.
                    bool forceDisableInstantProjectileHitAnimations = attackerPlayerType == PlayerType.Human && defenderPlayerType != PlayerType.Human && enableAttackerUnitsAnimations;
                    
                    //RegionView impact colors
                    if (enableRegionViewHighlight) {
                    // With the highlight preference, both regions are lerped to their nation
                    // colour plus the selection tint, the attacker only when it is the single
                    // human. Without it, both regions are set at once to their own nation colour.
                    if (GameController.Instance.players.nbHumanPlayers == 1 && attackerPlayerType == PlayerType.Human) {
                        RegionHighlightColor(attackerRegionView, originAttackerNationId, true);
                    }
                    RegionHighlightColor(defenderRegionView, originDefenderNationId, true);
                } else {
                    RegionNationChangeColor(attackerRegionView, originAttackerNationId, originAttackerNationId, true);
                    RegionNationChangeColor(defenderRegionView, originDefenderNationId, originDefenderNationId, true);
                }


                    //RegionAnchor setup
                    regionAttackerFortificationAnchor = attackerRegionView.regionAnchorViewForType(RegionAnchorType.Fortification)[0].gameObject;
                    // A region without a port reuses its fortification anchor for every naval
                    // position read from the port anchor.
                    regionDefenderFortificationAnchor = defenderRegionView.regionAnchorViewForType(RegionAnchorType.Fortification)[0].gameObject;
                    if (attackerRegionView.region.port) {
                        regionAttackerPortAnchor = attackerRegionView.regionAnchorViewForType(RegionAnchorType.Port)[0].gameObject;
                    } else {
                        regionAttackerPortAnchor = regionAttackerFortificationAnchor;
                    }
                    if (defenderRegionView.region.port) {
                        regionDefenderPortAnchor = defenderRegionView.regionAnchorViewForType(RegionAnchorType.Port)[0].gameObject;
                    } else {
                        regionDefenderPortAnchor = regionDefenderFortificationAnchor;
                    }
                    
                    //CameraMove to current fight
                    Vector3 cameraDestinationPosition = regionDefenderFortificationAnchor.transform.position;
                    // The camera moves only on a group's first round. Without attacking navy, or
                    // without a port, it frames the defender's fortification, or the midpoint when
                    // a human attacks an AI. Example: attacker fortification at (0,0) and defender
                    // at (100,0) give D - (D - A) * 0.5 = (50,0). When the army advances onto
                    // defender ground, H = (D - A) * 0.5 + army anchor; with the army anchor at
                    // (10,0), H = (60,0) and the camera goes to D - (D - H) * 0.5 = (80,0).
                    if(sameUOGAliveFromLastRound == false) {	
                        if (initialNavyAttackerUnitLifePoints == 0 || defenderRegionView.region.port == false) {
                            if (GameController.Instance.players.nbHumanPlayers == 1 && attackerPlayerType == PlayerType.Human && defenderPlayerType != PlayerType.Human && enableAttackerUnitsAnimations == true) {
                                if (enableMoveAttackerArmyOnDefenderGround == true) {
                                    Vector3 attackerHalfTravelPosition = (regionDefenderFortificationAnchor.transform.position - regionAttackerFortificationAnchor.transform.position) * 0.5f + anchorAttackerArmyView.transform.position;
                                    cameraDestinationPosition = regionDefenderFortificationAnchor.transform.position - attackerHalfTravelPosition;
                                    cameraDestinationPosition.Scale(new Vector3(0.5f, 0.5f, 0.5f));
                                    cameraDestinationPosition = regionDefenderFortificationAnchor.transform.position - cameraDestinationPosition;
                                } else {
                                    cameraDestinationPosition = regionDefenderFortificationAnchor.transform.position - regionAttackerFortificationAnchor.transform.position;
                                    cameraDestinationPosition.Scale(new Vector3(0.5f, 0.5f, 0.5f));
                                    cameraDestinationPosition = regionDefenderFortificationAnchor.transform.position - cameraDestinationPosition;
                                }
                            } else {
                                cameraDestinationPosition = regionDefenderFortificationAnchor.transform.position;
                            }
                        } else {
                            // A port attacked with navy frames the attacker positions from
                            // SeaMoveView instead. A human attacker gets a point offset from the
                            // port by half of position[1] - position[0]; otherwise the camera goes
                            // to position[1].
                            Vector3[] anchorAttackViewNavyPositions = SeaMoveView.getAttackerPositionAtDestination(defenderRegionView);
                            if (anchorAttackViewNavyPositions == null || anchorAttackViewNavyPositions.Length == 0) {
                                Debugger.LogWarning(">> AnimationController >> attackWithArmyAndNavy : anchorAttackViewNavyPositions == null || anchorAttackViewNavyPositions.Length == 0 (from:SeaMoveView.getAttackerPositionAtDestination(defenderRegionView) defenderRegion :)" + defenderRegionView.region.name + ")");
                            } else {
                                if ((GameController.Instance.players.nbHumanPlayers == 1 && initialNavyAttackerUnitLifePoints > 0 && initialNavyAttackerUnitLifePoints > 0 && attackerPlayerType == PlayerType.Human && defenderPlayerType != PlayerType.Human && enableAttackerUnitsAnimations == true) || (attackerPlayerType == PlayerType.Human && enableForcePlayerOffensiveAnimations)) {
                                    //Play Navy instead of Army attack
                                    cameraDestinationPosition = anchorAttackViewNavyPositions[1] - anchorAttackViewNavyPositions[0];
                                    cameraDestinationPosition.Scale(new Vector3(0.5f, 0.5f, 0.5f));
                                    cameraDestinationPosition = regionDefenderPortAnchor.transform.position - cameraDestinationPosition;
                                } else {
                                    cameraDestinationPosition = anchorAttackViewNavyPositions[1];
                                }
                            }
                        } 

                        //Move Camera
                        yield return StartCoroutine(LerpCameraZoomAndMove(cameraDestinationPosition, attackCameraZoom, mapMoveSpeed));

                        //On retire l'affichage des ports mais pas leur couleur
                        showSeaPortAnchors(false);
                    }

                    //Anchor defender navy destination
                    if (anchorDefenderNavyView != null) {
                        // The defender's navy clone stands at its port anchor and its army clone
                        // at its fortification.
                        finalDefenderNavyPosition = regionDefenderPortAnchor.transform.position;
                    }
                    //Anchor defender army destination
                    if (anchorDefenderArmyView != null) {
                        finalDefenderArmyPosition = regionDefenderFortificationAnchor.transform.position;
                    }                                      

                    //Move animation positions
                    if (initialNavyAttackerUnitLifePoints > 0 && defenderRegionView.region.port) {
                        // When attacking a port with navy, both the attacker navy and its army
                        // start at the first landing position.
                        Vector3[] anchorAttackViewNavyPositions = SeaMoveView.getAttackerPositionAtDestination(defenderRegionView);
                        if (anchorAttackViewNavyPositions == null || anchorAttackViewNavyPositions.Length == 0) {
                            Debugger.LogWarning(">> AnimationController >> attackWithArmyAndNavy : anchorAttackViewNavyPositions == null || anchorAttackViewNavyPositions.Length == 0 (from:SeaMoveView.getAttackerPositionAtDestination(defenderRegionView) defenderRegion :)" + defenderRegionView.region.name + ")");
                        } else {
                            finalAttackerNavyPosition = anchorAttackViewNavyPositions[0];
                            finalAttackerArmyPosition = anchorAttackViewNavyPositions[0];
                        }
                    } else {
                        //Initial Positions
                        if (anchorAttackerNavyView != null) {
                            finalAttackerNavyPosition = regionAttackerPortAnchor.transform.position;
                        }
                        // Otherwise the attacker army stands at its own fortification or, when
                        // advancing onto defender ground, halfway between the two fortifications.
                        if(enableMoveAttackerArmyOnDefenderGround == true) {
                            finalAttackerArmyPosition = (regionDefenderFortificationAnchor.transform.position - regionAttackerFortificationAnchor.transform.position) * 0.5f + regionAttackerFortificationAnchor.transform.position;
                        } else {
                            finalAttackerArmyPosition = regionAttackerFortificationAnchor.transform.position;
                        }
                    }   

                    //Attacker navy present before battle
                    if (anchorAttackerNavyView != null) {
                        // A navy clone is created when either side has navy. It is faded in at
                        // zero duration and then deactivated, so it stays hidden until a fight
                        // step activates it.
                        if (initialNavyAttackerUnitLifePoints > 0 || initialNavyDefenderUnitLifePoints > 0) {
                            // A clone surviving from the previous round is reused instead of being
                            // created again.
                            if (regionAttackerNavyAnchor == null) {
                                regionAttackerNavyAnchor = Instantiate(prefabNavyAnchor);
                                regionAttackerNavyAnchor.transform.parent = _map.camera3D.transform;
                                AnimationUtils.TranslateWithSpecificDepth(regionAttackerNavyAnchor, finalAttackerNavyPosition, navyInstanceDepth);
                                regionAttackerNavyAnchor.transform.localScale = Vector3.one;
                                StartCoroutine(LerpFadeAnchor(regionAttackerNavyAnchor, true, 0));
                                regionAttackerNavyAnchor.SetActive(false);
                            }
                            finalAttackerNavy = regionAttackerNavyAnchor.transform;
                        }
                    }             

                    //Defender navy present before battle
                    if (anchorDefenderNavyView != null) {
                        if (initialNavyAttackerUnitLifePoints > 0 || initialNavyDefenderUnitLifePoints > 0) {
                            if (regionDefenderNavyAnchor == null) {
                                regionDefenderNavyAnchor = Instantiate(prefabNavyAnchor);
                                regionDefenderNavyAnchor.transform.parent = _map.camera3D.transform;
                                AnimationUtils.TranslateWithSpecificDepth(regionDefenderNavyAnchor, finalDefenderNavyPosition, navyInstanceDepth);
                                regionDefenderNavyAnchor.transform.localScale = Vector3.one;
                                StartCoroutine(LerpFadeAnchor(regionDefenderNavyAnchor, true, 0));
                                regionDefenderNavyAnchor.SetActive(false);
                            }
                            finalDefenderNavy = regionDefenderNavyAnchor.transform;
                        }
                    }

                    //Attacker army present before battle
                    if (anchorAttackerArmyView != null) {
                        // The attacker army clone is always prepared when the permanent anchor
                        // exists, even if the army will not fight this round.
                        if (regionAttackerArmyAnchor == null) {
                            regionAttackerArmyAnchor = Instantiate(prefabArmyAnchor);
                            regionAttackerArmyAnchor.transform.parent = _map.camera3D.transform;
                            // Invading troops start at the defender's port, on the ships.
                            // Travelling troops start at their own fortification and walk later.
                            // Otherwise they start at their final position.
                            if (invasion == true) {
                                AnimationUtils.TranslateWithSpecificDepth(regionAttackerArmyAnchor, finalDefenderNavyPosition, armyInstanceDepth);
                            } else if (enableMoveAttackerTravelAnimations) {
                                AnimationUtils.TranslateWithSpecificDepth(regionAttackerArmyAnchor, regionAttackerFortificationAnchor.transform.position, armyInstanceDepth);
                            } else {
                                AnimationUtils.TranslateWithSpecificDepth(regionAttackerArmyAnchor, finalAttackerArmyPosition, armyInstanceDepth);
                            }
                            regionAttackerArmyAnchor.transform.localScale = Vector3.one;
                            StartCoroutine(LerpFadeAnchor(regionAttackerArmyAnchor, true, 0));
                            regionAttackerArmyAnchor.SetActive(false);
                        }
                        finalAttackerArmy = regionAttackerArmyAnchor.transform;
                    }

                    //Defender army present before battle
                    if (anchorDefenderArmyView != null) {
                        if (regionDefenderArmyAnchor == null) {
                            // A fortified region's defender army uses the fortified variant of the
                            // army prefab.
                            regionDefenderArmyAnchor = Instantiate(defenderRegionView.region.fortified ? prefabArmyFortifiedAnchor : prefabArmyAnchor);
                            regionDefenderArmyAnchor.transform.parent = _map.camera3D.transform;
                            AnimationUtils.TranslateWithSpecificDepth(regionDefenderArmyAnchor, finalDefenderArmyPosition, armyInstanceDepth);
                            regionDefenderArmyAnchor.transform.localScale = Vector3.one;
                            StartCoroutine(LerpFadeAnchor(regionDefenderArmyAnchor, true, 0));
                            regionDefenderArmyAnchor.SetActive(false);
                        }
                        finalDefenderArmy = regionDefenderArmyAnchor.transform;
                    }


					// Every playback starts as a last round; the multi-round check at the end of
					// the pass may clear it.
					isLastRound = true;
                    bool animationIsDone = false;
                    // The pass runs once, because animationIsDone is set at its end. Holding Space
                    // when the pass completes replays it with the same values.
                    while (animationIsDone == false || Input.GetKey(KeyCode.Space) == true) {

                        //Attacker and defender navy fight if needed
                        if (navalFight == true) {
                            
                            //Show attacker navy anchor
                            if (enableAttackerUnitsAnimations) {
                                // The attacker fleet appears first and only when attacker clones
                                // are enabled; its sprite is re-enabled in case an earlier fade or
                                // collapse left it disabled.
                                finalAttackerNavy.gameObject.SetActive(true);
                                UISprite anchorSprite = regionAttackerNavyAnchor.GetComponent<UISprite>();
                                if (anchorSprite != null) {
                                    anchorSprite.enabled = true;
                                }
                                RegionAnchorUnitView anchorUnitView = regionAttackerNavyAnchor.GetComponent<RegionAnchorUnitView>();
                                if (anchorUnitView != null) {
                                    //Update flag
                                    anchorUnitView.setFlagForNation(originAttackerNationId.toNation());
                                }
                                //Turn navy view
                                if (enableDefenseFireAnimations == true && finalAttackerNavy != null && finalDefenderNavy != null) {
                                    // Flips the defender fleet clone to face the attacker's final
                                    // position.
                                    lookAtUnit(finalDefenderNavy, finalAttackerNavyPosition);
                                }
                                showUnit(regionAttackerNavyAnchor.GetComponent<RegionAnchorUnitView>());
                                if (enableOriginRegionUnitLifePoints) {
                                    showUnitLifepoints(regionAttackerNavyAnchor, initialNavyAttackerUnitLifePoints);
                                } else {
                                    hideUnitLabel(regionAttackerNavyAnchor);
                                }

                                yield return StartCoroutine(LerpFadeAnchor(regionAttackerNavyAnchor, true, spriteShowSpeed));
                            }

                            //Attack sound
                            if (initialNavyAttackerUnitLifePoints > 0 && initialNavyDefenderUnitLifePoints > 0) { 
                            // Played only when both sides have navy, from whichever fleet is on
                            // screen.
                            MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaAttack, (enableAttackerUnitsAnimations) ? regionAttackerNavyAnchor : regionDefenderNavyAnchor);
                            }

                            //Show defender navy
                            if (initialNavyDefenderUnitLifePoints > 0) {
                                // The exchange of fire below happens only when the defender has
                                // navy.
                                finalDefenderNavy.gameObject.SetActive(true);
                                UISprite anchorSprite = regionDefenderNavyAnchor.GetComponent<UISprite>();
                                if (anchorSprite != null) {
                                    anchorSprite.enabled = true;
                                }
                                RegionAnchorUnitView anchorUnitView = regionDefenderNavyAnchor.GetComponent<RegionAnchorUnitView>();
                                if (anchorUnitView != null) {
                                    //Update flag
                                    anchorUnitView.setFlagForNation(originDefenderNationId.toNation());
                                }
                                //Turn navy
                                if(enableAttackerUnitsAnimations && finalAttackerNavy != null) {
                                    // The defender fleet is turned toward the attacker only when
                                    // an attacker clone exists.
                                    lookAtUnit(finalAttackerNavy, finalDefenderNavyPosition);
                                    showUnit(regionDefenderNavyAnchor.GetComponent<RegionAnchorUnitView>());
                                }                        
                                if (enableDestinationRegionUnitLifePoints) {
                                    showUnitLifepoints(regionDefenderNavyAnchor, initialNavyDefenderUnitLifePoints);
                                } else {
                                    hideUnitLabel(regionDefenderNavyAnchor);
                                }
                                yield return StartCoroutine(LerpFadeAnchor(regionDefenderNavyAnchor, true, spriteShowSpeed));   
                                //Attack sound
                                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaAttack, (enableAttackerUnitsAnimations)?regionAttackerNavyAnchor:regionDefenderNavyAnchor);
                                // A short pause before the defender's volley.
                                yield return new WaitForSeconds(animationStandardWaitTime);

                                //Defender navy fires at attacker navy
                                if (enableDefenseFireAnimations) {
                                    // The burst size comes from the defender's initial navy life.
                                    // Shots land at once only when the defender clone is active,
                                    // instant hits are not forced off, and the preference allows
                                    // them.
                                    yield return StartCoroutine(navyWeaponAnimationBurst(finalDefenderNavy, finalDefenderNavy.position, finalAttackerNavy.position, ((finalDefenderNavy.gameObject.activeSelf) && !(forceDisableInstantProjectileHitAnimations) && enableInstantProjectileHitAnimations), (int)initialNavyDefenderUnitLifePoints));
                                    //Update attacker navy lifePoints after damage
                                    if (regionAttackerNavyAnchor != null) {
                                        UILabel regionNavyAttackUnitCountLabel = regionAttackerNavyAnchor.GetComponent<RegionAnchorUnitView>().unitCount;
                                        if (enableOriginRegionUnitLifePoints) {
                                            // The label shows either the new remaining total or
                                            // just the loss, depending on the flags; both then
                                            // fade back to white.
                                            showUnitTotalLifepointLoss(regionNavyAttackUnitCountLabel, attackerNavyRemainingLife);
                                            yield return StartCoroutine(LerpLabelColor(neutralColor, regionNavyAttackUnitCountLabel, labelSpeed));
                                        } else if (enableGainAndLossVariableAnimations) {
                                            showUnitLifepointLoss(regionNavyAttackUnitCountLabel, attackerNavyLifePointsLost);
                                            playUnitLifePointSound(UnitType.Navy, attackerNavyLifePointsLost, regionAttackerNavyAnchor);
                                            yield return StartCoroutine(LerpLabelColor(neutralColor, regionNavyAttackUnitCountLabel, labelSpeed));
                                        } else {
                                            hideUnitLabel(regionNavyAttackUnitCountLabel);
                                        }
                                    }
                                }
                                //Attacker navy fires at defender navy
                                if (forceNonEmptyDefenderNavalCombatFightAnimation == true || attackerNavyRemainingLife > 0) {
                                    // The attacker fleet fires when forced or when it still has
                                    // life. Its burst size comes from its remaining life, and a
                                    // forced volley always lands at once.
                                    bool instantProjectileHit = (forceNonEmptyDefenderNavalCombatFightAnimation == true) || ((finalAttackerNavy.gameObject.activeSelf) && !(forceDisableInstantProjectileHitAnimations) && enableInstantProjectileHitAnimations);
                                    yield return StartCoroutine(navyWeaponAnimationBurst(finalAttackerNavy, finalAttackerNavyPosition, finalDefenderNavy.position, instantProjectileHit, (int)attackerNavyRemainingLife));
                                    //Update defender navy lifePoints after damage
                                    UILabel regionNavyDefenseUnitCountLabel = regionDefenderNavyAnchor.GetComponent<RegionAnchorUnitView>().unitCount;
                                    if (enableDestinationRegionUnitLifePoints) {
                                        showUnitTotalLifepointLoss(regionNavyDefenseUnitCountLabel, defenderNavyRemainingLife);
                                        yield return StartCoroutine(LerpLabelColor(neutralColor, regionNavyDefenseUnitCountLabel, labelSpeed));
                                    } else if (enableGainAndLossVariableAnimations) {
                                        showUnitLifepointLoss(regionNavyDefenseUnitCountLabel, defenderNavyLifePointsLost);
                                        playUnitLifePointSound(UnitType.Navy, defenderNavyLifePointsLost, regionDefenderNavyAnchor);
                                        yield return StartCoroutine(LerpLabelColor(neutralColor, regionNavyDefenseUnitCountLabel, labelSpeed));
                                    } else {
                                        hideUnitLabel(regionNavyDefenseUnitCountLabel);
                                    }

                                    //Impact / Explosion
                                    if (defenderNavyRemainingLife <= 0) {
                                        // The values are unsigned, so <= 0 means exactly 0. A
                                        // bottom pivot with target scale (1,0) flattens the clone
                                        // toward its lower edge. Holding the debug key skips the
                                        // collapse, so the clone stays visible.
                                        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaCombatLost, regionDefenderNavyAnchor);
                                        if (Input.GetKey(Preferences.debugKeyCode) == false) {
                                            yield return StartCoroutine(LerpScaleAnchor(regionDefenderNavyAnchor, Vector2.one, new Vector2(1, 0), UIWidget.Pivot.Bottom, spriteScaleSpeed)); //Vertical scale down
                                        }
                                    }
                                } else {
                                    // A destroyed attacker fleet plays the defeat sound and
                                    // collapses the same way instead of firing.
                                    MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_SeaCombatLost, (enableAttackerUnitsAnimations) ? regionAttackerNavyAnchor : regionDefenderNavyAnchor);
                                    if (Input.GetKey(Preferences.debugKeyCode) == false) {
                                        yield return StartCoroutine(LerpScaleAnchor(regionAttackerNavyAnchor, Vector2.one, new Vector2(1, 0), UIWidget.Pivot.Bottom, spriteScaleSpeed)); //Vertical scale down
                                    }
                                }
                                
                            } 

                            //Attacker navy moves to defender port
                            if (defenderNavyRemainingLife <= 0 && invasion == true && groundFight == true && enableMoveAttackerTravelAnimations) {
                                // In an invasion, once the defending fleet is gone, the attacker
                                // fleet sails into the port before the landing fight.
                                yield return StartCoroutine(LerpPos(regionAttackerNavyAnchor, finalDefenderNavyPosition, navyInstanceDepth, spriteMoveSpeed));
                            }
                        }

                        //Attacker and defender ground fight if needed
                        if (groundFight == true) {

                            // The fight sound plays from the attacker clone when it is shown,
                            // otherwise from the defender's.
                            MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_GroundAttack, (enableAttackerUnitsAnimations) ? regionAttackerArmyAnchor : regionDefenderArmyAnchor);
                
                            //Show attacker army
                            if (enableAttackerUnitsAnimations) {
                                // As for the fleets: activate, re-enable the sprite, set the flag
                                // and face the defender.
                                finalAttackerArmy.gameObject.SetActive(true);
                                UISprite anchorSprite = regionAttackerArmyAnchor.GetComponent<UISprite>();
                                if (anchorSprite != null) {
                                    anchorSprite.enabled = true;
                                }
                                RegionAnchorUnitView anchorUnitView = regionAttackerArmyAnchor.GetComponent<RegionAnchorUnitView>();
                                if (anchorUnitView != null) {
                                    //Update flag
                                    anchorUnitView.setFlagForNation(originAttackerNationId.toNation());
                                }
                                //Turn army view
                                lookAtUnit(finalAttackerArmy, finalDefenderArmyPosition);
                                showUnit(regionAttackerArmyAnchor.GetComponent<RegionAnchorUnitView>());
                                if (enableOriginRegionUnitLifePoints) {
                                    showUnitLifepoints(regionAttackerArmyAnchor, initialArmyAttackerUnitLifePoints);
                                } else {
                                    hideUnitLabel(regionAttackerArmyAnchor);
                                }

                                //Move attacker army to defender position
                                if(enableMoveAttackerTravelAnimations && !invasion) {
                                    // The walk toward the final position is not awaited; it runs
                                    // while the clone fades in. Invading troops are already at the
                                    // port and do not walk.
                                    StartCoroutine(LerpPos(regionAttackerArmyAnchor, finalAttackerArmyPosition, armyInstanceDepth, spriteMoveSpeed));
                                }
                                yield return StartCoroutine(LerpFadeAnchor(regionAttackerArmyAnchor, true, spriteShowSpeed));
                            }

                            //Show defender army
                            if (finalDefenderArmy == null) {
                                // Without a defender army clone the ground fight cannot be drawn.
                                // The break leaves the replay loop entirely, skipping morale,
                                // retreat and the multi-round check; isLastRound stays true, so
                                // cleanup still follows.
                                Debugger.LogWarning(">> AnimationController >> attackWithArmyAndNavy : finalDefenderArmy == null");
                                break;
                            }
                            finalDefenderArmy.gameObject.SetActive(true);
                            UISprite defenderAnchorSprite = regionDefenderArmyAnchor.GetComponent<UISprite>();
                            if (defenderAnchorSprite != null) {
                                defenderAnchorSprite.enabled = true;
                            }
                            RegionAnchorUnitView defenderAnchorUnitView = regionDefenderArmyAnchor.GetComponent<RegionAnchorUnitView>();
                            if (defenderAnchorUnitView != null) {
                                //Update flag
                                defenderAnchorUnitView.setFlagForNation(originDefenderNationId.toNation());
                            }
                
                            //Turn army
                            if (enableAttackerUnitsAnimations && finalAttackerArmy != null) {
                                lookAtUnit(finalDefenderArmy, finalAttackerArmyPosition);
                            }
                            showUnit(regionDefenderArmyAnchor.GetComponent<RegionAnchorUnitView>());
                            if (enableDestinationRegionUnitLifePoints) {
                                showUnitLifepoints(regionDefenderArmyAnchor, initialArmyDefenderUnitLifePoints);
                            } else {
                                hideUnitLabel(regionDefenderArmyAnchor);
                            } 
                            yield return StartCoroutine(LerpFadeAnchor(regionDefenderArmyAnchor, true, spriteShowSpeed));
                
                            //Army combat wait
						    yield return new WaitForSeconds(animationStandardWaitTime);
                
                            //Defender army fires at attacker army
                            if (enableDefenseFireAnimations) {
                                // Number of defender volleys. A supply centre fires
                                // supplyCenterShotsMultiplier volleys. A fortified region fires
                                // fortifiedShotsMultiplier volleys only on the round this group
                                // entered the battle. Any other region fires once. Three volleys
                                // are separated by two waits of 1 s.
                                int rifleCount=1;
                                if(originDefenderRegionId.toRegion().supplyCenter) {
                                    rifleCount= (int) Preferences.supplyCenterShotsMultiplier;
                                } else if(originDefenderRegionId.toRegion().fortified && attackerUOGInfos.roundEnterBattlefield==combatRoundsNum) {
                                    rifleCount = (int)Preferences.fortifiedShotsMultiplier;
                                }
                                for(int rifleNumber=0; rifleNumber<rifleCount; rifleNumber++) {
                                    yield return StartCoroutine(armyWeaponAnimationBurst(finalDefenderArmy, finalDefenderArmy.position, finalAttackerArmy.position, ((finalDefenderArmy.gameObject.activeSelf) && !(forceDisableInstantProjectileHitAnimations) && enableInstantProjectileHitAnimations), (int)initialArmyDefenderUnitLifePoints));
                                    if(rifleNumber != rifleCount-1) {
                                        yield return new WaitForSeconds(armyWeaponBurstWaitTime);
                                    }
                                }
                                //Update attacker army label after damage
                                if (regionAttackerArmyAnchor != null) {
                                    UILabel regionArmyAttackUnitCountLabel = regionAttackerArmyAnchor.GetComponent<RegionAnchorUnitView>().unitCount;                                
                                    if (enableOriginRegionUnitLifePoints) {
                                        showUnitTotalLifepointLoss(regionArmyAttackUnitCountLabel, attackerArmyRemainingLife);
                                        yield return StartCoroutine(LerpLabelColor(neutralColor, regionArmyAttackUnitCountLabel, labelSpeed));
                                    } else if (enableGainAndLossVariableAnimations) {
                                        showUnitLifepointLoss(regionArmyAttackUnitCountLabel, attackerArmyLifePointsLost);
                                        playUnitLifePointSound(UnitType.Army, attackerArmyLifePointsLost, regionAttackerArmyAnchor);
                                        yield return StartCoroutine(LerpLabelColor(neutralColor, regionArmyAttackUnitCountLabel, labelSpeed));
                                    } else {
                                        hideUnitLabel(regionArmyAttackUnitCountLabel);
                                    }
                                }
                            }

                            //Attacker army fires at defender army
                            if (forceNonEmptyDefenderGroundCombatFightAnimation == false && attackerArmyRemainingLife == 0) {
                                // An attacker army with nothing left, and not forced to fire,
                                // plays the defeat sound and collapses sideways: scale (0,1)
                                // around the centre.
                                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_GroundCombatLost, (enableAttackerUnitsAnimations) ? regionAttackerArmyAnchor : regionDefenderArmyAnchor);
                                if (Input.GetKey(Preferences.debugKeyCode) == false) {
                                    yield return StartCoroutine(LerpScaleAnchor(regionAttackerArmyAnchor, Vector2.one, new Vector2(0, 1), UIWidget.Pivot.Center, spriteScaleSpeed)); //Horizontal scale down
                                }
                            } else {
                                // Otherwise it fires with a burst sized by its remaining life, and
                                // a forced volley lands at once.
                                bool instantProjectileHit = (forceNonEmptyDefenderGroundCombatFightAnimation == true) || ((finalAttackerArmy.gameObject.activeSelf) && !(forceDisableInstantProjectileHitAnimations) && enableInstantProjectileHitAnimations);
                                yield return StartCoroutine(armyWeaponAnimationBurst(finalAttackerArmy, finalAttackerArmy.position, finalDefenderArmy.position, instantProjectileHit, (int)attackerArmyRemainingLife));
                                //Update defender army label after damage
                                UILabel regionArmyDefenseUnitCountLabel = regionDefenderArmyAnchor.GetComponent<RegionAnchorUnitView>().unitCount;
                                if (enableDestinationRegionUnitLifePoints) {
                                    showUnitTotalLifepointLoss(regionArmyDefenseUnitCountLabel, defenderArmyRemainingLife);
                                    yield return StartCoroutine(LerpLabelColor(neutralColor, regionArmyDefenseUnitCountLabel, labelSpeed));
                                } else if (enableGainAndLossVariableAnimations) {
                                    showUnitLifepointLoss(regionArmyDefenseUnitCountLabel, defenderArmyLifePointsLost);
                                    playUnitLifePointSound(UnitType.Army, defenderArmyLifePointsLost, regionDefenderArmyAnchor);
                                    yield return StartCoroutine(LerpLabelColor(neutralColor, regionArmyDefenseUnitCountLabel, labelSpeed));
                                } else {
                                    hideUnitLabel(regionArmyDefenseUnitCountLabel);
                                }

                                //Defender defeated
                                if (defenderArmyRemainingLife <= 0) {
                                    if (Input.GetKey(Preferences.debugKeyCode) == false) {
                                        yield return StartCoroutine(LerpScaleAnchor(regionDefenderArmyAnchor, Vector2.one, new Vector2(0, 1), UIWidget.Pivot.Center, spriteScaleSpeed)); //Horizontal scale down
                                    }
                                    if (enableMoveAttackerTravelAnimations) {
                                        // A beaten defender collapses; with travel animations the
                                        // attacker then walks onto the defender's spot, not
                                        // awaited.
                                        StartCoroutine(LerpPos(regionAttackerArmyAnchor, finalDefenderArmyPosition, armyInstanceDepth, spriteMoveSpeed));
                                    }
                                }
                            }

                            //Attacker army morale and retreat
                            if (regionAttackerArmyAnchor != null && regionAttackerArmyAnchor.activeSelf) {
                                // Morale and retreat are shown only for a surviving attacker army;
                                // the debug key forces both.
                                if (Input.GetKey(Preferences.debugKeyCode) == true || attackerArmyRemainingLife > 0) {

                                    // Only a warning is logged when the attacker lost morale
                                    // against a defender army that has no life left.
                                    if (attackerArmyMoralLost > 0 && defenderArmyRemainingLife == 0) {
                                        Debugger.LogWarning("Moral problem : attackerArmyMoralLost > 0 && defenderArmyRemainingLife == 0, BattleStats log:" + battleStats.log());
                                    }

                                    //Moral meter for first bar
                                    if (Input.GetKey(Preferences.debugKeyCode) == true || (attackerArmyMoralLost > 0 && enableMoralAnimations)) {
                                        // The slider scale is fixed at 3 morale points; it
                                        // animates from initial to remaining morale.
                                        int maxMoral = 3;
                                        yield return StartCoroutine(MoralAnimations(regionAttackerArmyAnchor, UnitType.Army, (int)initialArmyAttackerUnitMoral, (int)attackerArmyRemainingMoral, maxMoral));
                                    }

                                    //White flag retreat if unit is defeated
                                    if (Input.GetKey(Preferences.debugKeyCode) == true || (attackerArmyMoralLost >= initialArmyAttackerUnitMoral)) {
                                        // A retreat flag appears once the morale lost reaches the
                                        // initial morale, if the retreat preference for the unit's
                                        // owner allows it.
                                        if (Input.GetKey(Preferences.debugKeyCode) == true || ((attackerPlayerType == PlayerType.Human && enableRetreatingFlagAnimations) || (attackerPlayerType != PlayerType.Human && enableAIRetreatingFlagAnimations))) {
                                            MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_AttackerRetreat, (enableAttackerUnitsAnimations) ? regionAttackerArmyAnchor : regionDefenderArmyAnchor);
                                            yield return StartCoroutine(RetreatingFlagAnimation(regionAttackerArmyAnchor));
                                        }
                                    }
                                    
                                    //Hide if there is no other animation
                                    if (combatRoundsIndex == combatRounds.Length - 1) {
                                        // Clones fade out only on the final round; otherwise they
                                        // stay for the next round of the same group.
                                        yield return StartCoroutine(LerpFadeAnchor(regionAttackerArmyAnchor.GetComponent<UISprite>(), false, spriteShowSpeed));
                                    }
                                }
                            }

                            //Defender army morale and retreat
                            if (regionDefenderArmyAnchor != null && regionDefenderArmyAnchor.activeSelf) {
                                // The defender army follows the same morale, retreat and fade
                                // rules as the attacker army above.
                                if (Input.GetKey(Preferences.debugKeyCode) == true || defenderArmyRemainingLife > 0) {
                                    //Moral meter for second bar
                                    if (Input.GetKey(Preferences.debugKeyCode) == true || (defenderArmyMoralLost > 0 && enableMoralAnimations)) {
                                        int maxMoral = 3;
                                        yield return StartCoroutine(MoralAnimations(regionDefenderArmyAnchor, UnitType.Army, (int)initialArmyDefenderUnitMoral, (int)defenderArmyRemainingMoral, maxMoral));
                                    }

                                    //White flag retreat if unit is defeated
                                    if (Input.GetKey(Preferences.debugKeyCode) == true || (defenderArmyMoralLost >= initialArmyDefenderUnitMoral)) {
                                        if (Input.GetKey(Preferences.debugKeyCode) == true || ((defenderPlayerType == PlayerType.Human && enableRetreatingFlagAnimations) || (defenderPlayerType != PlayerType.Human && enableAIRetreatingFlagAnimations))) {
                                            MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_DefenderRetreat, regionDefenderArmyAnchor);
                                            yield return StartCoroutine(RetreatingFlagAnimation(regionDefenderArmyAnchor));
                                        }
                                    }
                                    
                                    //Hide if there is no other animation
                                    if (combatRoundsIndex == combatRounds.Length - 1) {
                                        yield return StartCoroutine(LerpFadeAnchor(regionDefenderArmyAnchor.GetComponent<UISprite>(), false, spriteShowSpeed));
                                    }
                                }
                            }                                                
                        }           
            
                        //Attacker navy morale and retreat
                        if (regionAttackerNavyAnchor != null && regionAttackerNavyAnchor.activeSelf) {
                            // Navy morale and retreat are handled after the ground fight, with the
                            // same rules, for any active fleet clone with life left.
                            if(Input.GetKey(Preferences.debugKeyCode) == true || attackerNavyRemainingLife > 0) {
                                //Moral meter for first bar
                                if (Input.GetKey(Preferences.debugKeyCode) == true || (attackerNavyMoralLost > 0 && enableMoralAnimations)) {
                                    int maxMoral =3;
                                    yield return StartCoroutine(MoralAnimations(regionAttackerNavyAnchor, UnitType.Navy, (int)initialNavyAttackerUnitMoral, (int)attackerNavyRemainingMoral, maxMoral));
                                }

                                //White flag retreat if unit is defeated
                                if (Input.GetKey(Preferences.debugKeyCode) == true || (attackerNavyMoralLost >= initialNavyAttackerUnitMoral)) {
                                    if (Input.GetKey(Preferences.debugKeyCode) == true || ((attackerPlayerType == PlayerType.Human && enableRetreatingFlagAnimations) || (attackerPlayerType != PlayerType.Human  && enableAIRetreatingFlagAnimations))) {
                                        // The retreat sound plays from the attacker army clone, or
                                        // from the defender's, while the flag is attached to the
                                        // fleet clone.
                                        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_AttackerRetreat, (enableAttackerUnitsAnimations) ? regionAttackerArmyAnchor : regionDefenderArmyAnchor);
                                        yield return StartCoroutine(RetreatingFlagAnimation(regionAttackerNavyAnchor));
                                    }
                                }
                                //Hide if there is no other animation
                                if (combatRoundsIndex == combatRounds.Length-1) {
                                    yield return StartCoroutine(LerpFadeAnchor(regionAttackerNavyAnchor.GetComponent<UISprite>(), false, spriteShowSpeed));
                                }
                            }
                        }
                        //Defender navy morale and retreat
                        if (regionDefenderNavyAnchor != null && regionDefenderNavyAnchor.activeSelf) {
                            // The defender fleet's morale, retreat and fade use the same rules.
                            if (Input.GetKey(Preferences.debugKeyCode) == true || defenderNavyRemainingLife > 0) {
								
                                //Moral meter for second bar
                                if (Input.GetKey(Preferences.debugKeyCode) == true || (defenderNavyMoralLost > 0 && enableMoralAnimations)) {
                                    int maxMoral = 3;
                                    yield return StartCoroutine(MoralAnimations(regionDefenderNavyAnchor, UnitType.Navy, (int)initialNavyDefenderUnitMoral, (int)defenderNavyRemainingMoral, maxMoral));
                                }
                                //White flag retreat if unit is defeated
                                if (Input.GetKey(Preferences.debugKeyCode) == true || (defenderNavyMoralLost >= initialNavyDefenderUnitMoral)) {
                                    if (Input.GetKey(Preferences.debugKeyCode) == true || ((defenderPlayerType == PlayerType.Human && enableRetreatingFlagAnimations) || (defenderPlayerType != PlayerType.Human && enableAIRetreatingFlagAnimations))) {
                                        MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_DefenderRetreat, regionDefenderNavyAnchor);
                                        yield return StartCoroutine(RetreatingFlagAnimation(regionDefenderNavyAnchor));
                                    }
                                }
                                //Hide if there is no other animation
                                if (combatRoundsIndex == combatRounds.Length - 1) {
                                    yield return StartCoroutine(LerpFadeAnchor(regionDefenderNavyAnchor.GetComponent<UISprite>(), false, spriteShowSpeed));
                                }
                            }
                        }

                        // Ends the pass; only a held Space repeats it.
                        animationIsDone = true;

                        //Multiple rounds per turn
                        if (enableMultiRoundForSameUOG == true) {
                            // The group can continue only if its army survived; for an invasion
                            // its navy must have survived too.
                            if ((invasion==false && attackerArmyRemainingLife>0) || (invasion == true && attackerNavyRemainingLife>0 && attackerArmyRemainingLife > 0)) {
                                if (combatRoundsIndex != combatRounds.Length - 1) {
                                    bool onlyTestNextRound = true;
                                    int combatRoundsNumLimit = (onlyTestNextRound) ? (combatRoundsNum + 2) : combatRounds.Length;
                                    // Scans the following entries of combatRounds for a group with
                                    // the same id. The first match clears isLastRound, so the
                                    // clones stay and the next round plays without camera travel.
                                    for (int i = combatRoundsIndex+1; i < combatRounds.Length; i++) {
                                        //Check next battlefield
                                        int uogCount = battleStats.unitOffenseGroupInfosCount();
                                        // The entries of combatRounds are round numbers, used here
                                        // to fetch the groups of a later round.
                                        UnitOffenseGroupInfos[] nextRoundUOG = battleStats.unitOffenseGroupForRound(combatRounds[i]);
                                        if(nextRoundUOG == null || nextRoundUOG.Length == 0) {
                                            continue;
                                        }
                                        bool ok = false;
                                        for (int j = 0; j < nextRoundUOG.Length; j++) {
                                            if (nextRoundUOG[j] != null && nextRoundUOG[j].id == attackerUOGInfos.id) {
                                                isLastRound = false;
                                                ok = true;
                                                break;
                                            }
                                        }
                                        if (ok == true) {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Region acquired by player
                    if (isLastRound == true) {
                        //Victory
                        bool attackerWonAtRound = battleStats.attackerWonAtRound(combatRoundsNum);
                        // battleEnded is read from the round stats but is not part of the tests
                        // below.
                        bool defenderWonAtRound = battleStats.defenderWonAtRound(combatRoundsNum);
                        bool battleEnded = battlefieldRoundStats.battleEnded;
                        // The attacker takes the region when it won this round, the defender did
                        // not, it had army, and the defender army has no life left. A human
                        // defender losing to an AI hears the defeat sound; everyone else hears the
                        // victory sound.
                        if (attackerWonAtRound && !defenderWonAtRound && initialArmyAttackerUnitLifePoints > 0 && defenderArmyRemainingLife == 0) {
                            if (attackerPlayerType != PlayerType.Human && defenderPlayerType == PlayerType.Human) {
                                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_CombatLost, regionDefenderFortificationAnchor);
						    } else {
                                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_CombatWon, regionDefenderFortificationAnchor);
						    }

                            //Region acquired by attacker
                            StartCoroutine(RegionAcquiredAnimation(defenderRegionView, null, originAttackerNationId));
                        } else if(defenderArmyRemainingLife > 0 || defenderNavyRemainingLife > 0) {
                            //Region defended by defender (burning)
                            if (attackerPlayerType != PlayerType.Human && defenderPlayerType == PlayerType.Human) {
                                // The sounds are swapped here: a held region sounds like a win to
                                // a human defender facing an AI and like a loss otherwise. The
                                // region then plays the burning animation.
                                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_CombatWon, regionDefenderFortificationAnchor);
						    } else {
                                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_CombatLost, regionDefenderFortificationAnchor);
						    }
                            // The burning animation is not awaited; the wait below covers it.
                            StartCoroutine(RegionBurningAnimation(defenderRegionView));
                        } else {
                            outStr.AppendLine("Combat result strange = No Victory but no defender remains !");
                        }

                        // Lasts as long as the region colour lerp started by
                        // RegionAcquiredAnimation.
                        yield return new WaitForSeconds(regionAcquiredRegionColorSpeed);

                        //Camera zoom back to normal
						if (isLastRound && enableAllCameraZoomAnimations && _map.camera3D.GetComponent<Camera>().orthographicSize != Preferences.zoomMapMax) {
                            // The zoom-back is not awaited; the standard wait below lets it
                            // progress.
                            StartCoroutine(LerpCameraZoom(Preferences.zoomMapMax));
                        }
                        yield return new WaitForSeconds(animationStandardWaitTime);

                        showSeaPortAnchors(false);

                        //Destroy anchors
                        if (regionAttackerArmyAnchor != null) {
                            // The clones are destroyed and nulled so the next group or battle
                            // creates fresh ones.
                            Destroy(regionAttackerArmyAnchor.gameObject);
                            regionAttackerArmyAnchor = null;
                        }
                        if (regionDefenderNavyAnchor != null) {
                            Destroy(regionDefenderNavyAnchor.gameObject);
                            regionDefenderNavyAnchor = null;
                        }                        
                        if (regionAttackerNavyAnchor != null) {
                            Destroy(regionAttackerNavyAnchor.gameObject);
                            regionAttackerNavyAnchor = null;
                        }
                        if (regionDefenderArmyAnchor != null) {
                            Destroy(regionDefenderArmyAnchor.gameObject);
                            regionDefenderArmyAnchor = null;
                        }
                        
                        //RegionView new color
                        if (enableRegionViewHighlight) {
                            // Undoes the highlight: the attacker returns to its own colour, and
                            // the defended region to the colour of the nation that holds it after
                            // the battle.
                            if (GameController.Instance.players.nbHumanPlayers == 1 && attackerPlayerType == PlayerType.Human) {
                                RegionHighlightColor(attackerRegionView, originAttackerNationId, false);
                            }
                            RegionHighlightColor(defenderRegionView, finalDefenderNationId, false);
                        }

                        // A finished group does not carry over into the next round.
                        sameUOGAliveFromLastRound = false;
                    } else {
                        // The group fights on in a later round, so the clones and camera stay as
                        // they are.
                        sameUOGAliveFromLastRound = true;
                    }
                    
                } else {
                    // Logged when enableAnimation is false, so nothing is drawn for this group.
                    outStr.AppendLine("Combat exist but can't be shown (booleans or no gunfights)");
                }

                outStr.AppendFormat("\nRound {0} is done for UOG#{1}", combatRoundsNum, uOGInfosIndex);
                Debugger.Log(outStr.ToString());
                outStr.Length = 0;
                // Stops at the first group that ended its run; the round loop below then stops as
                // well.
                if(isLastRound) {
                    break; //Derniere itération
                }
            }
            // Later rounds are not played after a last round.
            if (isLastRound) {
                break; //Last combat round
            }
            
            //Next round (we do not iterate in combatRounds attribute directly)
            combatRoundsIndex++;
        }
        
        // Every child of the camera is removed, not only the unit clones. Impact effects still
        // inside their 5 s wait go too, because they are parented to the clone's parent; Unity
        // objects destroyed this way compare equal to null, so DestroyProjectile then skips them.
        foreach (Transform stickyObject in _map.camera3D.transform) {
            //Remove objects attached to the camera
            Destroy(stickyObject.gameObject);
        }
        
        Debugger.Log("<<attackWithArmyAndNavy Ended");
        // Raising the event hands control back to the sequencer's prepareNext method.
        OnAnimationEnd(true);
        yield break;
    }

	#region "Animation Core XXX"
    /// <summary>
    /// Pans the map by sending drags to _map.onDrag. The horizontal step is a fixed screen distance
    /// per tick. The vertical drag is recomputed each tick as the gap between the camera's current
    /// y and a lerp from the initial y toward -destination.y. After the loop, a final drag puts the
    /// camera at exactly -destination.y.
    /// </summary>
    private IEnumerator LerpMapPosition(Vector3 cameraDestinationPosition, float time = 0.75f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (_map == null || _map.camera3D == null || isActive == false) {
            yield break;
        }

        // Screen-space offset of the destination from the world origin, split into frequency *
        // time equal steps.
        Vector3 destinationScreenPoint = _map.camera3D.WorldToScreenPoint(cameraDestinationPosition) - _map.camera3D.WorldToScreenPoint (Vector3.zero);
        float dragStepX = (destinationScreenPoint.x) / (frequency * time);

        Vector3 cameraInitialPosition = _map.camera3D.transform.position;
		float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
		int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
		for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (_map == null || _map.camera3D == null || isActive == false) {
                yield break;
            }

            //Map move X
            _map.onDrag(_map.gameObject, new Vector2((dragStepX), 0 ));

            //Map move Y
            float dragStepY = Mathf.Lerp(cameraInitialPosition.y, -cameraDestinationPosition.y, tick*i);
            // The drag equals the difference between the current and desired y, so rounding errors
            // from earlier steps are corrected on every tick.
            _map.onDrag(_map.gameObject, new Vector2(0, (_map.camera3D.transform.position.y - dragStepY)));
            
            yield return new WaitForSeconds((float)1 / frequency); 
        }

        //Final camera position
        if (_map == null || _map.camera3D == null || isActive == false) {
            yield break;
        }
        Vector3 camPosition = new Vector3(cameraInitialPosition.x, -cameraDestinationPosition.y, cameraInitialPosition.z);
		_map.onDrag(_map.gameObject, new Vector2(0, (_map.camera3D.transform.position.y - camPosition.y)));
    }

    /// <summary>
    /// Lerps the orthographic size from its current value toward cible and notifies the map through
    /// onScroll with a zero delta after each change. It stops at once if the map is gone or
    /// isActive is cleared. The size is set exactly to cible at the end, whatever the last step
    /// reached.
    /// </summary>
    private IEnumerator LerpCameraZoom(float cible, float time = 0.5f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (_map == null || _map.camera3D == null || isActive == false) {
            yield break;
        }
        float baseSize = _map.camera3D.GetComponent<Camera>().orthographicSize;
		float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
		int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
		for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (_map == null || _map.camera3D == null || isActive == false) {
                yield break;
            }
            float percent = tick*i;
            _map.camera3D.GetComponent<Camera>().orthographicSize = Mathf.Lerp(baseSize, cible, percent);
            _map.onScroll(null, 0);
            
            yield return new WaitForSeconds((float)1 / frequency);
        }

        //Final camera size
        if (_map == null || _map.camera3D == null || isActive == false) {
            yield break;
        }
        _map.camera3D.GetComponent<Camera>().orthographicSize = cible;
        _map.onScroll(null, 0);
    }

    //Lerps the camera to the target position while zooming to cameraDestinationZoom
    private IEnumerator LerpCameraZoomAndMove(Vector3 cameraDestinationPosition, float cameraDestinationZoom, float time = 0.75f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        // Combines zoom and pan. The screen-space offset from the camera to the target is cut into
        // tickCount equal steps and applied as negated drags. Each drag is divided by the ratio of
        // the current size to the starting size, so the steps follow the zoom. Example: zooming
        // from 1200 toward 600, a tick at size 900 gives a ratio of 0.75, and the step is scaled
        // by 1 / 0.75 ≈ 1.33.
        if (_map == null || _map.camera3D == null || isActive == false) {
            yield break;
        }
        // Zooming is skipped when the camera is already at the requested size, and then only drags
        // happen.
        bool enableZoom = (_map.camera3D.GetComponent<Camera>().orthographicSize != cameraDestinationZoom);

        Vector3 cameraInitialPosition = _map.camera3D.transform.position;

        float baseSize = _map.camera3D.GetComponent<Camera>().orthographicSize;
        Vector3 cameraLastDelta = Vector3.zero;
        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
        Vector3 destinationScreenPoint = _map.camera3D.WorldToScreenPoint(cameraDestinationPosition) - _map.camera3D.WorldToScreenPoint(_map.camera3D.transform.position);
        Vector3 cameraMoveStepX = destinationScreenPoint * ((float)1 / tickCount.Value);        

        //Remaining distance in map units and in screen pixels
        Vector3 remainingDistanceToDestination = _map.camera3D.transform.position - cameraDestinationPosition;
        Vector3 remainingScreenpointDistanceToDestination = _map.camera3D.WorldToScreenPoint(remainingDistanceToDestination) - _map.camera3D.WorldToScreenPoint(Vector3.zero);

        float initialOrthographicSize = _map.camera3D.GetComponent<Camera>().orthographicSize;
        float orthographicSizeModifier = _map.camera3D.GetComponent<Camera>().orthographicSize / initialOrthographicSize;

        for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (_map == null || _map.camera3D == null || isActive == false) {
                yield break;
            }

            // Both the size and the ratio are updated before the drag of the same tick, so each
            // drag uses the size just applied.
            float percent = tick * i;
            
            //Zoom
            if (enableZoom) {
                _map.camera3D.GetComponent<Camera>().orthographicSize = Mathf.Lerp(baseSize, cameraDestinationZoom, percent);
                _map.onScroll(null, 0);
                orthographicSizeModifier = _map.camera3D.GetComponent<Camera>().orthographicSize / initialOrthographicSize;
            }

            //Drag step by step
            _map.onDrag(_map.gameObject, new Vector2(-cameraMoveStepX.x, -cameraMoveStepX.y) / orthographicSizeModifier);

            yield return new WaitForSeconds((float)1 / frequency);
        }

        //Final camera size
        if (enableZoom) {
            if (_map == null || _map.camera3D == null || isActive == false) {
                yield break;
            }
            // Only the size is snapped at the end; the position keeps wherever the drags left it.
            _map.camera3D.GetComponent<Camera>().orthographicSize = cameraDestinationZoom;
            _map.onScroll(null, 0);
        }
    }

    

    /// <summary>
    /// Impulses add up, so several impacts shake harder. Example: two army impacts and one navy
    /// impact give 10 + 10 + 25 = 45.
    /// </summary>
    private void ShakeCamera(float shakeForce) {                
        shakeStrength += shakeForce;
    }

    //Shake Effect Impact
    private void startShakeCameraCoroutine() {
        // Clears any strength and phase left from a previous sequence before the loop starts.
        shakeStrength = 0;
        shakeCosinus = 0;
        StartCoroutine(ShakeCameraCoroutine());
    }

    private void StopShakeCameraCoroutine() {
        StopCoroutine("ShakeCameraCoroutine");
    }

    /// <summary>
    /// Runs until isActive is cleared or the map is gone. Each step moves the camera vertically by
    /// cos(phase) * strength, multiplies the strength by 0.9, and advances the phase by 200 degrees
    /// modulo 360. Example: strength 10 at phase 0 moves 10; next, strength 9 at phase 200 moves
    /// about -8.5. The step interval reuses the 0.02 s navy jitter constant, which gives about 50
    /// steps per second.
    /// </summary>
    private IEnumerator ShakeCameraCoroutine() {

        while (true) {
            if (_map == null || _map.camera3D == null || isActive == false) {
                yield break;
            }

            //Shake to one side
            float shakeStep = Mathf.Cos(Mathf.Deg2Rad * shakeCosinus) * shakeStrength;

            _map.camera3D.gameObject.transform.Translate(new Vector3(0, shakeStep, 0));

            //Je baisse la force mais pas la fréquence
            shakeStrength *= shakeStrengthAttenuator;

            // Advancing by 200 degrees nearly reverses the sign on each step, which gives the
            // back-and-forth motion.
            shakeCosinus = shakeCosinus + 200;
            shakeCosinus = (shakeCosinus) % 360;
            yield return new WaitForSeconds(navyWeaponFireDelayRandomDelay);
        }
    }

    /// <summary>
    /// Enables the label and lerps its colour from its current value to cible. Callers first set a
    /// gain, loss or flawless colour and then fade back to neutralColor through this method. The
    /// colour is set exactly to cible at the end.
    /// </summary>
    private IEnumerator LerpLabelColor(Color cible, UILabel text, float time = 0.75f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (text == null) {
            yield break;
        }
        text.enabled = true;
        Color baseColor = text.color;

        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
        for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (text == null) {
                yield break;
            }
            float percent = tick * i;
            Color color = Color.Lerp(baseColor, cible, percent);
            text.color = color;

            yield return new WaitForSeconds((float)1 / frequency);
        }
        text.color = cible;
    }

    //Mouvement d'un gameobject de la position actuelle de l'objet a une position fixe
    private IEnumerator LerpPos(GameObject obj, Vector3 positionTo, float depth, float time = 0.5f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        // Moves obj in a straight line from where it is now to positionTo, holding the given depth
        // on every tick, and snaps to positionTo at the end. It stops if obj is destroyed
        // meanwhile.
        if (obj == null) {
            yield break;
        }

        Vector3 initialPosition = obj.transform.position;

        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
        for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (obj == null) {
                yield break;
            }
            float percent = tick * i;
            AnimationUtils.TranslateWithSpecificDepth(obj, Vector3.Lerp(initialPosition, positionTo, percent), depth);
            yield return new WaitForSeconds((float)1 / frequency);
        }
        AnimationUtils.TranslateWithSpecificDepth(obj, positionTo, depth);
    }

    /// <summary>
    /// Unlike LerpFadeAnchor, it ignores the material's current alpha and always starts from the
    /// opposite end of the range.
    /// </summary>
    private IEnumerator LerpFadeMaterial(Material matObj, bool visible, float time = 0.4f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (matObj == null) {
            yield break;
        }
        Color color = matObj.color;

        int cible = visible ? 255 : 0;
        float baseAlpha = (cible == 255) ? 0 : 255;
        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
        for (int i = 1; tickCount != null && i <= tickCount; i++) {
            float percent = tick * i;
            color.a = Mathf.SmoothStep(baseAlpha, cible, percent);
            matObj.color = color;

            yield return new WaitForSeconds((float)1 / frequency);
        }
        color.a = cible;
        matObj.color = color;
    }
    
    /// <summary>
    /// Convenience overload that fades the UISprite on the object; it does nothing when the object
    /// is null.
    /// </summary>
    private IEnumerator LerpFadeAnchor(GameObject gameObject, bool visible, float time = 0.4f, bool stopIfValueReached = true, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (gameObject == null) {
            yield break;
        }
        yield return StartCoroutine(LerpFadeAnchor(gameObject.GetComponent<UISprite>(), visible, time, stopIfValueReached, frequency, coroutineParam));
    }

    /// <summary>
    /// The fade starts from the opposite extreme, not from the current alpha. When
    /// stopIfValueReached is set and the sprite is already at the target, it returns at once.
    /// Example: alpha 1 with visible true returns immediately; alpha 0.5 jumps to 0 and then rises.
    /// SmoothStep eases both ends, and the alpha is set exactly at the end.
    /// </summary>
    private IEnumerator LerpFadeAnchor(UISprite spriteObj, bool visible, float time = 0.4f, bool stopIfValueReached = true, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (spriteObj == null) {
            yield break;
        }

        spriteObj.enabled = true;
        Color color = spriteObj.color;
        int cible = visible ? 1 : 0;
        int baseAlpha = (cible == 1) ? 0 : 1;

        // The comparison is exact, so an alpha that is almost but not exactly at the target still
        // runs the whole fade.
        if (stopIfValueReached && color.a == cible) {
            yield break;
        }

        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
        for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (spriteObj == null) {
                yield break;
            }
            float percent = tick * i;
            color.a = Mathf.SmoothStep(baseAlpha, cible, percent);
            spriteObj.color = color;

            yield return new WaitForSeconds((float)1 / frequency);
        }
        color.a = cible;
        spriteObj.color = color;
    }

    /// <summary>
    /// Lerps the sprite's local scale from initialScale to destinationScale. With a bottom pivot it
    /// also moves the sprite down by half the height lost, so the lower edge stays put. Example:
    /// height 40 and scale y from 1 to 0.5 move it down 40 * 0.5 * 0.5 = 10. Only the scale is
    /// snapped at the end; the position keeps its last step.
    /// </summary>
    private IEnumerator LerpScaleAnchor(GameObject anchor, Vector2 initialScale, Vector2 destinationScale, UIWidget.Pivot pivot=UIWidget.Pivot.Center, float time = 0.5f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (anchor == null) {
            yield break;
        }

        UISprite spriteObj = anchor.GetComponent<UISprite>();
        if (spriteObj == null) {
            yield break;
        }

        spriteObj.enabled = true;
        Vector2 initialSize = spriteObj.localSize;
        Vector3 initialLocalPosition = spriteObj.transform.localPosition;

        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
        for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (anchor == null || spriteObj == null) {
                yield break;
            }
            float percent = tick * i;
            // localScale is a Vector3, so assigning a Vector2 sets z to 0.
            spriteObj.transform.localScale = Vector2.Lerp(initialScale, destinationScale, percent);
            if (pivot == UIWidget.Pivot.Bottom) {
                spriteObj.transform.localPosition = initialLocalPosition - new Vector3(0, initialSize.y * (initialScale.y - spriteObj.transform.localScale.y), 0) * 0.5f;//Vertical decrease
            }
            yield return new WaitForSeconds((float)1 / frequency);
        }
        
        spriteObj.transform.localScale = destinationScale;

        yield break;
    }
    
    //Lerp region color
    private IEnumerator LerpRegionColor(Color colorFrom, Color colorTo, RegionView regionView, float time = 1.1f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        // The loop bound is frequency * time, not getTickCount. At 25 Hz and 1.1 s that is 27
        // steps, and with time 0 there are none, so the colour is set at once. The final setColor
        // puts the region exactly on colorTo.
        if (regionView == null) {
            yield break;
        }

        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        for (int i = 1; i <= frequency * time; i++) {                                                                                                           
            if (regionView == null) {
                yield break;
            }
            float percent = tick * i;
            var color = Color.Lerp(colorFrom, colorTo, percent);
            regionView.setColor(color);

            yield return new WaitForSeconds((float)1 / frequency);
        }
        regionView.setColor(colorTo);
    }

    //Lerp anchor color
    private IEnumerator LerpAnchorColor(UISprite spriteObj, Color cible, float time = 1.1f, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        // Lerps a sprite's colour from its current value to cible, enabling the sprite first, and
        // then sets cible exactly.
        if (spriteObj == null) {
            yield break;
        }

        spriteObj.enabled = true;
        Color color = spriteObj.color;
        Color baseColor = spriteObj.color;

        float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
        int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
        for (int i = 1; tickCount != null && i <= tickCount; i++) {
            if (spriteObj == null) {
                yield break;
            }
            float percent = tick * i;
            color = Color.Lerp(baseColor, cible, percent);
            spriteObj.color = color;

            yield return new WaitForSeconds((float)1 / frequency);
        }

        spriteObj.color = cible;

    }
    #endregion

    #region "Anchor"

    /// <summary>
    /// The anchor is updated before being shown or hidden, so it reflects the current region state
    /// when it reappears.
    /// </summary>
    private void showAnchorView(RegionAnchorView regionAnchorView, bool state) {
        if (regionAnchorView == null) {
            return;
        }
        regionAnchorView.update();
        regionAnchorView.show(state);
    }

    //Show anchor of a unit type such as UnitType.Army
    private void showAnchorUnitWithType(UnitType unitType, RegionView regionView, bool state) {
        // Finds the region's anchor for one unit type and shows or hides it; a missing view or
        // anchor is ignored.
        if (regionView == null) {
            return;
        }
        RegionAnchorView regionAnchorView = AnimationUtils.findAnchorUnitWithType(unitType, regionView.transform);
        if (regionAnchorView != null) {
            showAnchorView(regionAnchorView, state);
        }
    }
    #endregion
    
    #region "Animation Specific XXX"
    //Tir Armee et Navy

    #region "Army"
    public IEnumerator armyWeaponAnimationBurst(Transform emitter, Vector3 shootFrom, Vector3 shootTo, bool instantProjectileHit, int offensiveForceCount, float time = armyWeaponMoveTime, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        // Fires a volley of army shots. The number of shots is offensiveForceCount / 25 clamped to
        // 1..10. Example: 60 gives 2, 10 gives 1, 400 gives 10. Each shot starts and lands at
        // random points within a radius of 10 around the given points.
        if (emitter == null) {
            yield break;
        }
        
		int bursts = Mathf.Clamp(offensiveForceCount/armyBurstProjectilesDivider, 1, armyMaxBurstProjectiles);
		for (int i = 0; i < bursts; i++) {
            if (emitter == null) {
                yield break;
            }
            Vector3 shootFromWithRandom = shootFrom + (Vector3)UnityEngine.Random.insideUnitCircle * armyWeaponShootPointRandomRange;
            Vector3 shootToWithRandom = shootTo + (Vector3)UnityEngine.Random.insideUnitCircle * armyWeaponImpactPointRandomRange;
            // Shots are not awaited, so several projectiles can be in flight together; the volley
            // only waits between launches.
            StartCoroutine(armyWeaponAnimation(emitter, shootFromWithRandom, shootToWithRandom, instantProjectileHit, armyWeaponMoveTime, frequency, coroutineParam));

            if (i != bursts - 1) {
                float randomBurstFireDelay=UnityEngine.Random.Range(0, armyWeaponFireDelayRandomDelay);
			    // The pause is armyWeaponFireDelay / bursts plus jitter, so the whole volley spans
			    // about 0.16 s however many shots it has. The last shot is followed only by the
			    // 0.1 s wait below.
			    yield return new WaitForSeconds( randomBurstFireDelay + armyWeaponFireDelay / bursts);
		    }
        }
        yield return new WaitForSeconds(0.1f);
    }
    


    /// <summary>
    /// Plays one shot. Unless the hit is instant, a muzzle particle and a projectile are cloned as
    /// children of the emitter and aimed at the target. The shot sound plays and the projectile
    /// flies there over time, then is hidden. The explosion is then cloned at the target with a
    /// sound and a +10 camera shake. The effects are destroyed after 5 s.
    /// </summary>
    public IEnumerator armyWeaponAnimation(Transform emitter, Vector3 shootFrom, Vector3 shootTo, bool instantProjectileHit, float time = armyWeaponMoveTime, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (emitter == null) {
            yield break;
        }
        
		Projectile newProjectile = new Projectile { };
        if (instantProjectileHit == false) {
            if (prefabArmyWeaponProjectile.shotParticule != null) {
                newProjectile.shotParticule = Instantiate(prefabArmyWeaponProjectile.shotParticule);
            }

            newProjectile.shotParticule.transform.parent = emitter;
            if (prefabArmyWeaponProjectile.projectile != null) {
                newProjectile.projectile = Instantiate(prefabArmyWeaponProjectile.projectile);
            }
            newProjectile.projectile.transform.parent = emitter;
            AnimationUtils.TranslateWithSpecificDepth(newProjectile.projectile, shootFrom, fxInstanceDepth);
            newProjectile.projectile.transform.localEulerAngles = Vector3.zero;
            // The shot is aimed along the line from the emitter's own position to the target, not
            // from the randomised start point.
            newProjectile.projectile.transform.rotation = look(shootTo, emitter.position);

            AnimationUtils.TranslateWithSpecificDepth(newProjectile.shotParticule, shootFrom, fxInstanceDepth);
            newProjectile.shotParticule.transform.rotation = look(shootTo, emitter.position);

            MonoSingleton<SoundManager>.Instance.addAndPlayRandomEmbeddedSFX(Preferences.COM_ArmyWeaponShot, Preferences.COM_ArmyWeaponShotSoundVariants, newProjectile.shotParticule);
        

            Vector3 newProjectile_initPosition = newProjectile.projectile.transform.position;
            float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
            int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
		    for (int i = 1; tickCount != null && i <= tickCount; i++) {
                if (emitter == null) {
                    yield break;
                }
                float percent = tick*i;
                AnimationUtils.TranslateWithSpecificDepth(newProjectile.projectile, Vector3.Lerp(newProjectile_initPosition, shootTo, percent), fxInstanceDepth);

                yield return new WaitForSeconds((float)1 / frequency);
            }
            newProjectile.projectile.SetActive(false);
        }

        if (prefabArmyWeaponProjectile.explosionParticule != null) {
            newProjectile.explosionParticule = Instantiate(prefabArmyWeaponProjectile.explosionParticule);
        }
        // The explosion is placed under the emitter's parent rather than under the unit clone, so
        // it stays where it landed while the clone moves, flips or collapses.
        newProjectile.explosionParticule.transform.parent = emitter.transform.parent;
        AnimationUtils.TranslateWithSpecificDepth(newProjectile.explosionParticule, shootTo, fxInstanceDepth);
        MonoSingleton<SoundManager>.Instance.addAndPlayRandomEmbeddedSFX(Preferences.COM_ArmyWeaponExplosion, Preferences.COM_ArmyWeaponExplosionSoundVariants, newProjectile.explosionParticule);
        
        //Add ShakeEffect
        ShakeCamera(armyWeaponShakeEffect);
        
        // The effects are kept for 5 s after impact before being destroyed together.
        yield return new WaitForSeconds(5);
        DestroyProjectile(newProjectile);
    }
    #endregion
    
    #region "Navy"
    //Tir Navy

    public IEnumerator navyWeaponAnimationBurst(Transform emitter, Vector3 shootFrom, Vector3 shootTo, bool instantProjectileHit, int offensiveForceCount, float time = navyWeaponMoveTime, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        // Navy counterpart of the army volley: clamp(count / 25, 1, 10) shots, scattered within a
        // radius of 15, spread over about 0.5 s with up to 0.02 s jitter per gap.
        if (emitter == null) {
            yield break;
        }
        
		int bursts = Mathf.Clamp(offensiveForceCount/navyBurstProjectilesDivider, 1, navyMaxBurstProjectiles);
		for (int i = 0; i < bursts; i++) {
            if (emitter == null) {
                yield break;
            }
            Vector3 shootFromWithRandom = shootFrom + (Vector3)UnityEngine.Random.insideUnitCircle * navyWeaponShootPointRandomRange;
            Vector3 shootToWithRandom = shootTo + (Vector3)UnityEngine.Random.insideUnitCircle * navyWeaponImpactPointRandomRange;
            StartCoroutine(navyWeaponAnimation(emitter, shootFromWithRandom, shootToWithRandom, instantProjectileHit, navyWeaponMoveTime, frequency, coroutineParam));

            if (i != bursts - 1) {
                float randomBurstFireDelay=UnityEngine.Random.Range(0, navyWeaponFireDelayRandomDelay);
			    yield return new WaitForSeconds(randomBurstFireDelay + navyWeaponFireDelay / bursts);
		    }
        }
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Same steps as the army shot, with the navy prefabs and sounds, and a camera shake impulse of
    /// 25.
    /// </summary>
    public IEnumerator navyWeaponAnimation(Transform emitter, Vector3 shootFrom, Vector3 shootTo, bool instantProjectileHit, float time = navyWeaponMoveTime, float frequency = refreshRate, CoroutineParam coroutineParam = CoroutineParam.NULL) {
        if (emitter == null) {
            yield break;
        }
        
		Projectile newProjectile = new Projectile { };
        if (instantProjectileHit == false) {
            if (prefabNavyWeaponProjectile.shotParticule != null) {
                newProjectile.shotParticule = Instantiate(prefabNavyWeaponProjectile.shotParticule);
            }

            newProjectile.shotParticule.transform.parent = emitter;
            if (prefabNavyWeaponProjectile.projectile != null) {
                newProjectile.projectile = Instantiate(prefabNavyWeaponProjectile.projectile);
            }
            newProjectile.projectile.transform.parent = emitter;
            AnimationUtils.TranslateWithSpecificDepth(newProjectile.projectile, shootFrom, fxInstanceDepth);
            newProjectile.projectile.transform.localEulerAngles = Vector3.zero;
            newProjectile.projectile.transform.rotation = look(shootTo, emitter.position);

            AnimationUtils.TranslateWithSpecificDepth(newProjectile.shotParticule, shootFrom, fxInstanceDepth);
            newProjectile.shotParticule.transform.rotation = look(shootTo, emitter.position);
            
            MonoSingleton<SoundManager>.Instance.addAndPlayRandomEmbeddedSFX(Preferences.COM_NavyWeaponShot, Preferences.COM_NavyWeaponShotSoundVariants, newProjectile.shotParticule);

            // Moves the bullet to the enemy unit
            Vector3 newProjectile_initPosition = newProjectile.projectile.transform.position;
            float tick = AnimationUtils.getTickTime(time, frequency, coroutineParam);
            int? tickCount = AnimationUtils.getTickCount(time, frequency, coroutineParam);
		    for (int i = 1; tickCount != null && i <= tickCount; i++) {
                if (emitter == null) {
                    yield break;
                }
                float percent = tick * i;
                AnimationUtils.TranslateWithSpecificDepth(newProjectile.projectile, Vector3.Lerp(newProjectile_initPosition, shootTo, percent), fxInstanceDepth);

                yield return new WaitForSeconds((float)1 / frequency);
            }
            newProjectile.projectile.SetActive(false);
        }

        if (prefabNavyWeaponProjectile.explosionParticule != null) {
            newProjectile.explosionParticule = Instantiate(prefabNavyWeaponProjectile.explosionParticule);
        }
        newProjectile.explosionParticule.transform.parent = emitter.transform.parent;
        AnimationUtils.TranslateWithSpecificDepth(newProjectile.explosionParticule, shootTo, fxInstanceDepth);
        MonoSingleton<SoundManager>.Instance.addAndPlayRandomEmbeddedSFX(Preferences.COM_NavyWeaponExplosion, Preferences.COM_NavyWeaponExplosionSoundVariants, newProjectile.explosionParticule);
        
        //Add ShakeEffect
        ShakeCamera(navyWeaponShakeEffect);
        
        yield return new WaitForSeconds(5);
        DestroyProjectile(newProjectile);
    }
    
    #endregion
    
    #region "Animation"
    /// <summary>
    /// Loads the flag prefab if needed and attaches a flag to the unit clone at moral depth. It
    /// mirrors the flag when the clone's sprite is flipped, so it faces the same way, keeps it for
    /// 2 s, then destroys it. The prefab reference is cleared afterwards, so each call loads it
    /// again.
    /// </summary>
    public IEnumerator RetreatingFlagAnimation(GameObject unitAnchor) {
        if (unitAnchor == null) {
            Debugger.LogWarning(">> AnimationController >> RetreatingFlagAnimation : unitAnchor == null");
            yield break;
        }
        //Retreating flag animation
        if (prefabUnitRetreatingFlag == null) {
            prefabUnitRetreatingFlag = (Resources.Load(Preferences.prefabsUnitRetreatingFlagPath)) as GameObject;
        }
        GameObject unitRetreatingFlag = Instantiate(prefabUnitRetreatingFlag, unitAnchor.transform.position, unitAnchor.transform.rotation) as GameObject;                        
        unitRetreatingFlag.transform.parent = unitAnchor.transform;
        AnimationUtils.TranslateWithSpecificDepth(unitRetreatingFlag, unitAnchor.transform.position, moralInstanceDepth);
        unitRetreatingFlag.transform.localScale = Vector3.one;
        UISprite sprite = unitAnchor.GetComponent<UISprite>();
        if (sprite != null && sprite.flip == UISprite.Flip.Horizontally)
        {
            unitRetreatingFlag.transform.localScale = new Vector3(-1, 1, 1);
        }
        yield return new WaitForSeconds(retreatingAnimationWaitTime);
        Destroy(unitRetreatingFlag);
        prefabUnitRetreatingFlag = null;
    }

    /// <summary>
    /// Attaches a morale slider to the unit clone at the army or navy offset and moral depth. The
    /// slider's own coroutine animates from moralFrom to moralTo on a scale of moralMax, over 1 s
    /// at 25 Hz. After a further 1 s hold the slider is destroyed and the prefab reference is
    /// cleared.
    /// </summary>
    public IEnumerator MoralAnimations(GameObject unitAnchor, UnitType unitType, int moralFrom, int moralTo, int moralMax) {
        if (unitAnchor == null) {
            Debugger.LogWarning(">> AnimationController >> MoralAnimations : unitAnchor == null");
            yield break;
        }
        if(prefabUnitMoralSlider == null) {
            prefabUnitMoralSlider = (Resources.Load(Preferences.prefabsUnitMoralSliderPath)) as GameObject;
        }
        GameObject unitMoralSliderGO = Instantiate(prefabUnitMoralSlider, unitAnchor.transform.position, unitAnchor.transform.rotation) as GameObject;
        unitMoralSliderGO.transform.parent = unitAnchor.transform;
        unitMoralSliderGO.transform.localPosition = new Vector3(0, (unitType == UnitType.Army) ? (moralSliderArmyPositionY):(moralSliderNavyPositionY), 0);
        AnimationUtils.TranslateWithSpecificDepth(unitMoralSliderGO, unitMoralSliderGO.transform.position, moralInstanceDepth);
        unitMoralSliderGO.transform.localScale = Vector3.one;
        UnitMoralSlider unitMoralSlider = unitMoralSliderGO.GetComponent<UnitMoralSlider>();
        if (unitMoralSlider != null) {
            yield return StartCoroutine(unitMoralSlider.SliderAnimate(moralFrom, moralTo, moralMax, moralAnimationWaitTime, refreshRate));
        }
        yield return new WaitForSeconds(retreatingAnimationWaitTime/2);
        Destroy(unitMoralSliderGO);
        prefabUnitMoralSlider = null;
    }
    
    
    /// <summary>
    /// Looks up both nation colours in AnimationManager.listColor by nation index; an index of -1
    /// falls back to the region's current colour. With instantChangeColor, LerpRegionColor is given
    /// time 0 and sets the colour at once. Passing the same nation twice simply resets the region
    /// to that nation's colour.
    /// </summary>
    public void RegionNationChangeColor(RegionView regionView, NationId loserNationId=null, NationId winnerNationId=null, bool instantChangeColor=false) {
        if (regionView == null) {
            Debugger.LogWarning(">> AnimationController >> RegionNationChangeColor : regionView == null");
            return;
        }
        
        int indexLoserColor = GameController.Instance.nations.indexForNation(loserNationId);
        Color loserColor = (indexLoserColor != -1) ? AnimationManager.Instance.listColor[indexLoserColor] : regionView.getColor();
        
        int indexWinnerColor = GameController.Instance.nations.indexForNation(winnerNationId);
        Color winnerColor = (indexWinnerColor != -1) ? AnimationManager.Instance.listColor[indexWinnerColor] : regionView.getColor();
        
        if (instantChangeColor) {
            StartCoroutine(LerpRegionColor(loserColor, winnerColor, regionView, time:0));
        } else {
            StartCoroutine(LerpRegionColor(loserColor, winnerColor, regionView, regionAcquiredRegionColorSpeed));
        }
    }
    
    /// <summary>
    /// The highlighted colour is the nation colour plus Preferences.selectRegionAdditionalColor,
    /// added component by component. A lerp starts only when the region is not already at the
    /// requested colour, unless forceColorPlayback is set. The frontier update runs right away
    /// rather than after the lerp.
    /// </summary>
    public void RegionHighlightColor(RegionView regionView, NationId nationId, bool highlighted, bool forceColorPlayback=false) {
        if (regionView == null) {
            Debugger.LogWarning(">> AnimationController >> RegionHighlightColor : regionView == null");
            return;
        }
        
        Color regionViewColor = regionView.getColor();
        int indexRVColor = GameController.Instance.nations.indexForNation(nationId);
        Color nationColor = (indexRVColor != -1) ? AnimationManager.Instance.listColor[indexRVColor] : regionViewColor;
        Color selectedNationColor = nationColor + Preferences.selectRegionAdditionalColor;

        if (highlighted) {
            if (forceColorPlayback || regionViewColor != selectedNationColor) {
                StartCoroutine(LerpRegionColor(regionViewColor, selectedNationColor, regionView, regionAcquiredRegionColorSpeed));
            }
        } else { 
            if (forceColorPlayback || regionViewColor != nationColor) {
                StartCoroutine(LerpRegionColor(regionViewColor, nationColor, regionView, regionAcquiredRegionColorSpeed));
            }
        }
        
        //Reset nation frontiers colors
        regionView.updateFrontierColor();
    }
    
    /// <summary>
    /// Hides any burning marker, shows the newly-acquired marker shrinking from 3x to 1x, and
    /// starts the region colour lerp from loser to winner. None of these steps is awaited, so
    /// callers wait on their own for the colour to settle.
    /// </summary>
    public IEnumerator RegionAcquiredAnimation(RegionView defenderRegionView, NationId loserNationId=null, NationId winnerNationId=null) {
        if (defenderRegionView == null) {
            Debugger.LogWarning(">> AnimationController >> RegionAcquiredAnimation : defenderRegionView == null");
            yield break;
        }
        
        //Hide burning anchors
        RegionAnchorView[] regionBurningAnchorViews = showAnchorWithType(defenderRegionView, RegionAnchorType.Burning, false);
        
        //Show acquired anchors
        RegionAnchorView[] regionAcquiredAnchorViews = showAnchorWithType(defenderRegionView, RegionAnchorType.NewlyAcquired, true);
        StartCoroutine(LerpScaleAnchor(regionAcquiredAnchorViews[0].gameObject, new Vector2(3, 3), new Vector2(1, 1), UIWidget.Pivot.Center, regionAcquiredAnchorScaleSpeed));
        
        //Region color change
        RegionNationChangeColor(defenderRegionView, loserNationId, winnerNationId);
    }
    
    /// <summary>
    /// The reverse of RegionAcquiredAnimation: the acquired marker is hidden, and the burning
    /// marker is shown and shrunk from 3x to 1x, this time awaited.
    /// </summary>
    public IEnumerator RegionBurningAnimation(RegionView defenderRegionView) {
        if (defenderRegionView == null) {
            Debugger.LogWarning(">> AnimationController >> RegionBurningAnimation : defenderRegionView == null");
            yield break;
        }
        
        //Hide acquired anchors
        RegionAnchorView[] regionAcquiredAnchorViews = showAnchorWithType(defenderRegionView, RegionAnchorType.NewlyAcquired, false);
        
        //Show burning anchors
        RegionAnchorView[] regionBurningAnchorViews = showAnchorWithType(defenderRegionView, RegionAnchorType.Burning, true);
        yield return StartCoroutine(LerpScaleAnchor(regionBurningAnchorViews[0].gameObject, new Vector2(3, 3), new Vector2(1, 1), UIWidget.Pivot.Center, regionAcquiredAnchorScaleSpeed));
    }
    
    //Couleurs des ports adjacents
    public IEnumerator UpdateSeaPortsNearRegion(Region region, NationId winningNation) {
        // Recolours the sea-port anchors around a port region for the winning nation. For each
        // adjacent sea region, it compares this region's navy with the strongest navy among that
        // sea's neighbouring major regions. A port anchor is recoloured when this region's navy is
        // equal or larger, so ties go to this region. Example: 30 against a best of 30 recolours;
        // 29 does not.
        if (region == null || region.port == false) {
            Debugger.LogWarning(">> AnimationController >> UpdateSeaPortsNearRegion : region == null || !region.port");
            yield break;
        }        
        int currentRegionNewNavyLifePoints = (int)region.unitLifePointsForType(UnitType.Navy);        
        RegionConnection[] connections = region.connectionsForType(RegionConnectionType.AdjacentSeaGround);
        if (connections == null || connections.Length == 0) {
            Debugger.LogWarning(">> Animation Controller >> UpdateSeaPortsNearRegion : connections == null || connections.Length == 0");
            yield break;
        }
        Color winningNationColor=winningNation.toNation().graphic;
        foreach (RegionConnection connection in connections) {
            RegionView connectionRegionView = GameController.Instance.regions.viewForRegion(connection.idRegion.toRegion())[0];
            // Only connections whose view is a SeaRegionView have a port anchor to recolour.
            if (connectionRegionView == null || connectionRegionView as SeaRegionView == null) {
                continue;
            }
            Region majorRelatedRegion = GameController.Instance.regions.adjacentMajorRegionWithHighestUnitType(connection.idRegion, UnitType.Navy, true);
            if (majorRelatedRegion == null) {
                continue;
            }
            int destinationRegionHighestLifePoints = (int)majorRelatedRegion.unitLifePointsForType(UnitType.Navy);
            
            //Compare navy equal or superior to destination regions
            if (currentRegionNewNavyLifePoints >= destinationRegionHighestLifePoints) {
                RegionAnchorView regionAnchorView = (connectionRegionView as SeaRegionView).seaPortAnchorView();
                if (regionAnchorView == null) {
                    continue;
                }
                UISprite anchorSprite = regionAnchorView.gameObject.GetComponent<UISprite>();
                if (anchorSprite == null) {
                    continue;
                }
                regionAnchorView.show(true);
                StartCoroutine(LerpAnchorColor(anchorSprite, winningNationColor, regionAcquiredRegionColorSpeed));
            }
		}
    }

    //Hide sea port anchors and connection views
    private void showSeaPortAnchors(bool enable) {
        // For every region, hides the connection views whatever the argument, and shows or hides
        // the sea-port anchor of each sea region according to enable. Callers pass false after
        // camera moves.
        foreach(Region region in GameController.Instance.regions.list) {
			RegionView[] regionViews=GameController.Instance.regions.viewForRegion(region);
            regionViews[0].showConnectionViews(false);
            if (regionViews[0] as SeaRegionView != null) {
                regionViews[0].GetComponent<SeaRegionView>().seaPortAnchorView().show(enable);
            }
        }
    }
    #endregion
    #endregion
    
    #region "XXX"
    /// <summary>
    /// LookRotation turns the forward axis toward the target; it is used to aim projectiles and
    /// muzzle particles.
    /// </summary>
    private Quaternion look(Vector3 posCible, Vector3 posTransform) {
        return Quaternion.LookRotation(posCible - posTransform);
    }

    /// <summary>
    /// Resolves the RegionAnchorUnitView on the object and forwards to the overload below.
    /// </summary>
    private void showUnit(GameObject gameObject, MoveOrder order = null, bool visible = true) {
        if (gameObject == null) {
            Debugger.LogWarning(" >> AnimationController >> showUnit : gameObject == null");
            return;
        }
        showUnit(gameObject.GetComponent<RegionAnchorUnitView>(), order, visible);
    }

    /// <summary>
    /// Shows or hides both the nation flag and the unit sprite together.
    /// </summary>
    private void showUnit(RegionAnchorUnitView regionAnchorUnitView, MoveOrder order = null, bool visible = true) {
        if (regionAnchorUnitView == null) {
            Debugger.LogWarning(" >> AnimationController >> showUnit : regionAnchorUnitView== null");
            return;
        }
        regionAnchorUnitView.nationFlag.enabled = visible;
        regionAnchorUnitView.GetComponent<UISprite>().enabled = visible;
    }

    /// <summary>
    /// Enables or disables the sprite of every anchor of one type in the region and returns those
    /// anchors, or null when there are none.
    /// </summary>
    private RegionAnchorView[] showAnchorWithType(RegionView regionView, RegionAnchorType anchorType, bool state) {
        if (regionView == null) {
            Debugger.LogWarning(" >> AnimationController >> showAnchorWithType : regionView == null");
            return null;
        }
        RegionAnchorView[] regionAnchorView = regionView.regionAnchorViewForType(anchorType);
        if (regionAnchorView == null || regionAnchorView.Length == 0) {
            return null;
        }

        foreach(RegionAnchorView anchor in regionAnchorView) {
            UISprite sprite = anchor.GetComponent<UISprite>();
            sprite.enabled = state;
        }

        return regionAnchorView;
    }

    private void hideUnitLabel(UILabel label) {
        if (label == null) {
            return;
        }
        label.enabled = false;
    }

    /// <summary>
    /// Hides the unit count label of an object that carries a RegionAnchorUnitView.
    /// </summary>
    private void hideUnitLabel(GameObject gameObject) {
        if (gameObject == null) {
            return;
        }
        UILabel label = gameObject.GetComponent<RegionAnchorUnitView>().unitCount;
        if (label == null) {
            return;
        }
        hideUnitLabel(label);
    }

    /// <summary>
    /// Sets text, colour and visibility together, so a label never shows new text in its old
    /// colour.
    /// </summary>
    private void showUnitLabel(UILabel label, Color startColor, string valeur) {
        if (label == null) {
            return;
        }
        label.text = valeur;
        label.color = startColor;
        label.enabled = true;
    }

    /// <summary>
    /// Shows "+N", in yellow for zero and green otherwise.
    /// </summary>
    private void showUnitLifepointGain(UILabel label, uint valeur) {
        if (label == null) {
            return;
        }
        Color color = (valeur == 0) ? (flawlessColor) : (gainColor);
        showUnitLabel(label, color, "+" + valeur);
    }

    /// <summary>
    /// Only a zero value makes a sound, the no-damage cue for the given unit type; any other value
    /// is silent.
    /// </summary>
    private void playUnitLifePointSound(UnitType unitType, uint valeur, GameObject parent) {
        if (parent == null) {
            return;
        }

        if (unitType == UnitType.Army) {
            if (valeur == 0) {
                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_ArmyNoDamage, parent);
            }
        } else if (unitType == UnitType.Navy) {
            if (valeur == 0) {
                MonoSingleton<SoundManager>.Instance.addAndPlayEmbeddedSFX(Preferences.COM_NavyNoDamage, parent);
            }
        }
    }

    private void hideUnitLifepointLoss(UILabel label) {
        if (label == null) {
            return;
        }
        label.enabled = false;
    }

    /// <summary>
    /// Shows the loss with a fixed text prefix, yellow for zero and red otherwise.
    /// </summary>
    private void showUnitLifepointLoss(UILabel label, uint valeur) {
        if (label == null) {
            return;
        }
        Color color = (valeur == 0) ? (flawlessColor) : (lossColor);
        showUnitLabel(label, color, "{Dead}" + valeur);
    }
    
    /// <summary>
    /// The colour depends on whether the number changed: if the label already shows the same value
    /// it turns yellow, otherwise green. Example: a label reading "65" given 65 turns yellow, given
    /// 70 turns green.
    /// </summary>
    private void showUnitTotalLifepointGain(UILabel label, uint valeur) {
        if (label == null) {
            return;
        }
        Color color = (label.text == valeur.ToString()) ? (flawlessColor) : (gainColor);
        showUnitLabel(label, color, "" + valeur);
    }

    /// <summary>
    /// Same comparison as for gains, with red for a changed total.
    /// </summary>
    private void showUnitTotalLifepointLoss(UILabel label, uint valeur) {
        if (label == null) {
            return;
        }
        Color color = (label.text == valeur.ToString()) ? (flawlessColor) : (lossColor);
        showUnitLabel(label, color, "" + valeur);
    }

    /// <summary>
    /// Shows a plain number in the neutral colour; the GameObject overload below reaches it through
    /// the RegionAnchorUnitView's count label.
    /// </summary>
    private void showUnitLifepoints(UILabel label, uint valeur) {
        if (label == null) {
            return;
        }
        Color color = (neutralColor);
        showUnitLabel(label, color, "" + valeur);        
        label.enabled = true;
    }

    private void showUnitLifepoints(GameObject gameObject, uint valeur) {
        if (gameObject == null) {
            return;
        }
        UILabel label = gameObject.GetComponent<RegionAnchorUnitView>().unitCount;
        if (label == null) {
            return;
        }
        showUnitLifepoints(label, valeur);
    }
    
    #region "Animation Specific XXX"

    /// <summary>
    /// Faces a unit clone toward a point. When the point lies to the right (unit x &lt; target x),
    /// the sprite is flipped horizontally and the flag is moved to the positive-x side; otherwise
    /// the sprite is unflipped and the flag is moved to the negative-x side. Only the sign of the
    /// flag's x changes; its distance stays the same.
    /// </summary>
    private void lookAtUnit(Transform unitTransform, Vector3 lookat) {
        if (unitTransform == null) {
            Debugger.LogWarning(" >> AnimationController >> lookAtUnit : unitTransform == null");
            return;
        }
        
        //Flip sprite horizontally as needed
        UISprite sprite = unitTransform.GetComponent<UISprite>();
        if (sprite == null) {
            return;
        }
        if (unitTransform.position.x < lookat.x) {
            sprite.flip = UISprite.Flip.Horizontally;
        } else {
            sprite.flip = UISprite.Flip.Nothing;
        }

        //Flip flag as needed
        RegionAnchorUnitView regionAnchorUnitView = unitTransform.GetComponent<RegionAnchorUnitView>();
        if (regionAnchorUnitView == null) {
            return;
        }
        if (unitTransform.position.x < lookat.x) {
            regionAnchorUnitView.nationFlag.transform.localPosition = new Vector3(Mathf.Abs(regionAnchorUnitView.nationFlag.transform.localPosition.x), regionAnchorUnitView.nationFlag.transform.localPosition.y, regionAnchorUnitView.nationFlag.transform.localPosition.z);
        } else {
            regionAnchorUnitView.nationFlag.transform.localPosition = new Vector3(-Mathf.Abs(regionAnchorUnitView.nationFlag.transform.localPosition.x), regionAnchorUnitView.nationFlag.transform.localPosition.y, regionAnchorUnitView.nationFlag.transform.localPosition.z);
        }
    }
    
    //Army & Navy weapon - destroy projectile
    private void DestroyProjectile(Projectile projectileTir) {

        // Each part is destroyed only if it still exists. A part already destroyed, for example by
        // the camera cleanup at the end of a combat, compares equal to null and is skipped.
        if (projectileTir.explosionParticule != null) {
            Destroy(projectileTir.explosionParticule);
        }

        if (projectileTir.shotParticule != null) {
            Destroy(projectileTir.shotParticule);
        }

        if (projectileTir.projectile != null) {
            Destroy(projectileTir.projectile);
        }
    }
    
    #region "Embarqued Movement"
    /// <summary>
    /// An embarked move is one that moved both navy and army life points.
    /// </summary>
    private bool isEmbarquedMovement(MoveOrder order) {
        if (order == null) {
            Debugger.LogWarning(" >> AnimationController >> isEmbarquedMovement : order == null");
            return false;
        }
        if (isNavyMovement(order) && isArmyMovement(order)) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Decided from the order's result: any moved navy life points make it a navy move.
    /// </summary>
    private bool isNavyMovement(MoveOrder order) {
        if (order == null) {
            Debugger.LogWarning(" >> AnimationController >> isNavyMovement : order == null");
            return false;
        }
        if ((order.result as MoveOrderResult).movedNavyUnitLifePoints > 0) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Decided the same way from the moved army life points.
    /// </summary>
    private bool isArmyMovement(MoveOrder order) {
        if (order == null) {
            Debugger.LogWarning(" >> AnimationController >> isArmyMovement : order == null");
            return false;
        }
        if ((order.result as MoveOrderResult).movedArmyUnitLifePoints > 0) {
            return true;
        } else {
            return false;
        }
    }
    #endregion
    #endregion
    #endregion
}
