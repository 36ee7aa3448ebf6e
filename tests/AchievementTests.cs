// Achievements and online stats: with Preferences.enableStatsAndAchievements
// on, the game scene's checks unlock the achievements whose rule holds; the base controller stands
// for the platform's stats.
using System;
using UnityEngine;
using Xunit;

public class AchievementTests : GameWithFlashInfosTest
{
	readonly bool enabledBefore = Preferences.enableStatsAndAchievements;

	protected static TallenorStatAndAchievementManager achievements
	{
		get { return TallenorStatAndAchievementManager.Instance; }
	}

	public override void Dispose()
	{
		Preferences.enableStatsAndAchievements = enabledBefore;
		base.Dispose();
	}

	/// <summary>Launches the game with England human, on its third game.</summary>
	protected void startThirdGame()
	{
		gc.userProfile.newGameLaunchedCount = 2;
		startGame();
	}

	static void give(NationId nation, params int[] regionIds)
	{
		foreach (int id in regionIds)
			new RegionId(id).toRegion().changeNationality(nation, gc.scenario.year);
	}

	[Fact]
	public void gameStartUnlocksTheAchievementsWhoseRuleHolds()
	{
		Preferences.enableStatsAndAchievements = true;

		startThirdGame();

		// third game launched, and the one always granted
		Assert.Equal(3u, gc.userProfile.newGameLaunchedCount);
		Assert.True(achievements.isAchievementUnlocked("ACH_JUNIOR_GENERAL"));
		Assert.True(achievements.isAchievementUnlocked("ACH_BETATESTER_GRATITUDE"));
		// England does not hold Algeria, nor every theater
		Assert.False(achievements.isAchievementUnlocked("ACH_FINALLY_INDEPENDENT"));
		Assert.False(achievements.isAchievementUnlocked("ACH_ENGLISH_WORLD_DOMINATION"));
	}

	[Fact]
	public void withAchievementsOffNothingIsChecked()
	{
		Preferences.enableStatsAndAchievements = false;

		startThirdGame();
		give(new NationId(0), 17);
		achievements.checkAchievementsOnPlayerBeginPlay(gc.scenario);

		Assert.Equal(3u, gc.userProfile.newGameLaunchedCount);
		Assert.DoesNotContain(achievements.listAchievements(), a => a.achieved);
	}

	[Fact]
	public void aRegionSetIsUnlockedOnlyWhenEveryRegionIsHeld()
	{
		Preferences.enableStatsAndAchievements = true;
		loadScenario();
		NationId england = new NationId(0);

		// Spain held, Libya not
		give(england, 6);
		achievements.checkAchievementsOnPlayerBeginPlay(gc.scenario);
		Assert.False(achievements.isAchievementUnlocked("ACH_RETURN_OF_13_COLONIES"));

		give(england, 16);
		achievements.checkAchievementsOnPlayerBeginPlay(gc.scenario);
		Assert.True(achievements.isAchievementUnlocked("ACH_RETURN_OF_13_COLONIES"));

		// a theater list: held alone or not at all
		Assert.False(achievements.isAchievementUnlocked("ACH_ZULU_EMPIRE"));
		give(england, 17, 31);
		achievements.checkAchievementsOnPlayerBeginPlay(gc.scenario);
		Assert.True(achievements.isAchievementUnlocked("ACH_ZULU_EMPIRE"));
		Assert.False(achievements.isAchievementUnlocked("ACH_CONQUISTADOR"));
	}

	[Fact]
	public void anAchievementOfANationIsOnlyForThatNationsPlayer()
	{
		Preferences.enableStatsAndAchievements = true;
		loadScenario();

		// Libya held by England: the achievement is Germany's
		give(new NationId(0), 16);
		achievements.checkAchievementsOnPlayerBeginPlay(gc.scenario);
		Assert.False(achievements.isAchievementUnlocked("ACH_GERMAN_FROM_PENSYLVANIA"));

		// Libya held by Germany, played by a computer, then by a human
		give(new NationId(1), 16);
		gc.players.current = gc.players.playerAtIndex(1);
		achievements.checkAchievementsOnPlayerBeginPlay(gc.scenario);
		Assert.False(achievements.isAchievementUnlocked("ACH_GERMAN_FROM_PENSYLVANIA"));
		gc.players.current.playerType = PlayerType.Human;
		achievements.checkAchievementsOnPlayerBeginPlay(gc.scenario);
		Assert.True(achievements.isAchievementUnlocked("ACH_GERMAN_FROM_PENSYLVANIA"));
	}

	[Fact]
	public void onlineStatsGoThroughTheBaseControllerWhichKnowsNone()
	{
		CombatCountStat stat = new CombatCountStat();

		Assert.Equal(-666.666f, stat.getStat());
		Assert.Equal(-666.666f, achievements.getFloatStatWithAPIName("STAT_COMBATCOUNT"));
		achievements.statsAndAchievementsController.updateStatsList();
		Assert.Equal("STAT_COMBATCOUNT", achievements.listStats()[0].apiName);
		Assert.False(achievements.statsAndAchievementsController.initialized);
	}
}
