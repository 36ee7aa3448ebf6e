/*
 * Fills a panel with details of the region selected in GameController: name, flag, ranks, PV,
 * income, theater, army and navy counts, port, supply center, fortification, terrain, economic
 * help and theater bonus. Values for the player's own region are exact; for another nation's
 * region, income and unit counts come from the player's spy data, each with a rate widget whose
 * level accuracySpyLevel derives from the spy approximation coefficient, and otherwise a
 * hidden-information string is shown. Awake hides the panel and may show a one-time tutorial help
 * alert, Start fills the widgets and fades in, and fadeOut closes the scene after its tween.
 */
using UnityEngine;

public class GUIRegionInfos : MonoBehaviour {

    /// <summary>
    /// All widget fields are optional and Start touches each only when assigned; feature sprites
    /// and labels are shown or hidden through enabled.
    /// </summary>
    public  UILabel        regionName              ;
    public  UILabel        regionPV                ;
    public  UILabel        regionIncome            ;
    public  UILabel        regionTheater           ;
    public  UILabel        regionUnitsArmy         ;
    public  UILabel        regionUnitsNavy         ;
    public  UILabel        regionEconomicRank      ;
    public  UILabel        regionMilitaryRank      ;
    public  UILabel        regionPortLabel         ;
    public  UILabel        regionSupplyCenterDefenseLabel;
    public  UILabel        regionSupplyCenterIncomeLabel;
    public  UILabel        regionFortifiedLabel    ;

    public  UILabel        regionLandTypeLabel     ;
    public  UILabel        regionEcoHelpedCashAmountLabel;
    public  UILabel        regionEcoHelpedUnitAmountLabel;
    public  UILabel        regionTheaterBonusLabel;

     public  UISprite        regionSupplyCenterDefense;
    public  UISprite        regionSupplyCenterIncome;


    public  UISprite        regionPort              ;
    public  UISprite        regionCity              ;
    public  UISprite        regionFortified         ;
    public  UISprite        regionNationFlag        ;
    public  UISprite        regionLandTypeSprite    ;
    public  UISprite        regionEcoHelpedCashAmountSprite;
    public  UISprite        regionEcoHelpedUnitAmountSprite;
    public  UISprite        regionTheaterBonusSprite;

    /// <summary>
    /// Hidden at the start of Start and shown again only when a value for another nation's region
    /// is taken from spy data.
    /// </summary>
    public	TallenorRate		incomeSpyRate           ;
    public	TallenorRate		armySpyRate             ;
    public	TallenorRate		navySpyRate             ;

	// Use this for initialization
	void Awake () {
        // Starts the panel fully transparent so the fade started in Start reveals it.
        UIPanel __p = gameObject.GetComponent<UIPanel>();
        if(__p != null)
            __p.alpha = 0;

        // mode tutorial
        if(MonoSingleton<GameController>.Instance.userProfile != null)
            testAutoShowHelpAlert();
    }
	
