/*
 * Decides, for each achievement, whether the human player has earned it by testing a
 * ScenarioController. TallenorAchievement holds the store identifier, the display text, the achieved
 * flag, the category and an optional required nation. Its testAchievement is a gate that rejects a
 * missing or non-human current player and a nation mismatch. Most subclasses either only fill data
 * in their constructor (region ids, theater names, a nation alias) and inherit the test, or
 * override testAchievement to call the gate first and then read statistics, units, orders,
 * treasury or profile counters. log builds a tab-separated summary that subclasses extend with
 * their own limits.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Root of every achievement. Its public fields are filled by subclass constructors before
/// testAchievement is ever called.
/// </summary>
public class TallenorAchievement
{
    /// <summary>
    /// Store identifier. Each subclass picks it in its constructor according to
    /// Preferences.enableGooglePlay.
    /// </summary>
    public string apiName;
    public string name;
    public string description;
    /// <summary>
    /// Starts false in the constructor and is printed by log.
    /// </summary>
    public bool achieved;

    /// <summary>
    /// Category chosen by each subclass, for example UserProfileStatistics or RegionStatistics.
    /// </summary>
    public AchievementType type;

    /// <summary>
    /// -1 means any nation. Any other value is converted to a NationId that must equal the current
    /// player's nation, so 3 makes every nation except NationId 3 fail the base test.
    /// </summary>
    public int requiredPlayerNationId;

    /// <summary>
    /// The defaults leave no nation restriction and no category until a subclass overrides them.
    /// </summary>
    public TallenorAchievement()
    {
        apiName = String.Empty;
        name = String.Empty;
        description = String.Empty;
        achieved = false;
        type = AchievementType.None;
        requiredPlayerNationId = -1;
    }

    /**
    * <summary>Must be reimplemented for each new Achievement, according to its special criteriums</summary>
    */
    public virtual bool testAchievement(ScenarioController sController)
    {
        // The order matters: each null test guards the member read after it. A missing controller,
        // player list, current player or id, or an id equal to TallenorId.noID, therefore yields false
        // instead of throwing.
        if (sController == null
            || sController.players == null
            || sController.players.current == null
            || sController.players.current.id == null
            || sController.players.current.id == TallenorId.noID)
        {
            return false;
        }
        // Only a human current player can pass, so the test always fails during an AI player's
        // turn.
        if (sController.players.current.playerType != PlayerType.Human)
        {
            return false;
        }
        // AchievementPlayerNationId is required for this achievement
        if (requiredPlayerNationId != -1
            && !isRequiredPlayerNationId(sController, requiredPlayerNationId))
        {
            return false;
        }
        // true here only means the shared preconditions hold. Overriding subclasses add their own
        // condition after this call.
        return true;
    }
    /// <summary>
    /// Subclasses append to this string rather than replace it.
    /// </summary>
    public virtual string log()
    {
        return String.Format("apiName: {0} - name: \"{1}\";\tdescription: \"{2}\";\tachieved: {3}", apiName, name, description, achieved);
    }
    /// <summary>
    /// Static equality check between the current player's nation and the given id. A null
    /// controller or -1 gives false, so the caller has to treat -1 as unrestricted itself, as
    /// testAchievement does. players.current is read without a test, so callers run it after the
    /// null checks in testAchievement.
    /// </summary>
    public static bool isRequiredPlayerNationId(ScenarioController sController, int requiredPlayerNationId)
    {
        if(sController == null || requiredPlayerNationId == -1)
        {
            return false;
        }
        // The int is cast to uint first, and that uint is then converted explicitly to NationId.
        NationId nationAchievementId = (NationId)(uint)requiredPlayerNationId;
        NationId nationPlayerId = sController.players.current.nationId;
        return nationPlayerId == nationAchievementId;
    }
}
/// <summary>
/// Sets only one theater name. TheaterListToConquerAchievement.testAchievement decides the result.
/// </summary>
public class ConquistadorAchievement : TheaterListToConquerAchievement
{
    public ConquistadorAchievement()
    {
        // Both branches assign the same identifier, so this achievement uses one id whatever the
        // setting.
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_CONQUISTADOR";
        }
        else
        {
            apiName = "ACH_CONQUISTADOR";
        }
        theaterNamesToConquer = new string[] { "South_America" };
    }
}

