// The turn flow: end of a turn, next player, seasons, the hot-seat timer, elimination,
// victory and the rank screen, autosave; and a whole game of two humans.
using System.IO;
using UnityEngine;
using Xunit;

public class TurnFlowTests : GameSceneTest
{
	/// <summary>
	/// Captured at construction because a test changes this static preference; Dispose puts it back
	/// so later tests get the usual turn length.
	/// </summary>
	readonly int turnDuration = Preferences.playingTurnDuration;

	public override void Dispose()
	{
		Preferences.playingTurnDuration = turnDuration;
		base.Dispose();
	}

	/// <summary>
	/// A winningScore of -1 is used below for a game decided only by elimination; tutorial and
	/// animations are switched off after launch.
	/// </summary>
	void launchTwoHumans(int winningScore = 500)
	{
		launch(winningScore, PlayerType.Human, PlayerType.Human);
		gc.userProfile.showTutorial = false;
		gc.userProfile.enableAnimations = false;
	}

	[Fact]
	public void endingTheTurnsPassesToTheNextPlayerThenEndsTheSeason()
	{
		launchTwoHumans();
		closeInfoBox();

		// Ending the first player's turn passes to the second while the season stays Spring: the
		// season moves on only after the last player's turn.
		endTurn();
		Assert.Same(gc.players.playerAtIndex(1), current);
		Assert.Equal("Germany, it is your turn!", infoBox.message.text);
		Assert.True(hud.nationsRoot.nationDe.selected);
		Assert.Equal(SeasonType.Spring, gc.scenario.current.season);

		closeInfoBox();
		endTurn();
		// the last player: the season's battles are announced
		Assert.Equal(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_StartBattle), infoBox.message.text);
		Assert.Equal(" - ", hud.treasuryLabel.text);