	void Start () {
        // One level count shared by all three spy rate widgets, passed both to accuracySpyLevel
        // and to setRate.
        int nbDesiredLevels = 3;

        Region __r;
        bool __myRegion = false;
        SpyData __spyData = null;

        fadeIn();

        // With nothing selected, Start returns right after fadeIn, so the panel fades in with its
        // widgets unchanged.
        if(MonoSingleton<GameController>.Instance.regions == null || MonoSingleton<GameController>.Instance.regions.currentSelected == null)
        {
            return;
        }

        __r = MonoSingleton<GameController>.Instance.regions.currentSelected;

        if(__r == null)
        {
            return;
        }

        if(incomeSpyRate != null)
        {
            incomeSpyRate.show(false);
        }
        if(armySpyRate != null)
            armySpyRate.show(false);

        if(navySpyRate != null)
            navySpyRate.show(false);

        if(MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null)
        {
            // The region counts as the player's when its nationId equals the player's nationId.
            // Spy data is fetched only for other regions and may be null, in which case their
            // income and unit counts show stringHiddenRegionInformation.
            __myRegion = MonoSingleton<GameController>.Instance.players.current.nationId == __r.nationId;
            if(!__myRegion)
            {
                __spyData = MonoSingleton<GameController>.Instance.players.current.spyDataForRegionId(__r.id);
            }
        }

        if(__r == null)
        {
            return;
        }

		if(regionName != null)
        {
            regionName.text = __r.name;
        }

        // The sprite name is the nation's flag name plus "_Normal"; it is set only for a region
        // with a valid nation and a sprite whose atlas has a non-empty name.
        if(regionNationFlag != null && __r.nationId.valid() && regionNationFlag.atlas.name != string.Empty)
        {
            regionNationFlag.spriteName = ResourceManager.flagNameForNation(__r.nationId.toNation()) + "_Normal";
        }

        if(regionEconomicRank != null)
        {
            // Ranks are shown for every region, owned or not, through readableRank.
            regionEconomicRank.text = readableRank(__r.economicRank);
        }

        if(regionMilitaryRank != null)
        {
            regionMilitaryRank.text = readableRank(__r.militaryRank);
        }

        if(regionPV != null)
        {
            // PV has no spy estimate: other nations' regions always show the hidden-information
            // string.
            if(__myRegion)
                regionPV.text = LocalizeManager.formatLocalNumber(__r.pvValue);
            else 
                regionPV.text = Preferences.stringHiddenRegionInformation;
        }

        if(regionIncome != null)
        {
            if(__myRegion)
                regionIncome.text = LocalizeManager.formatLocalDevise(__r.income);
            else if(!__myRegion && __spyData != null)
            {
                // The spied income replaces the real one, and the rate widget gets a level from
                // the approximation coefficient, scaled by 100 to compare with the percent bounds
                // from Preferences.
                regionIncome.text = LocalizeManager.formatLocalDevise(__spyData.economicValue);
                if(incomeSpyRate != null)
                {
                    int __v = accuracySpyLevel(__spyData.economicApproxCoef * 100, Preferences.spyApproxPercentIncomeValueMin, Preferences.spyApproxPercentIncomeValueMax, nbDesiredLevels);
                    incomeSpyRate.show(true);
                    incomeSpyRate.setRate(__v, nbDesiredLevels);
                }
            }
            else 
                regionIncome.text = Preferences.stringHiddenRegionInformation;
        }

        if(regionTheater != null)
        {
            regionTheater.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(__r.theater);
        }
        
        if(regionUnitsArmy != null)
        {
            if(__myRegion)
            {
                UnitId __army = __r.unitIdForType(UnitType.Army);
                // The own region's count comes from its army unit, or 0 when the region has no
                // valid army unit id.
                regionUnitsArmy.text = LocalizeManager.formatLocalNumber(__army.valid() ? __army.toUnit().unitCount() : 0);
            }
            else if(!__myRegion && __spyData != null)
            {
                // The spied armyCount is passed through Army.unitCountForLifePoints to get the
                // displayed number; the navy branch below does the same with Navy.
                regionUnitsArmy.text = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(__spyData.armyCount));
                if(armySpyRate != null)
                {
                    int __v = accuracySpyLevel(__spyData.armyApproxCoef * 100, Preferences.spyApproxPercentArmyCountMin, Preferences.spyApproxPercentArmyCountMax, nbDesiredLevels);
                    armySpyRate.show(true);
                    armySpyRate.setRate(__v, nbDesiredLevels);
                }
            }
            else
                regionUnitsArmy.text = Preferences.stringHiddenRegionInformation;
        }

        if(regionUnitsNavy != null)
        {
            if(__myRegion)
            {
                UnitId __navy = __r.unitIdForType(UnitType.Navy);
                regionUnitsNavy.text = LocalizeManager.formatLocalNumber(__navy.valid() ? __navy.toUnit().unitCount() : 0);
            }
            else if(!__myRegion && __spyData != null)
            {
                regionUnitsNavy.text = LocalizeManager.formatLocalNumber(Navy.unitCountForLifePoints(__spyData.navyCount));
                if(navySpyRate != null)
                {
                    int __v = accuracySpyLevel(__spyData.navyApproxCoef * 100, Preferences.spyApproxPercentNavyCountMin, Preferences.spyApproxPercentNavyCountMax, nbDesiredLevels);
                    navySpyRate.show(true);
                    navySpyRate.setRate(__v, nbDesiredLevels);
                }
            }
            else
                regionUnitsNavy.text = Preferences.stringHiddenRegionInformation;
        }


        if(regionPort != null)
        {
            // Port, supply center and fort widgets are always filled but only visible when the
            // region has the feature.
            regionPort.enabled = __r.port;
        }