/// <summary>
/// Sets one region id and restricts the achievement to nation 3. The test itself is inherited.
/// </summary>
public class BlackPresidentAchievement : RegionsToConquerAchievement
{
    public BlackPresidentAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_BLACK_PRESIDENT";
        }
        else
        {
            apiName = "ACH_BLACK_PRESIDENT";
        }
        regionIdsToConquer = new uint[]{67};
        requiredPlayerNationId = 3;
    }
}

/// <summary>
/// Adds a turn limit on top of the inherited region test.
/// </summary>
public class BlitzkriegAchievement : RegionsToConquerAchievement
{
    /// <summary>
    /// Highest turnCount at which the achievement can still be granted.
    /// </summary>
    public uint conquerBeforeTurnNumber;

    public BlitzkriegAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_BLITZKRIEG";
        }
        else
        {
            apiName = "ACH_BLITZKRIEG";
        }
        regionIdsToConquer = new uint[]{36};
        requiredPlayerNationId = 1;
        conquerBeforeTurnNumber = 1;
    }

    public override bool testAchievement(ScenarioController sController)
    {
        // The comparison is inclusive, so with a limit of 1, turnCount 1 continues and turnCount 2
        // fails before the inherited test runs.
        if (sController.turnCount > conquerBeforeTurnNumber)
        {
            return false;
        }
        // Runs the inherited region test only after the cheaper turn check has passed.
        if (!base.testAchievement(sController))
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Five region ids, nation 3 only. There is no override, so the test is inherited.
/// </summary>
public class BushOnFireAchievement : RegionsToConquerAchievement
{
    public BushOnFireAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_BUSH_ON_FIRE";
        }
        else
        {
            apiName = "ACH_BUSH_ON_FIRE";
        }
        regionIdsToConquer = new uint[]{78, 21, 8, 80, 104};
        requiredPlayerNationId = 3;
    }
}

/// <summary>
/// Thirteen region ids with no nation restriction, since requiredPlayerNationId keeps its -1
/// default.
/// </summary>
public class CalifateAchievement : RegionsToConquerAchievement
{
    public CalifateAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_CALIFATE";
        }
        else
        {
            apiName = "ACH_CALIFATE";
        }
        //'Iraq', 'Syria', 'Turkey', 'Jordan', 'Saudi_Arabia', 'Oman', 'Yemen', 'Egypt', 'Libya', 'Morocco', 'Algeria', 'Pakistan', 'Afghanistan'
        regionIdsToConquer = new uint[]{/*'Iraq'*/78, /*'Egypt'*/79, /*'Libya'*/80, /*'Morocco'*/83, /*'Algeria'*/91, /*'Pakistan'*/117, /*'Afghanistan'*/118, /*'Saudi_Arabia'*/119, /*'Oman'*/121, /*'Turkey'*/120, /*'Jordan'*/122, /*'Yemen'*/124, /*'Syria'*/116};
    }
}

/// <summary>
/// One region id, restricted to nation 1.
/// </summary>
public class GermanFromPensylvaniaAchievement : RegionsToConquerAchievement
{
    public GermanFromPensylvaniaAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_GERMAN_FROM_PENSYLVANIA";
        }
        else
        {
            apiName = "ACH_GERMAN_FROM_PENSYLVANIA";
        }
        regionIdsToConquer = new uint[] { /*'Pennsylvania'*/16 };
        requiredPlayerNationId = 1;
    }
}


/// <summary>
/// Eight region ids, open to any human nation.
/// </summary>
public class GimmeOilAchievement : RegionsToConquerAchievement
{
    public GimmeOilAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_GIMME_OIL";
        }
        else
        {
            apiName = "ACH_GIMME_OIL";
        }
        // 'Texas', 'Louisiana', 'Iraq', 'Egypt', 'Libya', 'North_Sea', 'Venezuela', 'China_Sea'
        regionIdsToConquer = new uint[]{21, 17, 78/*'Iraq'*/, 79, 80, 62, 94, 42/*'China_Sea'*/};
    }
}


/// <summary>
/// Six region ids, open to any human nation.
/// </summary>
public class ILoveBankersAchievement : RegionsToConquerAchievement
{
    public ILoveBankersAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_I_LOVE_BANKERS";
        }
        else
        {
            apiName = "ACH_I_LOVE_BANKERS";
        }
        // 'Pennsylvania', 'New_York', 'Iraq', 'Saudi_Arabia', 'Russia_Europe', 'Japan'
        regionIdsToConquer = new uint[]{16, 47/*New York*/, 78/*'Iraq'*/, 116/*Saudi_Arabia*/, 52/*'Russia_Europe'*/, 113 /*Japan*/};
    }
}


