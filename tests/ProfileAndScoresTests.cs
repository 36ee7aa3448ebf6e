// The user profile (cfg.json in the user folder, defaults from Data/Config/cfg.json) and the
// high-score list (scores.json, shown sorted by victory points).
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileAndScoresTests : GameTest
{
	/// <summary>
	/// Captured when the test object is created, so Dispose can restore the preferences the tests
	/// change.
	/// </summary>
	readonly bool debugConsoleAllowed = Preferences.debugConsoleAllowed;
	readonly string musicMainThemeSoundFile = Preferences.musicMainThemeSoundFile;
	readonly DifficultyLevel gameDifficultyLevel = Preferences.gameDifficultyLevel;

	public override void Dispose()
	{
		Preferences.debugConsoleAllowed = debugConsoleAllowed;
		Preferences.musicMainThemeSoundFile = musicMainThemeSoundFile;
		Preferences.gameDifficultyLevel = gameDifficultyLevel;
		// The preferences are restored before the base teardown runs.
		base.Dispose();
	}

	[Fact]
	public void profileTakesTheDefaultsThenRoundTripsThroughTheUserFolder()
	{
		UserProfile profile = GameController.Instance.userProfile;
		// No user config exists yet, so the profile's values come from the defaults.
		Assert.False(File.Exists(Preferences.gameUserConfigFile));
		Assert.Equal(PlayerType.Human, profile.typeForPlayer(new PlayerId(0)));
		Assert.Equal("Theme_Colonial.mp3", Preferences.musicMainThemeSoundFile);

		profile.soundVolume = 30;
		AudioSource[] sources = SoundManager.Instance.gameObject.GetComponents<AudioSource>(); // music, SFX, jingle
		// A soundVolume of 30 reaches the SFX and jingle sources as 30 / 100 = 0.3.
		Assert.Equal(0.3f, sources[1].volume, 3);
		Assert.Equal(0.3f, sources[2].volume, 3);
		// A negative volume is clamped and reads back as 0.
		profile.musicVolume = -5;
		Assert.Equal(0, profile.musicVolume);
		profile.language = SystemLanguage.French;
		Assert.Equal(SystemLanguage.French, LocalizeManager.Instance.currentLocale);
		profile.lastSave = "mine";
		profile.lastWinningScore = 800;
		profile.autoSave = false;
		profile.setTypeForPlayer(new PlayerId(3), PlayerType.Disabled);
		// save(true) writes the user's cfg.json; a new UserProfile loaded from it must return
		// every changed value, while player 0 keeps the default Human.
		Assert.True(profile.save(true));

		UserProfile loaded = new UserProfile();
		Assert.True(loaded.load());
		Assert.Equal(30, loaded.soundVolume);
		Assert.Equal(0, loaded.musicVolume);
		Assert.Equal(SystemLanguage.French, loaded.language);
		Assert.Equal("mine", loaded.lastSave);
		Assert.Equal(800, loaded.lastWinningScore);
		Assert.False(loaded.autoSave);
		Assert.Equal(PlayerType.Disabled, loaded.typeForPlayer(new PlayerId(3)));
		Assert.Equal(PlayerType.Human, loaded.typeForPlayer(new PlayerId(0)));
	}

	[Fact]
	public void currentScoreIsKeptInScoresFileAndListedByVictoryPoints()
	{
		GameController gc = GameController.Instance;
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936");
		Assert.True(gc.scenario.load(true));
		PlayerType[] types = { PlayerType.Human, PlayerType.Computer, PlayerType.Human };
		int[] scores = { 80, 200, 120 };
		// Only the first three players play; every other player is Disabled with a score of 0.
		for (int i = 0; i < gc.players.count; ++i)
		{
			gc.players.playerAtIndex(i).playerType = i < 3 ? types[i] : PlayerType.Disabled;
			gc.players.playerAtIndex(i).score = i < 3 ? scores[i] : 0;
		}
		// One nextSeason before the score is taken, so the entry reads Summer 1936, 1 turns.
		gc.scenario.current.nextSeason();
		gc.userScoreList.addCurrentScore();
		Assert.True(gc.userScoreList.save(true));
		// Two more scores are added around the current one, so the sorting can be checked with 300
		// above it and 50 below.
		gc.addScore(new Score(300, true, "Europe1936", "Russia", 8, "Winter 1937", 1, "today"), true);
		gc.addScore(new Score(50, false, "Europe1936", "Japan", 4, "Spring 1937", 1, "today"), true);

		// the scores screen, opened from the main menu, with the list its scene holds
		gc.showMainMenu();
		// Wait until the main menu scene has finished loading before looking up its MainMenu
		// component.
		runUntil(() => !gc.sceneLoader.loading);
		GameObject.Find(Preferences.sceneNameMainMenuScene).GetComponent<MainMenu>().onScores();
		GameObject root = GameObject.Find(Preferences.sceneNameScoresScene);
		GameObject prefab = new GameObject("ScoreEntryPrefab");
		ScoreEntry entryPrefab = prefab.AddComponent<ScoreEntry>();
		entryPrefab.vpLabel = prefab.AddComponent<UILabel>();
		entryPrefab.titleLabel = new GameObject("Title").AddComponent<UILabel>();
		entryPrefab.titleLabel.transform.parent = prefab.transform;
		entryPrefab.winnerTexture = new GameObject("Winner").AddComponent<UITexture>();
		entryPrefab.winnerTexture.transform.parent = prefab.transform;
		entryPrefab.descriptionLabel = new GameObject("Desc").AddComponent<UILabel>();
		entryPrefab.descriptionLabel.transform.parent = prefab.transform;
		// The list and its entry prefab are attached to the Scores component before the step that
		// starts them.
		ScoreList list = new GameObject("ScoreList").AddComponent<ScoreList>();
		list.transform.parent = root.transform;
		list.scoreEntryPrefabs = entryPrefab;
		root.GetComponent<Scores>().scoreList = list;
		Engine.Step();

		Assert.Equal(3, list.transform.childCount);
		string[] vps = new string[3];
		for (int i = 0; i < 3; ++i)
			vps[i] = list.transform.GetChild(i).GetComponent<ScoreEntry>().vpLabel.text;
		// Sorted by victory points, highest first: 300, 120, 50, which puts the current game's
		// entry second.
		Assert.Equal(new[] { "300", "120", "50" }, vps);
		ScoreEntry ours = list.transform.GetChild(1).GetComponent<ScoreEntry>();
		Assert.Equal("Europe1936 - France, England", ours.titleLabel.text);
		Assert.Equal("Last played Summer 1936, 1 turns", ours.descriptionLabel.text);
		// The winner mark stays off for the current game's entry.
		Assert.False(ours.winnerTexture.enabled);
	}

	[Fact]
	public void preferencesSettersKeepInRangeValuesAndTheNavyHasItsOwnMoveLimit()
	{
		// The original values are kept so that finally can put them back.
		uint navyMoves = Preferences.navyMaxMovements, groundMin = Preferences.groundRegionsMinArmyAllowedInLifePoints;
		int incomeMin = Preferences.spyApproxPercentIncomeValueMin, armyMin = Preferences.spyApproxPercentArmyCountMin;
		ulong loanMin = Preferences.economicHelpMajorLoanMightEndWarMinRange, loanMax = Preferences.economicHelpMajorLoanMightEndWarMaxRange;
		try
		{
			Preferences.navyMaxMovements = 7;
			// maxMovementsForUnitType for Navy follows navyMaxMovements.
			Assert.Equal(7u, Preferences.maxMovementsForUnitType(UnitType.Navy));
			// The maximum is set before the minimum, so a minimum of 3 lies inside the range and
			// is kept.
			Preferences.groundRegionsMaxArmyAllowedInLifePoints = 50;
			Preferences.groundRegionsMinArmyAllowedInLifePoints = 3;
			Assert.Equal(50u, Preferences.groundRegionsMaxArmyAllowedInLifePoints);
			Assert.Equal(3u, Preferences.groundRegionsMinArmyAllowedInLifePoints);
			Preferences.seaRegionsMinArmyAllowedInLifePoints = 9; // above the sea maximum, 0
			Assert.Equal(0u, Preferences.seaRegionsMinArmyAllowedInLifePoints);
			Preferences.seaRegionsMaxNavyAllowedInLifePoints = 4;
			Preferences.seaRegionsMinNavyAllowedInLifePoints = 2;
			Assert.Equal(2u, Preferences.seaRegionsMinNavyAllowedInLifePoints);
			Preferences.spyApproxPercentIncomeValueMin = 5;
			Preferences.spyApproxPercentArmyCountMin = 15;
			Assert.Equal(5, Preferences.spyApproxPercentIncomeValueMin);
			Assert.Equal(15, Preferences.spyApproxPercentArmyCountMin);
			// The maximum comes first here as well, so 400000 falls below 5000000 and is kept.
			Preferences.economicHelpMajorLoanMightEndWarMaxRange = 5000000;
			Preferences.economicHelpMajorLoanMightEndWarMinRange = 400000;
			Assert.Equal(400000ul, Preferences.economicHelpMajorLoanMightEndWarMinRange);
			Assert.Equal(5000000ul, Preferences.economicHelpMajorLoanMightEndWarMaxRange);
		}
		finally
		{
			Preferences.navyMaxMovements = navyMoves;
			// The ground maximum is opened to uint.MaxValue before the old minimum goes back, so
			// that minimum cannot be rejected.
			Preferences.groundRegionsMaxArmyAllowedInLifePoints = uint.MaxValue;
			Preferences.groundRegionsMinArmyAllowedInLifePoints = groundMin;
			// The sea minimum goes to 0 before the maximum does, so the maximum is never set below
			// the minimum.
			Preferences.seaRegionsMinNavyAllowedInLifePoints = 0;
			Preferences.seaRegionsMaxNavyAllowedInLifePoints = 0;
			Preferences.spyApproxPercentIncomeValueMin = incomeMin;
			Preferences.spyApproxPercentArmyCountMin = armyMin;
			Preferences.economicHelpMajorLoanMightEndWarMaxRange = loanMax;
			Preferences.economicHelpMajorLoanMightEndWarMinRange = loanMin;
		}
	}
}
