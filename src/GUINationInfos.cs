/*
 * Shows a summary of the current player's nation in labels: treasury and spending, region count
 * and summed region income, score, army and navy losses and kills, combat factors and costs, and
 * the count and spending of spy, subversion and economic help orders. Start reads the current
 * player and nation from GameController, queries StatisticsManager from the previous turn, and
 * writes every assigned label once; unassigned labels are skipped and nation-based values fall
 * back to "-". Awake hides the panel so fadeIn can reveal it, fadeOut plays the tween backwards
 * and closes the scene when it ends, and onWarReport opens the war report only when the previous
 * turn had battles.
 */
using UnityEngine;

public class GUINationInfos : MonoBehaviour {

    /// <summary>
    /// Every label field is optional: Start writes a label only when it is assigned in the
    /// inspector.
    /// </summary>
    public  UILabel        treasurySpentValue      ;
    public  UILabel        treasuryValue           ;
    public  UILabel        regionsCountValue       ;
    public  UILabel        scoreValue              ;
    public  UILabel        regionsIncomeValue      ;
	/// <summary>
	/// For each loss and kill row, the army and navy versions use the same StatisticsManager call
	/// with only the UnitType changed.
	/// </summary>
	public  UILabel        armyLossesDefenseValue  ;
	public  UILabel        armyLossesAttackValue   ;
	public  UILabel        navyLossesDefenseValue  ;
	public  UILabel        navyLossesAttackValue   ;
	public  UILabel        armyKillsDefenseValue   ;
	public  UILabel        armyKillsAttackValue    ;
	public  UILabel        navyKillsDefenseValue   ;
	public  UILabel        navyKillsAttackValue    ;
	public  UILabel        armyOffensiveFactorValue;
	public  UILabel        navyOffensiveFactorValue;
	public  UILabel        armyDefensiveFactorValue;
	public  UILabel        navyDefensiveFactorValue;

    public  UILabel        navyCostValue           ;
    public  UILabel        armyCostValue           ;
    public  UILabel        spyOrderCostValue       ;
    public  UILabel        spyOrderCountValue      ;
    public  UILabel        subversionOrderCostValue;
    public  UILabel        subversionOrderCountValue;
    public  UILabel        EcoHelpOrderCostValue;

    public  UILabel        EcoHelpOrderCountValue;

    /// <summary>
    /// This is a UILabel, not a button: Start only sets its text to the localized war report title.
    /// </summary>
    public  UILabel        warReportButton;

    public  UIButton       warReport;

	public  UIButton        flashInfo;

	// Use this for initialization
	void Awake () {
        // Alpha 0 keeps the panel invisible from the first frame until the TweenAlpha started in
        // Start fades it in.
        UIPanel __p = gameObject.GetComponent<UIPanel>();
        if(__p != null)
            __p.alpha = 0;
    }
	