/// <summary>
/// Six region ids with no nation restriction.
/// </summary>
public class ILoveDesertAchievement : RegionsToConquerAchievement
{
    public ILoveDesertAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_I_LOVE_DESERT";
        }
        else
        {
            apiName = "ACH_I_LOVE_DESERT";
        }
        regionIdsToConquer = new uint[]{59, 60, 64, 66, 80, 97};

    }
}


/// <summary>
/// Depends only on the saved user profile, not on the scenario being played.
/// </summary>
public class JuniorGeneralAchievement : TallenorAchievement
{
    protected int newGameLaunchedLimit;

    public JuniorGeneralAchievement()
    {
        // Unlike most achievements in this file, the two branches choose different identifiers:
        // one for the mobile games service and the store id otherwise.
        if (Preferences.enableGooglePlay)
        {
            apiName = "GOOGLE_PLAY_ACHIEVEMENT_ID_JUNIOR_GENERAL";
        }
        else
        {
            apiName = "ACH_JUNIOR_GENERAL";
        }
        type = AchievementType.UserProfileStatistics;
        newGameLaunchedLimit = 3;
    }

    /// <summary>
    /// The base gate is not called, so the controller is not read and neither the human-player
    /// check nor the nation check applies. A profile with 3 launched games passes and one with 2
    /// fails.
    /// </summary>
    public override bool testAchievement(ScenarioController sController)
    {
        UserProfile userProfile = GameController.Instance.userProfile;
        return (userProfile.newGameLaunchedCount >= newGameLaunchedLimit);
    }
    public override string log()
    {
        return base.log() + String.Format("\tnewGameLaunchedLimit: {0}", newGameLaunchedLimit);
    }
}

/// <summary>
/// Counts multiplayer launches from the profile, but unlike JuniorGeneralAchievement it first runs
/// the base gate, so it needs a valid human current player.
/// </summary>
public class WarPartyAchievement : TallenorAchievement
{
    protected string statAPIName;
    protected int newMultiplayerGameLaunchedLimit;

    public WarPartyAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "GOOGLE_PLAY_ACHIEVEMENT_ID_WAR_PARTY";
        }
        else
        {
            apiName = "ACH_WAR_PARTY";
        }
        type = AchievementType.UserProfileStatistics;
        newMultiplayerGameLaunchedLimit = 3;
    }

    public override bool testAchievement(ScenarioController sController)
    {
        // If this fails, the profile is never read.
        if (!base.testAchievement(sController))
        {
            return false;
        }
        UserProfile userProfile = GameController.Instance.userProfile;
        // Inclusive threshold: a newMultiplayerGameLaunchedCount of 3 passes and 2 fails.
        return (userProfile.newMultiplayerGameLaunchedCount >= newMultiplayerGameLaunchedLimit);
    }

    public override string log()
    {
        return base.log() + String.Format("\tnewMultiplayerGameLaunchedLimit: {0}", newMultiplayerGameLaunchedLimit);
    }
}

/// <summary>
/// Granted whenever it is tested.
/// </summary>
public class BetaTesterGratitudeAchievement : TallenorAchievement
{
    protected int pNumberOfCombatsLimit;

    public BetaTesterGratitudeAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "GOOGLE_PLAY_ACHIEVEMENT_ID_BETATESTER_GRATITUDE";
        }
        else
        {
            apiName = "ACH_BETATESTER_GRATITUDE";
        }
        type = AchievementType.UserProfileStatistics;
    }

    /// <summary>
    /// Returns true for any controller, even null, and skips the base gate.
    /// </summary>
    public override bool testAchievement(ScenarioController sController)
    {
        return true;
    }
}

/// <summary>
/// Passes when the army strength of nation 5 reaches armyCountLimit.
/// </summary>
public class RedArmyAchievement : TallenorAchievement
{
    /// <summary>
    /// Set to 100000 in the constructor. The result must be at least this.
    /// </summary>
    protected int armyCountLimit;

