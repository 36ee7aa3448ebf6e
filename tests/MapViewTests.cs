// Map views: the map builds a view per region with its anchors and connection
// views; a move order shows its arrow on the map and loses it when cancelled; a region's tooltip
// says what the current player may know of it.
using System.Linq;
using UnityEngine;
using Xunit;

public class MapViewTests : MapGameTest
{
	static RegionView view(int regionId)
	{
		return gc.regions.viewForRegion(new RegionId((uint)regionId).toRegion())[0];
	}

	static GroundMoveView arrowFrom(int regionId)
	{
		return view(regionId).getConnectionsView().GetComponentsInChildren<GroundMoveView>(true).FirstOrDefault(v => v.gameObject.activeInHierarchy);
	}

	[Fact]
	public void contructBuildsAViewPerRegionWithItsAnchors()
	{
		launch(PlayerType.Human, PlayerType.Human, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);
		closeInfoBox();

		Assert.Equal(gc.regions.list.Length, map.GetComponentsInChildren<RegionView>(true).Length);
		RegionView england = view(1);
		Assert.IsType<GroundRegionView>(england);
		Assert.IsType<SeaRegionView>(view(25));
		Assert.NotNull(england.getConnectionsView());
		// England: a supply center and a port with its army and navy
		Assert.NotNull(england.regionAnchorViewForType(RegionAnchorType.SupplyCenter).FirstOrDefault());
		Assert.NotNull(england.regionAnchorViewForType(RegionAnchorType.Port).FirstOrDefault());
		Assert.NotNull(england.regionAnchorViewForType(RegionAnchorType.Fortification).FirstOrDefault());
		Assert.Equal(2, england.GetComponentsInChildren<RegionAnchorUnitView>(true).Length);
		Assert.Same(england.fortified, england.regionAnchorViewForType(RegionAnchorType.Fortification)[0]);
		Assert.Equal("30", england.army.unitCount.text.Replace("[b]", "").Replace("[-]", ""));
		// the icons of the map's atlas
		Assert.Equal("SupplyCenter Port Fortified", string.Join(" ", new[] { RegionAnchorType.SupplyCenter, RegionAnchorType.Port, RegionAnchorType.Fortification }
			.Select(t => england.regionAnchorViewForType(t)[0].GetComponent<UISprite>().spriteName)));
	}

	[Fact]
	public void aMoveOrderShowsItsArrowUntilCancelled()
	{
		launch(PlayerType.Human, PlayerType.Human, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);
		gc.userProfile.showTutorial = false;
		closeInfoBox();
		attackLibyaFromEgypt();

		GroundMoveView arrow = arrowFrom(15);
		Assert.NotNull(arrow);
		Assert.NotNull(arrow.moveOrderArrowView.moveArrow);
		Assert.Equal(OrderType.Attack, arrow.moveOrderArrowView.orderType);
		MoveArrow line = arrow.moveOrderArrowView.moveArrow;
		Assert.NotEqual(line.start, line.end);
		Assert.Contains("11", arrow.moveOrderUnitView.unitCount.text);

		// a click on the arrow's counter opens the cancel window with a row for its order, whose button cancels it
		arrow.moveOrderUnitView.gameObject.SendMessage("OnClick");
		GUICancelMoveForces cancel = GameObject.Find("S_GUI_CancelMoveForces").GetComponent<GUICancelMoveForces>();
		cancel.cancelMoveEntityRoot = new GameObject("Entries").AddComponent<UIGrid>();
		Engine.Step();
		cancel.cancelMoveEntityRoot.GetComponentInChildren<CancelMoveEntry>().onCancel();
		Engine.Step();

		Assert.Null(arrowFrom(15));
		Assert.Equal(0, gc.orders.orderCountForPlayer(current.id));
	}

	/// <summary>Hovers a region as the UI camera does: its description, then the advanced one.</summary>
	string hover(int regionId)
	{
		pointAt(regionId);
		map.gameObject.SendMessage("OnTooltip", true);
		string simple = UITooltip.shownText;
		Assert.Equal(view(regionId).tooltipDescription(), simple);
		runUntil(() => UITooltip.shownText != simple, 200);
		Assert.Equal(view(regionId).tooltipAdvancedDescription(), UITooltip.shownText);
		return UITooltip.shownText;
	}

	[Fact]
	public void aRegionsTooltipTellsWhatThePlayerMayKnow()
	{
		launch(PlayerType.Human, PlayerType.Human, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);
		string hidden = "Income : " + Preferences.stringHiddenRegionInformation;

		// own region: its income, army, navy and buildings
		string own = hover(1);
		Assert.StartsWith("England\n", own);
		Assert.Contains("Income : " + LocalizeManager.formatLocalDevise(((RegionId)1).toRegion().income), own);
		Assert.Contains("{Army} " + LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(30)), own);
		Assert.Contains("{SCtr} {Port}", own);

		// a foreign region not spied: hidden figures
		string unknown = hover(3);
		Assert.Contains(hidden, unknown);
		Assert.DoesNotContain("{Port}", unknown);

		// spied: the spy's figures
		new SpyOrder(current.id, new RegionId(3), gc.scenario.year).execute(current.id);
		string spied = hover(3);
		Assert.DoesNotContain(hidden, spied);
		SpyData data = current.spyDataForRegionId(new RegionId(3));
		Assert.Contains("{Army} : " + LocalizeManager.formatLocalNumber(data.armyCount), spied);

		// unplayable
		Assert.Contains(LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnplayableZone), view(24).tooltipDescription());
		map.gameObject.SendMessage("OnTooltip", false);
		Assert.Null(UITooltip.shownText);
	}

	[Fact]
	public void anArrowGivenNewEndsIsRedrawnAndALineDisplacedStaysOnItsTarget()
	{
		new GameObject("2D Camera").AddComponent<Camera>();
		// the two-point arrow redraws its line with its settings (the stand-in keeps no geometry)
		EndCap3dArrow arrow = new GameObject("Arrow").AddComponent<EndCap3dArrow>();
		arrow.setPoints(Vector3.zero, new Vector3(10, 0, 0));
		arrow.createCollider = true;
		arrow.setPoints(Vector3.zero, new Vector3(0, 10, 0));
		Assert.True(arrow.vectrosityMesh.line.collider);

		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(50, 20, 0);
		VectrosityMesh mesh = target.AddComponent<VectrosityMesh>();
		mesh.displaceOnLateUpdate = true;
		mesh.PrepareLines(new Vector3[] { Vector3.zero, Vector3.one, Vector3.right });
		Engine.Step();
		Assert.Equal(target.transform.position, mesh.line.vectorObject.transform.position);
	}
}
