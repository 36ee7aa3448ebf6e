// The war table (a click on another nation's flag) and the war report (at the player's turn after a
// battle): each window gets its grids from its scene, its rows come from the map's prefabs.
using System.Linq;
using UnityEngine;
using Xunit;

public class WarWindowTests : MapGameTest
{
	GUIWarTable table;
	GUIWarReport report;

	/// <summary>
	/// Wraps the scene builder: when either war window's scene is built, its component is kept in a
	/// field and given new grids and labels, so the tests can read the rows it fills.
	/// </summary>
	public WarWindowTests()
	{
		System.Action<string> build = Engine.sceneTable;
		Engine.sceneTable = name =>
		{
			build(name);
			if (name == "S_GUI_WarTable")
			{
				table = GameObject.Find(name).GetComponent<GUIWarTable>();
				table.warTableEntryRoot = new GameObject("Entries").AddComponent<UIGrid>();
			}
			else if (name == "S_GUI_WarReport")
			{
				report = GameObject.Find(name).GetComponent<GUIWarReport>();
				report.warReportEntryRoot = new GameObject("Entries").AddComponent<UIGrid>();
				report.detailsEntryRoot = new GameObject("DetailsEntries").AddComponent<UIGrid>();
				report.noBattleLabel = new GameObject("NoBattle").AddComponent<UILabel>();
				report.warReportDetails = new GameObject("Details").AddComponent<WarReportDetails>();
				report.warReportDetails.destRegionName = new GameObject("RegionName").AddComponent<UILabel>();
			}
		};
	}

	/// <summary>
	/// Looks a region up by its ID, for comparison with the names the windows show.
	/// </summary>
	static string regionName(uint id)
	{
		return new RegionId(id).toRegion().name;
	}

	/// <summary>
	/// Closes the window by message, then checks that one step removed its scene root.
	/// </summary>
	void close(MonoBehaviour window, string sceneName)
	{
		window.SendMessage("onClose");
		Engine.Step();
		Assert.Null(GameObject.Find(sceneName));
	}

	[Fact]
	public void aClickOnAnotherNationsFlagShowsTheMajorsAndTheirWars()
	{
		launch(PlayerType.Human, PlayerType.Human, PlayerType.Computer, PlayerType.Computer, PlayerType.Computer, PlayerType.Computer);
		closeInfoBox();
		// Only England and Germany are set at war here.
		gc.nations.setRelation(new NationId(0), new NationId(1), NationRelationType.Enemy, 0);

		// A click on Germany's flag, not the player's own, opens the war table.
		hud.nationsRoot.nationDe.unselectedSprite.SendMessage("OnClick");
		Engine.Step();

		WarTableEntry[] rows = table.warTableEntryRoot.GetComponentsInChildren<WarTableEntry>();
		// One row per major nation in nation order; England's first slot shows Germany with the
		// year of the war, its second slot is hidden, and France's row has no war to show.
		Assert.Equal("England Germany France United States Japan Russia", string.Join(" ", rows.Select(r => r.nationLabel.text)));
		Assert.Equal("Flag_De_Normal", rows[0].nationVsFlag[0].spriteName);
		Assert.Equal("1936", rows[0].nationVsDeclarationOfWarYearLabels[0].text);
		Assert.False(rows[0].nationVsFlag[1].gameObject.activeSelf);
		Assert.False(rows[2].nationVsFlag[0].gameObject.activeSelf);
		close(table, "S_GUI_WarTable");
	}

	[Fact]
	public void afterABattleTheWarReportListsItItsMoveAndItsDetails()
	{
		launch(PlayerType.Human, PlayerType.Human, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);
		gc.userProfile.showTutorial = false;
		gc.userProfile.enableAnimations = false;
		closeInfoBox();

		// no battle yet: the window says so
		gc.showGUIWarReport();
		Engine.Step();
		Assert.Equal(LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NoWarReport_Msg), report.noBattleLabel.text);
		Assert.Empty(report.warReportEntryRoot.GetComponentsInChildren<WarReportEntryAttack>());
		close(report, "S_GUI_WarReport");

		// One attack from region 15 into region 16, then both turns end and the battles run; the
		// report opens by itself at turn 1.
		attackLibyaFromEgypt();
		endBothTurns();
		startBattles();
		runUntil(() => infoBox.isVisible && gc.scenario.turnCount == 1);
		closeInfoBox();

		Assert.NotNull(GameObject.Find("S_GUI_WarReport"));
		Assert.False(report.noBattleLabel.gameObject.activeSelf);
		WarReportEntryAttack attack = Assert.Single(report.warReportEntryRoot.GetComponentsInChildren<WarReportEntryAttack>());
		Assert.Equal(regionName(16), attack.attackedRegionName.text);
		Assert.Equal(regionName(16), Assert.Single(report.warReportEntryRoot.GetComponentsInChildren<WarReportEntryMoveOrder>()).destRegionName.text);

		// The details show the attacked region and a single entry naming the attack's origin.
		attack.onDetails();
		Assert.Equal(regionName(16), report.warReportDetails.destRegionName.text);
		Assert.Equal(regionName(15), Assert.Single(report.detailsEntryRoot.GetComponentsInChildren<WarReportEntryAttackDetails>()).originRegionName.text);
		close(report, "S_GUI_WarReport");
	}
}