    public RedArmyAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "GOOGLE_PLAY_ACHIEVEMENT_ID_RED_ARMY";
        }
        else
        {
            apiName = "ACH_RED_ARMY";
        }
        type = AchievementType.NationStatistics;
        armyCountLimit = 100000;
        requiredPlayerNationId = 5;
    }

    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }
        // Fails when the current nation id does not resolve to a Nation.
        Nation nation = sController.players.current.nationId.toNation();
        if (nation == null)
        {
            return false;
        }

        // Counts armies of the required nation rather than of the current player's nation. The
        // base gate has already made the two equal.
        uint unitCount = sController.units.unitCountForNation((NationId)(uint)requiredPlayerNationId, UnitType.Army);
        Order[] orders = sController.orders.ordersForPlayer(sController.players.current.id);
        // A null or empty order list skips the addition, leaving only the unit count.
        if(orders != null
            && orders.Length > 0)
        {
            OrderId[] orderIds = DraftUtils.ordersToOrderIds(orders);
            // Adds the army life points found in the player's move orders. For example, 90000
            // units plus 12000 points from orders gives 102000, which passes.
            unitCount += DraftUtils.totalUnitLifePointsInMoveOrders(orderIds, UnitType.Army, true);
        }
        // Inclusive comparison, so exactly 100000 passes.
        return (unitCount >= armyCountLimit);
    }

    public override string log()
    {
        return base.log() + String.Format("\tarmyCountLimit: {0}", armyCountLimit);
    }
}


/// <summary>
/// Granted by one successful subversion of a single region during the current turn.
/// </summary>
public class BerlinBlockadeAchievement : TallenorAchievement
{
    protected uint regionSubverted;
    public BerlinBlockadeAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_BERLIN_BLOCKADE";
        }
        else
        {
            apiName = "ACH_BERLIN_BLOCKADE";
        }
        type = AchievementType.OrdersStatistics;
        regionSubverted = 51; //russianEurope
        
    }

    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }
        StatisticsManager sManager = StatisticsManager.Instance;
        // Reads this turn's subversion results for the current player. It uses turnCount itself,
        // while PerfectAchievement reads turnCount-1.
        OrderResult[] ordersV = sManager.ordersForType(sController.turnCount, sController.players.current.id, OrderType.Subversion);
        foreach (OrderResult oResult in ordersV)
        {
            // The as-cast yields null for results of another concrete type, and those are skipped.
            SubversionOrderResult subResult = oResult as SubversionOrderResult;
            if (subResult == null)
            {
                continue;
            }
            // The first successful subversion of the target region returns true. Failed attempts
            // and other regions keep the scan going, and an empty list ends in false.
            if (subResult.succeed
                && subResult.destinationRegion == (RegionId)regionSubverted)
            {
                return true;
            }
        }
        return false;
    }

    public override string log()
    {
        return base.log();
    }
}

/// <summary>
/// Compares how many ground theaters the current nation holds with how many are conquerable.
/// </summary>
public class EmpireSunNeverSetsAchievement : TallenorAchievement
{
    public EmpireSunNeverSetsAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_EMPIRE_SUN_NEVER_SETS";
        }
        else
        {
            apiName = "ACH_EMPIRE_SUN_NEVER_SETS";
        }
        type = AchievementType.RegionStatistics;
    }

    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }
        string[] theatersNationsHaveToConquer = sController.regions.listConquerableTheaters();
        string[] theaters = sController.regions.theatersForNation(sController.players.current.nationId, RegionType.Ground);

        // Only the counts are compared, not which theaters they are. Holding 7 theaters when 7 are
        // conquerable passes, and 6 fails.
        return (theaters.Length >= theatersNationsHaveToConquer.Length);
    }
}

/// <summary>
/// Two region ids, restricted to nation 4.
/// </summary>
public class CarMonopolyAchievement : RegionsToConquerAchievement
{
    public CarMonopolyAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_CAR_MONOPOLY";
        }
        else
        {
            apiName = "ACH_CAR_MONOPOLY";
        }
        //'Missouri', 'New_Jersey'
        regionIdsToConquer = new uint[]{/*'Missouri'*/51, /*'New_Jersey'*/52};
        requiredPlayerNationId = 4;
    }
}

/// <summary>
/// Two region ids, restricted to nation 0.
/// </summary>
public class ReturnOf13ColoniesAchievement : RegionsToConquerAchievement
{
    public ReturnOf13ColoniesAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_RETURN_OF_13_COLONIES";
        }
        else
        {
            apiName = "ACH_RETURN_OF_13_COLONIES";
        }
        //'New_York', 'Pennsylvania'
        regionIdsToConquer = new uint[]{/*'New_York'*/6, /*'Pennsylvania'*/16};
        // 0 is a real nation id, distinct from the -1 that means unrestricted, so only nation 0
        // can earn this.
        requiredPlayerNationId = 0;
    }
}