		// Closing the battle announcement runs the season change, giving Summer and the first
		// player again.
		closeInfoBox();
		Assert.Equal(SeasonType.Summer, gc.scenario.current.season);
		Assert.Equal("Summer", hud.seasonsRoot.targets[0].spriteName);
		Assert.Same(gc.players.playerAtIndex(0), current);
		Assert.Equal("England, it is your turn!", infoBox.message.text);
		// out of spring the info box offers moves only
		Assert.True(infoBox.moveCommand.gameObject.activeSelf);
		Assert.False(infoBox.buildCommand.gameObject.activeSelf);
	}

	[Fact]
	public void endTurnAlertCancelledKeepsThePlayer()
	{
		launchTwoHumans();
		closeInfoBox();

		// The next-player button asks for confirmation and stops time while asking; refusing keeps
		// the same player and restarts time.
		scene.onNextPlayerButton();
		Assert.Equal(0f, Time.timeScale);
		answerMessageBox(false);

		Assert.Same(gc.players.playerAtIndex(0), current);
		Assert.False(infoBox.isVisible);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void returnKeyClosesTheInfoBoxAndEndsTheTurn()
	{
		launchTwoHumans();
		closeInfoBox();
		endTurn();

		// Return is pressed three times: it closes Germany's info box, then after a step opens the
		// end-turn confirmation, then confirms it; Germany is last, so the battle announcement
		// follows.
		pressKey(KeyCode.Return);
		runUntil(() => !infoBox.isVisible);
		Engine.Step();
		pressKey(KeyCode.Return);
		runUntil(() => messageBoxShown);
		pressKey(KeyCode.Return);
		runUntil(() => infoBox.isVisible);
		Assert.Equal(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_StartBattle), infoBox.message.text);
	}

	[Fact]
	public void hotSeatTimerEndsTheTurnAtZeroAndHoldsWhilePaused()
	{
		launchTwoHumans();
		// Set after launch and before the info box closes, so the first human turn runs on a
		// 5-second clock, whose label starts with 00:0.
		Preferences.playingTurnDuration = 5;
		closeInfoBox();
		Assert.True(timer.gameObject.activeSelf);
		Assert.StartsWith("00:0", timer.GetComponent<UILabel>().text);

		// Escape opens the options: the clock stops until they are closed
		pressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(gc.pausedGame);
		Assert.Equal(0f, Time.timeScale);
		// 600 frames while paused leave the first player in place.
		Engine.Run(600);
		Assert.Same(gc.players.playerAtIndex(0), current);
		gc.closeCurrentScene();
		Engine.Step();
		Assert.False(gc.pausedGame);
		Assert.Equal(1f, Time.timeScale);

		// Once unpaused, the clock reaches zero within 1000 frames and hands the turn to Germany.
		runUntil(() => current != gc.players.playerAtIndex(0), 1000);
		Assert.Equal("Germany, it is your turn!", infoBox.message.text);
	}

	[Fact]
	public void timerIsHiddenWithASingleHuman()
	{
		launch(PlayerType.Human, PlayerType.Computer);
		closeInfoBox();
		Assert.False(timer.gameObject.activeSelf);
	}

	[Fact]
	public void playerLeftWithNoRegionIsEliminatedAndTheOtherWins()
	{
		launchTwoHumans();
		// Every Germany region goes to England before the first round; after both turns and the
		// battle announcement, Germany is eliminated and the rank screen loads.
		foreach (RegionId id in gc.regions.regionsForNation(new NationId(1)))
			id.toRegion().changeNationality(new NationId(0), gc.scenario.year);
		closeInfoBox();
		endTurn();
		closeInfoBox();
		endTurn();
		closeInfoBox();

		Player germany = gc.players.playerAtIndex(1);
		Assert.True(germany.eliminated);
		Assert.Contains(Preferences.sceneNameRankScene, Engine.loadedScenes);
		RankScreen rank = GameObject.Find(Preferences.sceneNameRankScene).GetComponent<RankScreen>();
		// Validating the rank screen with a human on top leads to the win screen.
		rank.onValidate();
		Engine.Step();
		Assert.Contains(Preferences.sceneNameWinGameScene, Engine.loadedScenes);
	}

	[Fact]
	public void winningScoreReachedEndsTheGameAndTheRankScreenListsByScore()
	{
		// after a year England holds 75 victory points, Germany 80
		launchTwoHumans(78);
		// A winning score of 78 lies between 75 and 80, so only Germany reaches it after the four
		// seasons of the first year.
		for (int season = 0; season < 4; season++)
			playSeason();

		Assert.Equal(75, gc.players.playerAtIndex(0).score);
		Assert.Equal(80, gc.players.playerAtIndex(1).score);
		Assert.Contains(Preferences.sceneNameRankScene, Engine.loadedScenes);
		Assert.Same(gc.players.playerAtIndex(1), gc.players.playerSortedByHigherScore()[0]);
	}

	[Fact]
	public void deathMatchEndsOnlyWhenOnePlayerRemains()
	{
		// With -1 as the winning score even 10000 points end nothing; only England's loss of every
		// region, handed to Germany, ends the game.
		launchTwoHumans(-1);
		gc.players.playerAtIndex(0).score = 10000;
		playSeason();
		Assert.DoesNotContain(Preferences.sceneNameRankScene, Engine.loadedScenes);

		foreach (RegionId id in gc.regions.regionsForNation(new NationId(0)))
			id.toRegion().changeNationality(new NationId(1), gc.scenario.year);
		playSeason();
		Assert.True(gc.players.playerAtIndex(0).eliminated);
		Assert.Contains(Preferences.sceneNameRankScene, Engine.loadedScenes);
	}

	[Fact]
	public void computerAtTheTopOfTheRankLeadsToTheLoseScreen()
	{
		launch(PlayerType.Human, PlayerType.Computer);
		gc.userProfile.enableAnimations = false;
		// The computer is given the top score, so the game ends after the season's battles and the
		// rank leads to the lose screen.
		gc.players.playerAtIndex(1).score = 600;
		closeInfoBox();
		endTurn();
		// the computer plays, then the season's battles are announced
		runUntil(() => infoBox.isVisible);
		closeInfoBox();
		Assert.True(gameOver);

		GameObject.Find(Preferences.sceneNameRankScene).GetComponent<RankScreen>().onValidate();
		Engine.Step();
		Assert.Contains(Preferences.sceneNameLoseGameScene, Engine.loadedScenes);
	}

	[Fact]
	public void autosaveAtAHumanTurnStartLoadsBack()
	{
		launchTwoHumans();
		closeInfoBox();
		endTurn();
		closeInfoBox();

		// The autosave folder must lie under the test's temporary directory, so saving here writes
		// no user files.
		string dir = SystemUtil.combinePath(Preferences.pathToUserSaveDir, Preferences.autoSaveDirName);
		Assert.StartsWith(tempDir, dir);
		Assert.True(File.Exists(Path.Combine(dir, Preferences.playersDataFileName)));

		// Current is forced back to England so that the load, which must succeed, is what sets
		// Germany, the human whose turn start wrote the save.
		gc.players.current = gc.players.playerAtIndex(0);
		gc.scenario.scenarioBaseDirPath = dir;
		Assert.True(gc.scenario.load(false));
		Assert.Same(gc.players.playerAtIndex(1), current);
		Assert.Equal(PlayerType.Human, current.playerType);
	}

	[Fact]
	public void twoHumansPlayAWholeGameFromTheLaunchToAWinner()
	{
		launch(100, PlayerType.Human, PlayerType.Human);
		gc.userProfile.showTutorial = false;

		// Bounds the game at 12 seasons so that a game that never ends fails the assert instead of
		// looping.
		int seasons = 0;
		while (!gameOver)
		{
			Assert.True(seasons++ < 12, "no winner after 12 seasons");
			int turn = gc.scenario.turnCount;
			// Plays the turns of one season: the scenario's turnCount changes once the season is
			// over, unless the game ends first.
			while (gc.scenario.turnCount == turn && !gameOver)
			{
				closeInfoBox();
				if (gameOver)
					break;
				// each player looks at one of his regions, then ends his turn
				click(current.nationId == new NationId(0) ? 1 : 9);
				Assert.True(commands.commandMoveEnabled());
				endTurn();
			}
		}

		// two years: England 150 victory points, Germany 160
		Assert.Equal(8, seasons);
		Assert.Equal(160, gc.players.playerAtIndex(1).score);
		Assert.Same(gc.players.playerAtIndex(1), gc.players.playerSortedByHigherScore()[0]);
		GameObject.Find(Preferences.sceneNameRankScene).GetComponent<RankScreen>().onValidate();
		Engine.Step();
		Assert.Contains(Preferences.sceneNameWinGameScene, Engine.loadedScenes);
	}
}