        if(regionPortLabel != null)
        {
            regionPortLabel.enabled = __r.port;
            regionPortLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_PortPresence);
        }

        if(regionSupplyCenterIncome != null)
        {
            regionSupplyCenterIncome.enabled = __r.supplyCenter;
        }

        if(regionSupplyCenterIncomeLabel != null)
        {
            regionSupplyCenterIncomeLabel.enabled = __r.supplyCenter;
            // The localized template receives Preferences.supplyCenterIncomeBonus formatted as
            // currency.
            regionSupplyCenterIncomeLabel.text  = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_SupplyCenterEconomicModifier_Value),
                LocalizeManager.formatLocalDevise(Preferences.supplyCenterIncomeBonus));
        }

        if(regionSupplyCenterDefense != null)
        {
            regionSupplyCenterDefense.enabled = __r.supplyCenter;
        }

        if(regionSupplyCenterDefenseLabel != null)
        {
            // Combat multipliers are inserted with plain ToString, unlike the currency values.
            regionSupplyCenterDefenseLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_SupplyCenterCombatModifier_Value),
                                                                Preferences.supplyCenterShotsMultiplier.ToString());
            regionSupplyCenterDefenseLabel.enabled = __r.supplyCenter;
        }

        if(regionFortified != null)
        {
            regionFortified.enabled = __r.fortified;
        }

        if(regionFortifiedLabel != null)
        {
            regionFortifiedLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_FortCombatModifier_Value),
                                                      Preferences.fortifiedShotsMultiplier.ToString());
            regionFortifiedLabel.enabled = __r.fortified;
        }

        if(regionLandTypeSprite != null && regionLandTypeSprite.atlas.name != string.Empty)
        {
            regionLandTypeSprite.spriteName = __r.landType.ToString();
        }

        if(regionLandTypeLabel != null)
        {
            string __name = MonoSingleton<LocalizeManager>.Instance.regionLandType2LocalizedStr(__r.landType);
            int __modifier = 0;

            // Terrain modifier shown in the label: Plain 0, Forest 1, Mountain 2, Desert 3, Jungle
            // 4, and any other land type keeps 0. Example: a Mountain region formats the template
            // with its localized land name and 2.
            if(__r.landType == RegionLandType.Plain)
                __modifier = 0;
            else if(__r.landType == RegionLandType.Forest)
                __modifier = 1;
            else if(__r.landType == RegionLandType.Mountain)
                __modifier = 2;
            else if(__r.landType == RegionLandType.Desert)
                __modifier = 3;
            else if(__r.landType == RegionLandType.Jungle)
                __modifier = 4;

            regionLandTypeLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TerrainCombatModifier_Value), __name, __modifier);
        }

        // Economic help is checked for turnCount itself, not turnCount - 1, for the current player
        // and this region. The label texts are set only when help exists, but the enabled flags
        // below are set either way, hiding the rows otherwise.
        bool __ecoHelped = MonoSingleton<GameController>.Instance.players.current != null && MonoSingleton<StatisticsManager>.Instance.ecoHelped(MonoSingleton<GameController>.Instance.scenario.current.turnCount, MonoSingleton<GameController>.Instance.players.current.id, __r.id);
        if(__ecoHelped)
        {

            if(regionEcoHelpedCashAmountLabel != null)
                regionEcoHelpedCashAmountLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_EconomicHelpCashAmount), 
                                        LocalizeManager.formatLocalDevise(MonoSingleton<StatisticsManager>.Instance.totalRegionEconomicHelpCashAmount(MonoSingleton<GameController>.Instance.scenario.current.turnCount, MonoSingleton<GameController>.Instance.players.current.id, __r)));

            if(regionEcoHelpedUnitAmountLabel != null)
                regionEcoHelpedUnitAmountLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_EconomicHelpUnitAmount),
                                        LocalizeManager.formatLocalNumber(MonoSingleton<StatisticsManager>.Instance.totalRegionEconomicHelpUnitAmount(MonoSingleton<GameController>.Instance.scenario.current.turnCount, MonoSingleton<GameController>.Instance.players.current.id, __r)));
        }

        if(regionEcoHelpedCashAmountSprite != null)
        {
            regionEcoHelpedCashAmountSprite.enabled = __ecoHelped;
        }

        if(regionEcoHelpedCashAmountLabel != null)
        {
            regionEcoHelpedCashAmountLabel.enabled = __ecoHelped;
        }

        if(regionEcoHelpedUnitAmountSprite != null)
        {
            // The unit amount row also needs the region to belong to a minor nation, via
            // isMinorRegion; the cash row does not.
            regionEcoHelpedUnitAmountSprite.enabled = __ecoHelped && isMinorRegion(__r.id);
        }

        if(regionEcoHelpedUnitAmountLabel != null)
        {
            regionEcoHelpedUnitAmountLabel.enabled = __ecoHelped && isMinorRegion(__r.id);
        }

        // The bonus applies only to the player's own region when theaterFullForRegion reports
        // true; the text is set only then, while label and sprite visibility follow the same flag.
        bool __theaterBonus = __myRegion && MonoSingleton<GameController>.Instance.regions.theaterFullForRegion(__r.id);
        if(regionTheaterBonusLabel != null)
        {
            if(__theaterBonus)
            {
                regionTheaterBonusLabel.text = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TheaterBonus_Value),
                                        LocalizeManager.formatLocalDevise(Preferences.theaterFullIncomeBonus));
            }

            regionTheaterBonusLabel.enabled = __theaterBonus;
        }
        if(regionTheaterBonusSprite != null)
        {
            regionTheaterBonusSprite.enabled = __theaterBonus;
        }
    }

    /// <summary>
    /// Returns the enum member's name as is; rank2LocalizedStrCode below does the same for ranks.
    /// </summary>
    protected string landType2LocalizedStrCode(RegionLandType type)
    {
        return type.ToString();
    }

    protected string rank2LocalizedStrCode(RegionRankType type)
    {
        return type.ToString();
    }

    /// <summary>
    /// Maps an approximation percentage onto nbDesiredLevels levels: the span between the two
    /// bounds is split into equal steps, and the first step boundary above approx picks the level,
    /// counted down from nbDesiredLevels. Values at or above the top bound give 1, and a level
    /// count of 0 returns 0 before any step is computed.
    /// </summary>
    protected int accuracySpyLevel(float approx, int rangeMin, int rangeMax, int nbDesiredLevels)
    {
        if(nbDesiredLevels == 0)
            return 0;

        // The bounds may be passed in either order; they are sorted into __minIn and __maxIn.
        int __minIn = Mathf.Min(rangeMin, rangeMax);
        int __maxIn = __minIn == rangeMin ? rangeMax : rangeMin;
        
        float __step = ((float)__maxIn - (float)__minIn) / nbDesiredLevels;

        // Example with bounds 10 and 40 and 3 levels: the step is 10, so approx 15 is below 20 at
        // i=1 and gives 3, approx 25 is first below 30 at i=2 and gives 2, and approx 35 or 45
        // gives 1.
        for(int i=1;i<=nbDesiredLevels;++i)
            if(__minIn + (__step* i) > approx)
            	return nbDesiredLevels + 1 - i;

        return 1;
    }

    /// <summary>
    /// Turns a rank into a single character for display; any rank not listed returns an empty
    /// string.
    /// </summary>
    protected string readableRank(RegionRankType rank)
    {
        if(rank == RegionRankType.Rank_0)
            return "0";
        if(rank == RegionRankType.Rank_A)
            return "A";
        if(rank== RegionRankType.Rank_B)
            return "B";
        if(rank == RegionRankType.Rank_C)
            return "C";
        if(rank == RegionRankType.Rank_D)
            return "D";

        return string.Empty;
    }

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
    /// As in the nation panel, onClose is registered as the finish callback, so the scene closes
    /// only when the reverse fade completes.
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

    public  void    onClose()
    {
        MonoSingleton<GameController>.Instance.closeCurrentScene();
    }

	/// <summary>
	/// Returns false for a null id, an id that resolves to no region, or a region without a valid
	/// nation; otherwise returns the owning nation's isMinor flag.
	/// </summary>
	public	static	bool	isMinorRegion(RegionId regionId)
	{
		if(regionId == null)
			return false;

		Region __region = regionId.toRegion();
		if(__region == null)
			return false;

		NationId __nationiD = __region.nationId;
		if(__nationiD == null || !__nationiD.valid())
			return false;

		return __nationiD.toNation().isMinor;
	}

    /// <summary>
    /// Shows the help only when tutorials are on and this alert is still flagged, then clears the
    /// flag so this profile does not show it automatically again.
    /// </summary>
    private void testAutoShowHelpAlert()
    {
        if(MonoSingleton<GameController>.Instance.userProfile.showTutorial && MonoSingleton<GameController>.Instance.userProfile.showRegionInfosHelpAlert)
        {
            showHelpAlert();

            MonoSingleton<GameController>.Instance.userProfile.showRegionInfosHelpAlert = false;
        }
    }

    /// <summary>
    /// Shows the help on demand, regardless of the tutorial flags.
    /// </summary>
    public void onShowHelpAlert()
    {
        showHelpAlert();
    }

    protected void showHelpAlert()
    {
        // The title is the localized infos command text in upper case and the body the region info
        // help text, shown as an INFO message box.
        MonoSingleton<GameController>.Instance.showAlert(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Infos).ToUpper(), MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_HelpAlert), MsBoxType.INFO);
    }
}