/// <summary>
/// One region id with no nation restriction.
/// </summary>
public class FinallyIndependentAchievement : RegionsToConquerAchievement
{
    public FinallyIndependentAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_FINALLY_INDEPENDENT";
        }
        else
        {
            apiName = "ACH_FINALLY_INDEPENDENT";
        }
        //'Texas'
        regionIdsToConquer = new uint[]{/*'Texas'*/17};
        // Sets a flag inherited from RegionsToConquerAchievement. Only the inherited test reads
        // it.
        exclusiveConquests = true;
    }
}

/// <summary>
/// Passes when the current nation's treasury reaches a fixed amount.
/// </summary>
public class CresusAchievement : TallenorAchievement
{
    /// <summary>
    /// 1000000000 fits in a uint, whose maximum is about 4.29 billion.
    /// </summary>
    protected uint tresuryAmountToCollect = 1000000000;

    public CresusAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_CRESUS";
        }
        else
        {
            apiName = "ACH_CRESUS";
        }
        type = AchievementType.NationStatistics;
    }

    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }
        NationId currentNation = sController.players.current.nationId;
        // Checking valid() before toNation() ensures that only a valid id is resolved.
        if (currentNation == null
            || !currentNation.valid())
        {
            return false;
        }
        // Inclusive, so a treasury of exactly 1000000000 passes.
        return (currentNation.toNation().treasury >= tresuryAmountToCollect);
    }

    public override string log()
    {
        return base.log() + String.Format("\t tresuryAmountToCollect: {0}", tresuryAmountToCollect);
    }
}

/// <summary>
/// Requires the current nation to own every playable land region that is not a port.
/// </summary>
public class HydropathAchievement : TallenorAchievement
{
    public HydropathAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_HYDROPATH";
        }
        else
        {
            apiName = "ACH_HYDROPATH";
        }
        type = AchievementType.RegionStatistics;
    }

    /// <summary>
    /// Scans every ground region, skipping ports and unplayable ones. The first remaining region
    /// owned by another nation returns false. If every remaining region belongs to the player, or
    /// none remain, the result is true.
    /// </summary>
    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }
        RegionId[] regions = sController.regions.regionsForType(RegionType.Ground);
        foreach (RegionId region in regions)
        {
            // Ports and unplayable regions never count toward or against the requirement.
            if (region.toRegion().port
                || !region.toRegion().playable)
            {
                continue;
            }
            
            if (region.toRegion().nationId != sController.players.current.nationId)
            {
                return false;
            }
        }
        return true;
    }

}

/// <summary>
/// Three region ids, restricted to nation 3.
/// </summary>
public class ThatIsOurLanguageAchievement : RegionsToConquerAchievement
{
    public ThatIsOurLanguageAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_THAT_IS_OUR_LANGUAGE";
        }
        else
        {
            apiName = "ACH_THAT_IS_OUR_LANGUAGE";
        }
        //'New_Jersey', 'New_York', 'Pennsylvania'
        regionIdsToConquer = new uint[]{/*'New_Jersey'*/45, /*'New_York'*/46, /*'Pennsylvania'*/47};
        requiredPlayerNationId = 3;
    }
}

/// <summary>
/// Five region ids, restricted to nation 4.
/// </summary>
public class ShintoistTaoistAchievement : RegionsToConquerAchievement
{
    public ShintoistTaoistAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_SHINTOIST_TAOIST";
        }
        else
        {
            apiName = "ACH_SHINTOIST_TAOIST";
        }
        //'Kyushu', 'Hokkaido', 'Hondo', 'Shikoku', 'China_Coast'
        regionIdsToConquer = new uint[]{/*'Kyushu'*/100, /*'Hokkaido'*/101, /*'Hondo'*/102, /*'Shikoku'*/103, /*'China_Coast'*/98};
        requiredPlayerNationId = 4;
    }
}