	void Start () {
        // Defaults used when there is no current player: a null nation makes the nation-based
        // labels show "-", and noID is still passed to the order statistics queries below.
        Nation __currentNation = null;
        PlayerId __currentPlayerId = (PlayerId)TallenorId.noID;
        uint __regionIncome = 0;
        // Passed as the from-turn argument of every statistics query; it becomes turnCount - 1, so
        // on turn 5 the queries use turn 4, and it stays 0 when there is no scenario.
        int __fromTurn = 0;

        // Started before any data is read, so the fade runs even when no player or nation is
        // available.
        fadeIn();

        if(MonoSingleton<GameController>.Instance.scenario != null && MonoSingleton<GameController>.Instance.scenario.current != null)
        {
            __fromTurn = MonoSingleton<GameController>.Instance.scenario.current.turnCount - 1;
        }

		if(MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null)
		{
			__currentPlayerId = MonoSingleton<GameController>.Instance.players.current.id;
            __currentNation = MonoSingleton<GameController>.Instance.players.current.nationId.valid() ? MonoSingleton<GameController>.Instance.players.current.nationId.toNation() : null;
		}

        if(treasurySpentValue != null)
        {
            if(__currentNation != null)
                treasurySpentValue.text = LocalizeManager.formatLocalDevise(MonoSingleton<StatisticsManager>.Instance.treasurySpent(__fromTurn, __currentPlayerId));
            else
                treasurySpentValue.text = "-";
        }

        if(treasuryValue != null)
        {
            if(__currentNation != null)
				treasuryValue.text = LocalizeManager.formatLocalDevise(__currentNation.treasury);
            else
                treasuryValue.text = "-";
        }

        if(regionsCountValue != null)
        {
            if(__currentNation != null && MonoSingleton<GameController>.Instance.regions != null)
            {
                // Besides the count, this block sums the income of the nation's regions into
                // __regionIncome, which regionsIncomeValue reads further down; when
                // regionsCountValue is not assigned the sum is never computed and the income label
                // shows 0.
                RegionId[] __regions = MonoSingleton<GameController>.Instance.regions.regionsForNation(__currentNation.id);
                // A null array counts as zero regions.
                int __count = __regions != null ? __regions.Length : 0;

                for(int __i=0;__i < __count;++__i)
                {
                    // Invalid ids still count toward the displayed region count but add 0 income.
                    // Example: two valid regions with incomes 100 and 250 plus one invalid id give
                    // a count of 3 and an income of 350.
                    __regionIncome += __regions[__i].valid() ? __regions[__i].toRegion().income : 0;
                }

				regionsCountValue.text = LocalizeManager.formatLocalNumber(__count);
            }
			else
                regionsCountValue.text = "-";
        }

        if(scoreValue != null)
        {
            if(__currentNation != null)
				scoreValue.text = LocalizeManager.formatLocalNumber(__currentNation.pvScore);
            else
                scoreValue.text = "-";
        }

        if(regionsIncomeValue != null)
        {
			if(__currentNation != null)
				regionsIncomeValue.text = LocalizeManager.formatLocalDevise(__regionIncome);
			else
				regionsIncomeValue.text = "-";
        }

        if(armyLossesDefenseValue != null && __currentNation != null)
        {
        	if(__currentNation != null)
				armyLossesDefenseValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.defenseLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Army, true));
			else
				armyLossesDefenseValue.text = "-";
        }

		if(armyLossesAttackValue != null)
		{
			if(__currentNation != null)
				armyLossesAttackValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.attackerLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Army));
			else
				armyLossesAttackValue.text = "-";
		}

		if(navyLossesDefenseValue != null)
		{
			if(__currentNation != null)
				navyLossesDefenseValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.defenseLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Navy, true));
			else
				navyLossesDefenseValue.text = "-";
		}

		if(navyLossesAttackValue != null)
		{
			if(__currentNation != null)
				navyLossesAttackValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.attackerLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Navy));
			else
				navyLossesAttackValue.text = "-";
		}

		if(armyKillsDefenseValue != null)
		{
			if(__currentNation != null)
				armyKillsDefenseValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.defenseLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Army, false));
			else
				armyKillsDefenseValue.text = "-";
		}

		if(armyKillsAttackValue != null)
		{
			if(__currentNation != null)
				armyKillsAttackValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.defenderLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Army));
			else
				armyKillsAttackValue.text = "-";
		}

		if(navyKillsDefenseValue != null)
		{
			if(__currentNation != null)
				navyKillsDefenseValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.defenseLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Navy, false));
			else
				navyKillsDefenseValue.text = "-";
		}

		if(navyKillsAttackValue != null)
		{
			if(__currentNation != null)
				navyKillsAttackValue.text = LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.defenderLifePointsLost(__fromTurn, __currentPlayerId, UnitType.Navy));
			else
				navyKillsAttackValue.text = "-";
		}

		if(armyOffensiveFactorValue != null)
		{
			if(__currentNation != null)
				armyOffensiveFactorValue.text = LocalizeManager.formatLocalNumber(__currentNation.army.offensiveFactor);
			else
				armyOffensiveFactorValue.text = "-";
		}

		if(navyOffensiveFactorValue != null)
		{
			if(__currentNation != null)
				navyOffensiveFactorValue.text = LocalizeManager.formatLocalNumber(__currentNation.navy.offensiveFactor);
			else
				navyOffensiveFactorValue.text = "-";
		}

		if(armyDefensiveFactorValue != null)
		{
			if(__currentNation != null)
				armyDefensiveFactorValue.text = LocalizeManager.formatLocalNumber(__currentNation.army.defensiveFactor);
			else
				armyDefensiveFactorValue.text = "-";
		}

		if(navyDefensiveFactorValue != null)
		{
			if(__currentNation != null)
				navyDefensiveFactorValue.text = LocalizeManager.formatLocalNumber(__currentNation.navy.defensiveFactor);
			else
				navyDefensiveFactorValue.text = "-";
		}
        
		if(armyCostValue != null)
		{
			if(__currentNation != null)
				armyCostValue.text = LocalizeManager.formatLocalDevise((uint)__currentNation.army.cost);
			else
				armyCostValue.text = "-";
		}

		if(navyCostValue != null)
		{
			if(__currentNation != null)
				navyCostValue.text = LocalizeManager.formatLocalDevise((uint)__currentNation.navy.cost);
			else
				navyCostValue.text = "-";
		}

        // The order rows do not depend on the nation: they query by __currentPlayerId, which is
        // noID when there is no current player, and they never fall back to "-".
        if(spyOrderCostValue != null)
        {
            spyOrderCostValue.text = LocalizeManager.formatLocalDevise(MonoSingleton<StatisticsManager>.Instance.orderTreasurySpent(__fromTurn, __currentPlayerId, OrderType.Spy));
        }

        if(spyOrderCountValue != null)
        {
            // Order counts are shown with ToString rather than formatLocalNumber.
            spyOrderCountValue.text = MonoSingleton<StatisticsManager>.Instance.nbOrdersForType(__fromTurn, __currentPlayerId, OrderType.Spy).ToString();
        }

        if(subversionOrderCountValue != null)
        {
            subversionOrderCountValue.text = MonoSingleton<StatisticsManager>.Instance.nbOrdersForType(__fromTurn, __currentPlayerId, OrderType.Subversion).ToString();
        }

        if(subversionOrderCostValue != null)
        {
            subversionOrderCostValue.text = LocalizeManager.formatLocalDevise(MonoSingleton<StatisticsManager>.Instance.orderTreasurySpent(__fromTurn, __currentPlayerId, OrderType.Subversion));
        }


        if(EcoHelpOrderCountValue != null)
        {
            EcoHelpOrderCountValue.text = MonoSingleton<StatisticsManager>.Instance.nbOrdersForType(__fromTurn, __currentPlayerId, OrderType.EconomicHelp).ToString();
        }

        if(EcoHelpOrderCostValue != null)
        {
            EcoHelpOrderCostValue.text = LocalizeManager.formatLocalDevise(MonoSingleton<StatisticsManager>.Instance.orderTreasurySpent(__fromTurn, __currentPlayerId, OrderType.EconomicHelp));
        }

        if(warReportButton != null)
        {
            warReportButton.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIWarReport_Title);
        }
    }


    /// <summary>
    /// Sets the tween duration from Preferences and plays it forward; Start calls this, and it does
    /// nothing when the object has no TweenAlpha.
    /// </summary>
    public  void    fadeIn()
    {
        TweenAlpha __t = gameObject.GetComponent<TweenAlpha>();
        if(__t != null)
        {
            __t.duration = Preferences.guiAppearFadeInDurationTime;
            __t.PlayForward();
        }
    }

    /// <summary>
    /// Plays the tween in reverse to fade the panel out and registers onClose as its finish
    /// callback, so the scene closes only after the fade completes; without a TweenAlpha neither
    /// happens.
    /// </summary>
    public  void    fadeOut()
    {
        TweenAlpha __t = gameObject.GetComponent<TweenAlpha>();
        if(__t != null)
        {
            __t.duration = Preferences.guiAppearFadeOutDurationTime;
            __t.PlayReverse();
            __t.SetOnFinished(new EventDelegate.Callback(onClose));
        }
    }

    public  void    onWarReport()
    {
        // Opens the report only when scenario, players and both current entries exist and
        // StatisticsManager counts at least one battle for the current player on turnCount - 1,
        // the same turn Start uses; otherwise an alert is shown with okAlert as its callback.
        if(MonoSingleton<GameController>.Instance.scenario != null && MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.scenario.current != null && MonoSingleton<GameController>.Instance.players.current != null  && MonoSingleton<StatisticsManager>.Instance.nbBattle(MonoSingleton<GameController>.Instance.scenario.current.turnCount - 1, MonoSingleton<GameController>.Instance.players.current.id) > 0)
        {
            MonoSingleton<GameController>.Instance.showGUIWarReport();
            MonoSingleton<SoundManager>.Instance.playJingle(Preferences.EVT_WarReportShow);
        }
        else
        MonoSingleton<AlertManager>.Instance.alertNoWarReport(okAlert);
    }

    /// <summary>
    /// Reached through the fadeOut tween callback; asks GameController to close its current scene.
    /// </summary>
    public  void    onClose()
    {
        MonoSingleton<GameController>.Instance.closeCurrentScene();
    }
    
    /// <summary>
    /// Empty callback for the no-war-report alert, so dismissing it has no further effect.
    /// </summary>
    protected void okAlert()
    {
    }
}
