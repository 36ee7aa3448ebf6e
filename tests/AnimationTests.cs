// Battle animations: with the animations on, the end of a season replays the moves
// and battles on the map's views from the statistics, then calls the game scene back; the turn
// goes on as with the animations off.
using System;
using UnityEngine;
using Xunit;

/// <summary>A game of two humans (England, Germany) in the game scene, with the moves given through the move window.</summary>
public abstract class MapGameTest : GameSceneTest
{
	/// <summary>England (the first human) sends the army of Egypt against Libya, through the move window.</summary>
	protected void attackLibyaFromEgypt()
	{
		click(15);
		scene.onMoveCommand();
		click(16);
		GameObject root = GameObject.Find("S_GUI_MoveForces");
		Assert.NotNull(root);
		GUIMoveForces gui = root.GetComponent<GUIMoveForces>();
		UISlider slider = new GameObject("ArmySlider").AddComponent<UISlider>();
		slider.gameObject.AddComponent<BoxCollider>();
		EventDelegate.Add(slider.onChange, gui.onChangeArmyStrenght);
		gui.armySlider = slider;
		gui.armyValueLabel = new GameObject("ArmyValue").AddComponent<UILabel>();
		gui.navySlider = new GameObject("NavySlider").AddComponent<UISlider>();
		gui.navySlider.gameObject.AddComponent<BoxCollider>();
		gui.navyValueLabel = new GameObject("NavyValue").AddComponent<UILabel>();
		gui.armyValueInput = new GameObject("ArmyInput").AddComponent<UIInput>();
		Engine.Step();
		slider.value = 0f;
		slider.value = 1f;
		gui.onValidate();
		Engine.Step();
		Assert.Equal(1, gc.orders.orderCountForPlayer(current.id));
	}

	/// <summary>Ends the current human's turn, saying yes to the moves-left alert.</summary>
	protected void endTurn()
	{
		scene.onNextPlayerButton();
		Engine.Step();
		if (GameObject.Find("S_GUI_MessageBox") != null)
		{
			pressKey(KeyCode.Return);
			runUntil(() => GameObject.Find("S_GUI_MessageBox") == null);
		}
	}

	/// <summary>Ends the turns of both humans; the season's end starts.</summary>
	protected void endBothTurns()
	{
		endTurn();
		runUntil(() => infoBox.isVisible);
		closeInfoBox();
		endTurn();
		runUntil(() => infoBox.isVisible);
	}

	/// <summary>Closes the box of the battles as a click on it does: the season ends.</summary>
	protected void startBattles()
	{
		infoBox.show(false);
	}

}

public class AnimationTests : MapGameTest
{
	void attackLibyaWithAnimationsOn()
	{
		launch(PlayerType.Human, PlayerType.Human, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);
		gc.userProfile.enableAnimations = true;
		gc.userProfile.showTutorial = false;
		closeInfoBox();
		attackLibyaFromEgypt();
		endBothTurns();
	}

	[Fact]
	public void aSeasonWithAnimationsPlaysTheBattleThenGoesOn()
	{
		attackLibyaWithAnimationsOn();
		startBattles();

		runUntil(() => MonoSingleton<AnimationManager>.Instance.isPlaying, 200);
		runUntil(() => !MonoSingleton<AnimationManager>.Instance.isPlaying, 20000);
		runUntil(() => infoBox.isVisible);
		Assert.Equal(1, gc.scenario.turnCount);
		Assert.Same(gc.players.playerAtIndex(0), current);
		Assert.Equal(gc.players.playerAtIndex(0).nationId, new RegionId(16).toRegion().nationId);
	}

	[Fact]
	public void escapeHeldJumpsOverTheAnimations()
	{
		attackLibyaWithAnimationsOn();
		Input.SetKey(Preferences.keyShortcutJumpAnimations, true);
		try
		{
			startBattles();
			runUntil(() => infoBox.isVisible && gc.scenario.turnCount == 1, 100);
		}
		finally
		{
			Input.SetKey(Preferences.keyShortcutJumpAnimations, false);
		}
		Assert.False(MonoSingleton<AnimationManager>.Instance.isPlaying);
		Assert.Equal(gc.players.playerAtIndex(0).nationId, new RegionId(16).toRegion().nationId);
	}

	/// <summary>England (the one human) against Germany (the computer): the battles' animations show the human's units.</summary>
	void launchAgainstTheComputerWithAnimationsOn()
	{
		launch(PlayerType.Human, PlayerType.Computer, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);
		gc.userProfile.enableAnimations = true;
		gc.userProfile.showTutorial = false;
		closeInfoBox();
	}

	[Fact]
	public void aBattleWhoseDefenderHasNoArmyCounterOnTheMapStillEnds()
	{
		launchAgainstTheComputerWithAnimationsOn();
		attackLibyaFromEgypt();
		endTurn();
		runUntil(() => infoBox.isVisible);
		RegionView libya = gc.regions.viewForRegion(new RegionId(16).toRegion())[0];
		AnimationUtils.findAnchorUnitWithType(UnitType.Army, libya.transform).transform.parent = null;
		startBattles();

		runUntil(() => MonoSingleton<AnimationManager>.Instance.isPlaying, 200);
		runUntil(() => !MonoSingleton<AnimationManager>.Instance.isPlaying, 20000);
		Assert.Equal(gc.players.playerAtIndex(0).nationId, new RegionId(16).toRegion().nationId);
	}

	[Fact]
	public void anAttackerFleetThatWinsAtSeaShowsNoRetreatFlag()
	{
		// England's fleet (morale 1) sinks Normandy's: only the defender's fleet loses morale, so the
		// attacker's retreat sound (flags forced on) must not play
		launchAgainstTheComputerWithAnimationsOn();
		Region england = new RegionId(1).toRegion();
		Order.unitInRegion(england, UnitType.Army).setAttack(20);
		Order.unitInRegion(england, UnitType.Navy).setAttack(20);
		Order.unitInRegion(england, UnitType.Navy).setMoral(1);
		gc.orders.addOrderForPlayer(new MoveOrder(current.id, england.id, new RegionId(3), 20, 5), current.id);
		endTurn();
		runUntil(() => infoBox.isVisible);
		string retreatSound = Preferences.pathToGameSoundDataFile(Preferences.COM_AttackerRetreat);
		bool retreatShown = false;
		Preferences.enableForceRetreatingFlagAnimations = true;
		try
		{
			startBattles();
			runUntil(() => MonoSingleton<AnimationManager>.Instance.isPlaying, 200);
			runUntil(() => (retreatShown |= MonoSingleton<AssetManager>.Instance.getSound(retreatSound) != null) || !MonoSingleton<AnimationManager>.Instance.isPlaying, 20000);
		}
		finally
		{
			Preferences.enableForceRetreatingFlagAnimations = false;
		}
		Assert.False(retreatShown);
	}
}