/// <summary>
/// Seventeen region ids, restricted to nation 5.
/// </summary>
public class JeBinPutinAchievement : RegionsToConquerAchievement
{
    public JeBinPutinAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_JE_BIN_PUTIN";
        }
        else
        {
            apiName = "ACH_JE_BIN_PUTIN";
        }
        //'New_Jersey','Missouri','Mississippi','Texas','Louisiana','Florida','Alabama','Quebec','North_Sea','North_Africa','Nigeria','Mediterranean','Venezuela','West_Indes','China_Sea','Northern_France','Poland'
        regionIdsToConquer = new uint[]{37, 48, 50, 49, 39, 36, 51, 52, 53, 40, 41, 44, 33, 34, 42, 93, 94};
        requiredPlayerNationId = 5;    
    }
}

/// <summary>
/// Three region ids with no nation restriction.
/// </summary>
public class CoffeeProducerAchievement : RegionsToConquerAchievement
{
    public CoffeeProducerAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_COFFEE_PRODUCER";
        }
        else
        {
            apiName = "ACH_COFFEE_PRODUCER";
        }
        //'Indonesia', 'Myanmar', 'Vietnam'
        regionIdsToConquer = new uint[]{/*'Indonesia'*/20, /*'Myanmar'*/26, /*'Vietnam'*/61};
    }
}

/// <summary>
/// Passes when the previous turn contains at least one conquest that cost the attacker no army life
/// points.
/// </summary>
public class PerfectAchievement : TallenorAchievement
{
    public PerfectAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_PERFECT";
        }
        else
        {
            apiName = "ACH_PERFECT";
        }
        type = AchievementType.CombatStatistics;
    }

    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }
        StatisticsManager sManager = StatisticsManager.Instance;
        // Reads the statistics of turn turnCount-1, so the check looks at the turn whose results
        // have already been recorded.
        StatisticsPlayer statPlayer = sManager.statForPlayerId(sController.turnCount-1, sController.players.current.id);
        if (statPlayer == null)
        {
            return false;
        }
        RegionId[] regionsWon = statPlayer.regionGained();
        // A turn with no gained regions cannot be a perfect conquest.
        if(regionsWon == null
            || regionsWon.Length == 0)
        {
            return false;
        }
        // One qualifying region is enough. If regions gained cost 3 and then 0 points, the second
        // one returns true.
        foreach (RegionId region in regionsWon)
        {
            uint attackerLifePointsLost = statPlayer.attackerLifePointsLost(UnitType.Army, region);
            if (attackerLifePointsLost == 0)
            {
                return true;
            }
        }
        return false;
    }
    
}

/// <summary>
/// Seven region ids, restricted to nation 0.
/// </summary>
public class HouseOfHannoverAchievement : RegionsToConquerAchievement
{
    public HouseOfHannoverAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_HOUSE_OF_HANNOVER";
        }
        else
        {
            apiName = "ACH_HOUSE_OF_HANNOVER";
        }
        regionIdsToConquer = new uint[]{47, 46, 51, 52, 53, 33, 35};
        requiredPlayerNationId = 0;
    }
}

/// <summary>
/// Five region ids, open to any human nation.
/// </summary>
public class GamingPassionAchievement : RegionsToConquerAchievement
{
    public GamingPassionAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_GAMING_PASSION";
        }
        else
        {
            apiName = "ACH_GAMING_PASSION";
        }
        //'GB', 'BD', 'BE', 'NL', 'LU'
        regionIdsToConquer = new uint[]{/*'GB'*/115, /*'BD'*/113, /*'BE'*/114, /*'NL'*/19, /*'LU'*/6};
    }
}

/// <summary>
/// Ten region ids with no nation restriction.
/// </summary>
public class WineMakerAchievement : RegionsToConquerAchievement
{
    public WineMakerAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_WINEMAKER";
        }
        else
        {
            apiName = "ACH_WINEMAKER";
        }
        regionIdsToConquer = new uint[]{19/*'China'*/, 48/*'Spain'*/, 49/*'Portugal'*/, 50/*'Indonesia'*/, 77/*'Myanmar'*/, 40/*'Libya'*/, 29/*'Brasil'*/, 128/*'Chile'*/, 39/*'Italy'*/, 38/*'Great_Britain'*/};
    }
}

