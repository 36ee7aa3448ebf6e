using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every achievement of TallenorAchievements and every online stat, tests the achievements
/// against the game at the moments GameScene reports (game start, player begin play, move, build and
/// subversion validated) and unlocks those whose rule holds through the platform controller.
/// The platform controller (TalleNorStatAndAchievementController, Steam on a desktop with
/// Preferences.enableSteam) is kept on the same GameObject.
/// </summary>
public class TallenorStatAndAchievementManager : MonoSingleton<TallenorStatAndAchievementManager>
{
	#region ================== Variables

	protected TalleNorStatAndAchievementController pStatsAndAchievementsController;
	protected TallenorAchievement[] pAchievements;
	protected TallenorOnlineStat[] pStats;

	#endregion

	#region ================== Init

	private void Awake()
	{
		this.pAchievements = new TallenorAchievement[]
		{
			new JuniorGeneralAchievement(),
			new WarPartyAchievement(),
			new BetaTesterGratitudeAchievement(),
			new RedArmyAchievement(),
			new BerlinBlockadeAchievement(),
			new EmpireSunNeverSetsAchievement(),
			new CresusAchievement(),
			new HydropathAchievement(),
			new PerfectAchievement(),
			new CommandCenterAchievement(),
			new ConquistadorAchievement(),
			new ZuluEmpireAchievement(),
			new BlackPresidentAchievement(),
			new BlitzkriegAchievement(),
			new BushOnFireAchievement(),
			new CalifateAchievement(),
			new GermanFromPensylvaniaAchievement(),
			new GimmeOilAchievement(),
			new ILoveBankersAchievement(),
			new ILoveDesertAchievement(),
			new CarMonopolyAchievement(),
			new ReturnOf13ColoniesAchievement(),
			new FinallyIndependentAchievement(),
			new ThatIsOurLanguageAchievement(),
			new ShintoistTaoistAchievement(),
			new JeBinPutinAchievement(),
			new CoffeeProducerAchievement(),
			new HouseOfHannoverAchievement(),
			new GamingPassionAchievement(),
			new WineMakerAchievement(),
			new HappyForeverAchievement(),
			new HappyHerbAchievement(),
			new CopaDelMondoAchievement(),
			new LittleBoyAchievement(),
			new EnglishWorldDominationAchievement(),
			new FrenchWorldDominationAchievement(),
			new GermanWorldDominationAchievement(),
			new USWorldDominationAchievement(),
			new JapaneseWorldDominationAchievement(),
			new RussianWorldDominationAchievement(),
			new AllNationsWorldDominationAchievement()
		};
		this.pStats = new TallenorOnlineStat[]
		{
			new CombatCountStat()
		};

		// the platform backend: Steam on a desktop, the base controller (no backend) elsewhere
		if (Preferences.enableSteam && SystemUtil.isOnDesktopDevice())
		{
			this.pStatsAndAchievementsController = this.gameObject.AddComponent<SteamStatsAndAchievementsController>();
		}
		else
		{
			this.pStatsAndAchievementsController = this.gameObject.AddComponent<TalleNorStatAndAchievementController>();
		}
		this.pStatsAndAchievementsController.activate();
		if (this.pStatsAndAchievementsController.initialized)
		{
			// fetch the achieved flags and the stat values known by the platform
			this.pStatsAndAchievementsController.updateAchievementList();
			this.pStatsAndAchievementsController.updateStatsList();
		}
	}

	#endregion

	#region ================== Public

	public TalleNorStatAndAchievementController statsAndAchievementsController
	{
		get
		{
			return this.pStatsAndAchievementsController;
		}
	}

	public TallenorAchievement[] listAchievements()
	{
		return this.pAchievements;
	}

	public void setAchievementList(TallenorAchievement[] achievements)
	{
		this.pAchievements = achievements;
	}

	public TallenorOnlineStat[] listStats()
	{
		return this.pStats;
	}

	public void setStatList(TallenorOnlineStat[] stats)
	{
		this.pStats = stats;
	}

	public bool isAchievementUnlocked(string apiName)
	{
		if (this.pAchievements == null || string.IsNullOrEmpty(apiName))
		{
			return false;
		}
		foreach (TallenorAchievement achievement in this.pAchievements)
		{
			if (achievement != null && achievement.apiName == apiName)
			{
				return achievement.achieved;
			}
		}
		return false;
	}

	/// <summary>
	/// Value of a stat as the platform knows it (-666.666 when it has no such stat).
	/// </summary>
	public float getFloatStatWithAPIName(string apiName)
	{
		return this.pStatsAndAchievementsController.updateFloatStatWithName(apiName);
	}

	#endregion

	#region ================== Achievements checks

	/// <summary>
	/// Profile counters: the games launched have just been counted.
	/// </summary>
	public void checkAchievementsOnGameStart(ScenarioController scenario)
	{
		this.checkAchievements(scenario, AchievementType.UserProfileStatistics);
	}

	/// <summary>
	/// The season has been resolved: conquests, battles, incomes.
	/// </summary>
	public void checkAchievementsOnPlayerBeginPlay(ScenarioController scenario)
	{
		this.checkAchievements(scenario, AchievementType.RegionListToConquer, AchievementType.TheaterListToConquer, AchievementType.WorldToConquer, AchievementType.RegionStatistics, AchievementType.CombatStatistics, AchievementType.NationStatistics);
	}

	/// <summary>
	/// Units moved and army orders used.
	/// </summary>
	public void checkAchievementsOnMoveCommandValidated(ScenarioController scenario)
	{
		this.checkAchievements(scenario, AchievementType.NationStatistics);
	}

	/// <summary>
	/// Units built, treasury spent and army orders used.
	/// </summary>
	public void checkAchievementsOnBuildCommandValidated(ScenarioController scenario)
	{
		this.checkAchievements(scenario, AchievementType.NationStatistics);
	}

	/// <summary>
	/// Subversion results of this turn.
	/// </summary>
	public void checkAchievementsOnSubvertCommandValidated(ScenarioController scenario)
	{
		this.checkAchievements(scenario, AchievementType.OrdersStatistics);
	}

	#endregion

	#region ================== Protected

	/// <summary>
	/// Tests every achievement not unlocked yet of the given types, then the collections (they
	/// depend on the others), and unlocks those whose rule holds.
	/// </summary>
	protected void checkAchievements(ScenarioController scenario, params AchievementType[] types)
	{
		if (!Preferences.enableStatsAndAchievements || this.pAchievements == null)
		{
			return;
		}
		List<AchievementType> typeList = new List<AchievementType>(types);
		foreach (TallenorAchievement achievement in this.pAchievements)
		{
			if (achievement != null && typeList.Contains(achievement.type))
			{
				this.checkAchievement(scenario, achievement);
			}
		}
		foreach (TallenorAchievement achievement in this.pAchievements)
		{
			if (achievement != null && achievement.type == AchievementType.AchievementsCollection)
			{
				this.checkAchievement(scenario, achievement);
			}
		}
	}

	protected void checkAchievement(ScenarioController scenario, TallenorAchievement achievement)
	{
		if (achievement.achieved)
		{
			return;
		}
		if (achievement.testAchievement(scenario))
		{
			this.pStatsAndAchievementsController.unlockAchievement(achievement);
			Debugger.Log("Achievement unlocked: " + achievement.log());
		}
	}

	#endregion
}