/// <summary>
/// Fourteen region ids, including id 0, open to any nation.
/// </summary>
public class HappyForeverAchievement : RegionsToConquerAchievement
{
    public HappyForeverAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_HAPPY_FOREVER";
        }
        else
        {
            apiName = "ACH_HAPPY_FOREVER";
        }
        regionIdsToConquer = new uint[]{33/*'India'*/, 34/*'Australia'*/, 35/*'New_Zealand'*/, 6/*'Thailand'*/, 4/*'Laos'*/, 5/*'Cambodia'*/, 0/*'Taiwan'*/, 1/*'Macau'*/, 3/*'Hong_Kong'*/, 126/*'Tibet'*/, 125/*'Singapore'*/, 127/*'Malaysia'*/, 128/*'Philippines'*/, 123/*'Maldives'*/};
    }
}

/// <summary>
/// Six region ids, one of them without a label, open to any nation.
/// </summary>
public class HappyHerbAchievement : RegionsToConquerAchievement
{
    public HappyHerbAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_HAPPY_HERB";
        }
        else
        {
            apiName = "ACH_HAPPY_HERB";
        }
        regionIdsToConquer = new uint[]{/*'Mexico'*/55, /*Afghanistan*/106, /*'Indonesia'*/20, /*'Thailand'*/7, 9, /*'Libya'*/81};
    }
}

/// <summary>
/// Both theaters must each be held by the current nation alone.
/// </summary>
public class ZuluEmpireAchievement : TheaterListToConquerAchievement
{
    public ZuluEmpireAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_ZULU_EMPIRE";
        }
        else
        {
            apiName = "ACH_ZULU_EMPIRE";
        }
        // Every listed name is checked by theatersConquered, and all must pass.
        theaterNamesToConquer = new string[] { "Northern_Africa", "South_Africa" };
    }
}

/// <summary>
/// Twelve region ids. Like JuniorGeneralAchievement, it uses a separate identifier for the mobile
/// games service.
/// </summary>
public class CopaDelMondoAchievement : RegionsToConquerAchievement
{
    public CopaDelMondoAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "GOOGLE_PLAY_ACHIEVEMENT_ID_COPA_DEL_MUNDO";
        }
        else
        {
            apiName = "ACH_COPA_DEL_MUNDO";
        }
        regionIdsToConquer = new uint[]{28/*Arizona*/, 30/*'Louisiana'*/, 26/*'Florida'*/, 47/*'New_York'*/, 48/*'Pennsylvania'*/, 49/*'Missouri'*/, 50/*'Mississippi'*/,
51/*'Virginia'*/, 52/*'Alabama'*/, 53/*'Georgia'*/, 38/*AT*/, 39/*'Montreal'*/};
        
    }
}

/// <summary>
/// Passes when the current player has no army orders left.
/// </summary>
public class CommandCenterAchievement : TallenorAchievement
{
    public CommandCenterAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_COMMAND_CENTER";
        }
        else
        {
            apiName = "ACH_COMMAND_CENTER";
        }
        type = AchievementType.NationStatistics;
    }

    public override string log()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(base.log());
        // Appends a label line after the base summary.
        sb.Append("CombatCenterAchievement : ");

        return sb.ToString();
    }

    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }

        // orderCountLeft for armies must be exactly 0. For example, 0 remaining gives true and 1
        // gives false.
        uint armyOrdersLeft = sController.players.current.orderCountLeft(UnitType.Army);
        if (armyOrdersLeft == 0)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Three region ids, restricted to nation 3.
/// </summary>
public class LittleBoyAchievement : RegionsToConquerAchievement
{
    public LittleBoyAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_LITTLE_BOY";
        }
        else
        {
            apiName = "ACH_LITTLE_BOY";
        }
        regionIdsToConquer = new uint[]{113, 114, 115};
        requiredPlayerNationId = 3;
    }
}

/// <summary>
/// Lists the six per-nation domination identifiers defined below. The check that combines them is
/// inherited from AchievementsCollectionAchievement.
/// </summary>
public class AllNationsWorldDominationAchievement : AchievementsCollectionAchievement
{
    public AllNationsWorldDominationAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_ALL_NATIONS_WORLD_DOMINATION";
        }
        else
        {
            apiName = "ACH_ALL_NATIONS_WORLD_DOMINATION";
        }
        // Each string must match the apiName set by one of the world-domination classes that
        // follow, or that entry can never be found.
        achievementsApiNamesToAchieve = new string[] { 
            "ACH_ENGLISH_WORLD_DOMINATION", 
            "ACH_FRENCH_WORLD_DOMINATION", 
            "ACH_GERMAN_WORLD_DOMINATION", 
            "ACH_US_WORLD_DOMINATION", 
            "ACH_JAPANESE_WORLD_DOMINATION",
            "ACH_RUSSIAN_WORLD_DOMINATION"
        };
    }
}
/// <summary>
/// Sets only leaderNationAlias. The test is inherited from WorldToConquerAchievement.
/// </summary>
public class EnglishWorldDominationAchievement : WorldToConquerAchievement
{
    public EnglishWorldDominationAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_ENGLISH_WORLD_DOMINATION";
        }
        else
        {
            apiName = "ACH_ENGLISH_WORLD_DOMINATION";
        }
        // Stored as given and consumed by the inherited test.
        leaderNationAlias = "En";
    }
}

/// <summary>
/// Same pattern as EnglishWorldDominationAchievement, with the alias "Fr".
/// </summary>
public class FrenchWorldDominationAchievement : WorldToConquerAchievement
{
    public FrenchWorldDominationAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_FRENCH_WORLD_DOMINATION";
        }
        else
        {
            apiName = "ACH_FRENCH_WORLD_DOMINATION";
        }
        leaderNationAlias = "Fr";
    }
}

/// <summary>
/// Same pattern, with the alias "De".
/// </summary>
public class GermanWorldDominationAchievement : WorldToConquerAchievement
{
    public GermanWorldDominationAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_GERMAN_WORLD_DOMINATION";
        }
        else
        {
            apiName = "ACH_GERMAN_WORLD_DOMINATION";
        }
        leaderNationAlias = "De";
    }
}

/// <summary>
/// Same pattern, with the alias "Us".
/// </summary>
public class USWorldDominationAchievement : WorldToConquerAchievement
{
    public USWorldDominationAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_US_WORLD_DOMINATION";
        }
        else
        {
            apiName = "ACH_US_WORLD_DOMINATION";
        }
        leaderNationAlias = "Us";
    }
}

/// <summary>
/// Same pattern, with the alias "Jp".
/// </summary>
public class JapaneseWorldDominationAchievement : WorldToConquerAchievement
{
    public JapaneseWorldDominationAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_JAPANESE_WORLD_DOMINATION";
        }
        else
        {
            apiName = "ACH_JAPANESE_WORLD_DOMINATION";
        }
        leaderNationAlias = "Jp";
    }
}

/// <summary>
/// Same pattern, with the alias "Ru".
/// </summary>
public class RussianWorldDominationAchievement : WorldToConquerAchievement
{
    public RussianWorldDominationAchievement()
    {
        if (Preferences.enableGooglePlay)
        {
            apiName = "ACH_RUSSIAN_WORLD_DOMINATION";
        }
        else
        {
            apiName = "ACH_RUSSIAN_WORLD_DOMINATION";
        }
        leaderNationAlias = "Ru";
    }
}

/// <summary>
/// Shared parent for achievements won by holding whole theaters alone. Subclasses supply the names.
/// </summary>
public class TheaterListToConquerAchievement : TallenorAchievement
{
    /// <summary>
    /// Names passed to regions.nationsForTheater. A subclass constructor must set the array before
    /// log or testAchievement runs.
    /// </summary>
    public string[] theaterNamesToConquer;

    public TheaterListToConquerAchievement()
    {
        type = AchievementType.TheaterListToConquer;
    }

    public override string log()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(base.log());
        // Reads theaterNamesToConquer.Length, so log requires the array to have been set.
        sb.AppendFormat("\tTheaterListToConquerAchievement, Count={0}: ", theaterNamesToConquer.Length);
        foreach (string theaterName in theaterNamesToConquer)
        {
            sb.Append(String.Format("{0}", theaterName));
        }
        return sb.ToString();
    }

    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
        {
            return false;
        }
        // Runs after the base gate, which guarantees that players.current is present when
        // theatersConquered reads it.
        if (!theatersConquered(sController))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A theater counts only when nationsForTheater returns a single nation and that nation is the
    /// current player's. Sharing a theater with any other nation fails the whole check. An empty
    /// name list passes.
    /// </summary>
    public bool theatersConquered(ScenarioController sController)
    {
        // Without a region manager, no theater can be checked, so the result is false.
        if (sController.regions == null)
        {
            return false;
        }
        foreach (string theaterName in theaterNamesToConquer)
        {
            NationId[] nationIds =  sController.regions.nationsForTheater(theaterName);
            if (nationIds.Length > 1
                || nationIds[0] != sController.players.current.nationId)
            {
                return false;
            }
        }
        return true;
    }
}
