using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map of the game scene: the background layers of the scenario, one view per region (ground
/// or sea) with its anchors, and the camera looking at them. It turns the clicks the UI camera
/// sends to its collider into region selections (onSelectRegion / onZoomRegion), drags and zooms
/// the camera, and refreshes the views (colours, anchors, move arrows) when GameScene asks.
/// </summary>
public class Map : MonoBehaviour
{
	#region members
	/// <summary>
	/// Orthographic camera looking at the map.
	/// </summary>
	public Camera camera3D;

	/// <summary>
	/// Called with the map's object on a click (the region clicked is found with getRegionViewTouched).
	/// </summary>
	public Action<GameObject> onSelectRegion;

	/// <summary>
	/// Called with the map's object on a double click.
	/// </summary>
	public Action<GameObject> onZoomRegion;

	protected List<RegionView> pRegionViews = new List<RegionView>();
	protected List<MapLayer> pMapLayers = new List<MapLayer>();
	protected bool pUserInteractions = true;
	protected RegionView pTooltipView;
	#endregion

	#region Mono
	private void Awake()
	{
		// the collider the UI camera sends the clicks, drags and scrolls to
		if (GetComponent<Collider>() == null)
		{
			gameObject.AddComponent<BoxCollider>();
		}

		// the camera looking at the map (the one VectrosityMesh draws the frontiers with)
		if (camera3D == null)
		{
			GameObject cameraObject = new GameObject("2D Camera");
			cameraObject.transform.parent = transform;
			cameraObject.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
			camera3D = cameraObject.AddComponent<Camera>();
			camera3D.orthographicSize = Preferences.zoomMapMax;
		}
	}

	private void OnClick()
	{
		if (pUserInteractions && onSelectRegion != null)
		{
			onSelectRegion(gameObject);
		}
	}

	private void OnDoubleClick()
	{
		if (pUserInteractions && onZoomRegion != null)
		{
			onZoomRegion(gameObject);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (pUserInteractions)
		{
			onDrag(gameObject, delta);
		}
	}

	private void OnScroll(float delta)
	{
		if (pUserInteractions)
		{
			onScroll(gameObject, delta);
		}
	}

	/// <summary>
	/// The UI camera's hover over the map: the tooltip of the region under the pointer, its
	/// description at once and its advanced description after the longer delay, as the widgets'
	/// tooltips show theirs; hidden when the pointer leaves.
	/// </summary>
	private void OnTooltip(bool show)
	{
		CancelInvoke("showRegionAdvancedTooltip");
		pTooltipView = show ? getRegionViewTouched(UICamera.lastEventPosition) : null;
		string text = (pTooltipView == null) ? string.Empty : pTooltipView.tooltipDescription();
		if (string.IsNullOrEmpty(text))
		{
			MonoSingleton<TooltipManager>.Instance.hideTooltip();
			return;
		}

		MonoSingleton<TooltipManager>.Instance.showTooltip(text);
		Invoke("showRegionAdvancedTooltip", Mathf.Max(0f, Preferences.tooltipAdvancedDisplayDelay - Preferences.tooltipSimpleDisplayDelay));
	}

	protected void showRegionAdvancedTooltip()
	{
		string text = (pTooltipView == null) ? string.Empty : pTooltipView.tooltipAdvancedDescription();
		if (!string.IsNullOrEmpty(text))
		{
			MonoSingleton<TooltipManager>.Instance.showTooltip(text);
		}
	}
	#endregion

	#region Prefabs
	/// <summary>
	/// The prefabs of the views the map and its region views create, and of the rows of the windows
	/// over the map, hold no component (no prefab content is shipped): each gets here the script the
	/// code takes from its copies, with the widgets that script shows, before any view is created.
	/// </summary>
	protected static void fillPrefabs()
	{
		prefab<RegionConnectionsView>(Preferences.prefabsRegionConnectionsPath);
		prefab<GroundMoveView>(Preferences.prefabsRegionGroundMoveViewPath);
		prefab<SeaMoveView>(Preferences.prefabsRegionSeaMoveViewPath);
		prefab<MoveOrderArrowView>(Preferences.prefabsMoveOrderArrowViewPath);

		string[] arrowPaths =
		{
			Preferences.prefabsRegionArmyArrowPath, Preferences.prefabsRegionArmyMultipleArrowPath,
			Preferences.prefabsRegionArmyArrow2Path, Preferences.prefabsRegionArmyMultipleArrow2Path,
			Preferences.prefabsRegionNavyArrowPath, Preferences.prefabsRegionNavyMultipleArrowPath,
			Preferences.prefabsRegionNavyArrow2Path, Preferences.prefabsRegionNavyMultipleArrow2Path
		};
		foreach (string arrowPath in arrowPaths)
		{
			prefab<MoveArrow>(arrowPath);
		}

		// the unit counters that the battle animations move around
		string[] unitAnchorPaths =
		{
			Preferences.prefabsRegionArmyAnchorPath, Preferences.prefabsRegionArmyFortifiedAnchorPath,
			Preferences.prefabsRegionNavyAnchorPath
		};
		foreach (string unitAnchorPath in unitAnchorPaths)
		{
			prefab<UISprite>(unitAnchorPath);
			RegionAnchorUnitView unitAnchorView = prefab<RegionAnchorUnitView>(unitAnchorPath);
			if (unitAnchorView != null && unitAnchorView.unitCount == null)
			{
				addUnitCounterWidgets(unitAnchorView);
			}
		}

		MoveOrderUnitView unitView = prefab<MoveOrderUnitView>(Preferences.prefabMoveOrderUnitViewPath);
		if (unitView != null && unitView.unitCount == null)
		{
			unitView.unitSprite = addWidget<UISprite>(unitView, "UnitSprite");
			unitView.unitCount = addWidget<UILabel>(unitView, "UnitCount");
		}

		prefab<CancelMoveEntry>(Preferences.prefabsCancelMoveEntryPath);

		// the rows of the war table: one flag for each other major nation it may be at war with
		WarTableEntry tableEntry = prefab<WarTableEntry>(Preferences.prefabsWarTableEntryPath);
		if (tableEntry != null && tableEntry.nationFlag == null)
		{
			tableEntry.nationFlag = addWidget<UISprite>(tableEntry, "NationFlag");
			tableEntry.nationLabel = addWidget<UILabel>(tableEntry, "NationName");
			tableEntry.pvLabel = addWidget<UILabel>(tableEntry, "PV");
			tableEntry.leadSprite = addWidget<UISprite>(tableEntry, "Lead");
			int others = (int)NationFlagType.Undefined - 1;
			tableEntry.nationVsFlag = new UISprite[others];
			tableEntry.nationVsDeclarationOfWarYearLabels = new UILabel[others];
			for (int i = 0; i < others; i++)
			{
				tableEntry.nationVsFlag[i] = addWidget<UISprite>(tableEntry, "VsFlag" + i);
				tableEntry.nationVsDeclarationOfWarYearLabels[i] = addWidget<UILabel>(tableEntry, "VsYear" + i);
			}
		}

		// the rows of the war report
		WarReportEntryAttack attackEntry = prefab<WarReportEntryAttack>(Preferences.prefabsWarReportEntryAttackPath);
		if (attackEntry != null && attackEntry.detailsButton == null)
		{
			attackEntry.attackedRegionName = addWidget<UILabel>(attackEntry, "RegionName");
			attackEntry.attackedNationFlag = addWidget<UISprite>(attackEntry, "NationFlag");
			attackEntry.detailsButton = addWidget<UIButton>(attackEntry, "Details");
		}
		WarReportEntryDefense defenseEntry = prefab<WarReportEntryDefense>(Preferences.prefabsWarReportEntryDefensePath);
		if (defenseEntry != null && defenseEntry.background == null)
		{
			defenseEntry.defendedRegionName = addWidget<UILabel>(defenseEntry, "RegionName");
			defenseEntry.attackedNationFlag = addWidget<UISprite>(defenseEntry, "NationFlag");
			defenseEntry.background = addWidget<UIButton>(defenseEntry, "Background");
		}
		WarReportEntryMoveOrder moveEntry = prefab<WarReportEntryMoveOrder>(Preferences.prefabsWarReportEntryMoveOrderPath);
		if (moveEntry != null && moveEntry.destRegionName == null)
		{
			moveEntry.destRegionName = addWidget<UILabel>(moveEntry, "RegionName");
		}
		WarReportEntryAttackDetails groupEntry = prefab<WarReportEntryAttackDetails>(Preferences.prefabsWarReportEntryDetailsAttackPath);
		if (groupEntry != null && groupEntry.originRegionName == null)
		{
			groupEntry.originRegionName = addWidget<UILabel>(groupEntry, "RegionName");
		}
	}

	/// <summary>
	/// A widget on a new child object of a prefab; a sprite gets the map's atlas.
	/// </summary>
	protected static T addWidget<T>(Component owner, string name) where T : Component
	{
		GameObject widgetObject = new GameObject(name);
		widgetObject.transform.parent = owner.transform;
		T widget = widgetObject.AddComponent<T>();
		UISprite sprite = widget as UISprite;
		if (sprite != null)
		{
			sprite.atlas = mapAtlas;
		}
		return widget;
	}

	/// <summary>
	/// The atlas of the map's icons, that RegionAnchorView knows by its name (a blank one here).
	/// </summary>
	protected static UIAtlas mapAtlas
	{
		get { return Resources.Load(SystemUtil.combineResourcesPath(Preferences.prefabsMainDirName, Preferences.prefabsMapDirName, "Atlas_Map"), typeof(UIAtlas)) as UIAtlas; }
	}

	/// <summary>
	/// Gives a unit counter its nation flag and its unit count, each on a child object.
	/// </summary>
	protected static void addUnitCounterWidgets(RegionAnchorUnitView unitView)
	{
		unitView.nationFlag = addWidget<UISprite>(unitView, "NationFlag");
		unitView.unitCount = addWidget<UILabel>(unitView, "UnitCount");
	}

	/// <summary>
	/// The script of type T on the prefab at a resources path, added when missing.
	/// </summary>
	protected static T prefab<T>(string path) where T : Component
	{
		GameObject prefabObject = Resources.Load(path) as GameObject;
		if (prefabObject == null)
		{
			return null;
		}
		T component = prefabObject.GetComponent<T>();
		if (component == null)
		{
			component = prefabObject.AddComponent<T>();
		}
		return component;
	}
	#endregion

	#region Construction
	/// <summary>
	/// Builds the map of the loaded scenario: its background layers, then a view for each region
	/// with its mesh and its anchors, coloured for its nation.
	/// </summary>
	public void contruct()
	{
		clear();

		fillPrefabs();

		createMapLayers();

		RegionList regions = MonoSingleton<GameController>.Instance.regions;
		if (regions == null || regions.list == null)
		{
			Debugger.LogWarning("[Map] contruct : no region to show");
			return;
		}

		foreach (Region region in regions.list)
		{
			RegionView view = createRegionView(region);
			if (view != null)
			{
				pRegionViews.Add(view);
			}
		}

		foreach (RegionView view in pRegionViews)
		{
			view.createMesh();
			if (view is SeaRegionView)
			{
				view.setRegionPosition(Vector3.zero);
			}
			updateAnchorViews(view);
			view.updateView();
		}

		Debugger.Log("[Map] contruct : " + pRegionViews.Count + " region views");
	}

	/// <summary>
	/// The view of a region on its own object: a SeaRegionView for a sea, a GroundRegionView
	/// otherwise. The view is named after the region's id (viewId, regionId) so that the region
	/// list links the two.
	/// </summary>
	protected RegionView createRegionView(Region region)
	{
		if (region == null || region.id == null || !region.id.valid())
		{
			return null;
		}

		GameObject viewObject = new GameObject(region.name);
		viewObject.transform.parent = transform;
		viewObject.transform.localPosition = Vector3.zero;
		viewObject.transform.localScale = Vector3.one;
		viewObject.AddComponent<MeshRenderer>();

		RegionView view = null;
		if (region.type == RegionType.Sea)
		{
			view = viewObject.AddComponent<SeaRegionView>();
		}
		else
		{
			view = viewObject.AddComponent<GroundRegionView>();
		}

		view.viewId = (int)region.id.value.Value;
		view.regionId = region.id.ToString();
		view.nationId = (region.nationId == null) ? TallenorId.noID.ToString() : region.nationId.ToString();

		return view;
	}

	/// <summary>
	/// One layer object per background image of the scenario, its picture read from the
	/// scenario's graphics.
	/// </summary>
	protected void createMapLayers()
	{
		ScenarioController scenario = MonoSingleton<GameController>.Instance.scenario;
		if (Preferences.loadWithoutMapBg || scenario == null || scenario.current == null)
		{
			return;
		}

		int count = scenario.mapLayerCount;
		for (int i = 0; i < count; i++)
		{
			string layerName = scenario.mapLayerAtIndex(i);
			if (string.IsNullOrEmpty(layerName))
			{
				continue;
			}

			GameObject layerObject = new GameObject("MapLayer_" + layerName);
			layerObject.transform.parent = transform;
			layerObject.transform.localPosition = Vector3.zero;
			layerObject.transform.localScale = Vector3.one;
			layerObject.AddComponent<UITexture>();
			MapLayer layer = layerObject.AddComponent<MapLayer>();
			layer.setLayerSize(Preferences.defaultMapLayerWidth, Preferences.defaultMapLayerHeight);
			pMapLayers.Add(layer);

			string path = scenario.graphicDataFileFullPath(layerName);
			if (!string.IsNullOrEmpty(path))
			{
				StartCoroutine(loadMapLayer(layer, path));
			}
			else
			{
				Debugger.LogWarning("[Map] no picture for the map layer " + layerName);
			}
		}
	}

	protected IEnumerator loadMapLayer(MapLayer layer, string path)
	{
		WWW loader = new WWW(path);
		while (!loader.isDone)
		{
			yield return null;
		}

		if (!string.IsNullOrEmpty(loader.error))
		{
			Debugger.LogError("Loading failed (" + loader.error + ") for map layer " + path);
			loader.Dispose();
			yield break;
		}

		if (layer != null)
		{
			layer.setLayer(loader.texture);
			layer.setLayerSize(Preferences.defaultMapLayerWidth, Preferences.defaultMapLayerHeight);
		}
		loader.Dispose();
	}

	protected void clear()
	{
		foreach (RegionView view in pRegionViews)
		{
			if (view != null)
			{
				Destroy(view.gameObject);
			}
		}
		pRegionViews.Clear();

		foreach (MapLayer layer in pMapLayers)
		{
			if (layer != null)
			{
				Destroy(layer.gameObject);
			}
		}
		pMapLayers.Clear();
	}
	#endregion

	#region Anchors
	/// <summary>
	/// Gives the view an anchor view for each anchor of its region it does not show yet, and drops
	/// the anchor views whose anchor the region no longer has (a unit gone...).
	/// </summary>
	protected void updateAnchorViews(RegionView view)
	{
		Region region = view.region;
		if (region == null)
		{
			return;
		}

		List<RegionAnchor> anchors = (region.anchors == null) ? new List<RegionAnchor>() : new List<RegionAnchor>(region.anchors);
		List<RegionAnchor> shown = new List<RegionAnchor>();

		List<GameObject> toRemove = new List<GameObject>();
		foreach (Transform child in view.transform)
		{
			RegionAnchorView anchorView = child.gameObject.GetComponent<RegionAnchorView>();
			if (anchorView == null)
			{
				continue;
			}
			RegionAnchor anchor = anchorView.getAnchor();
			if (anchor == null || !anchors.Contains(anchor))
			{
				toRemove.Add(child.gameObject);
			}
			else
			{
				shown.Add(anchor);
			}
		}
		foreach (GameObject anchorObject in toRemove)
		{
			anchorObject.transform.parent = null;
			Destroy(anchorObject);
		}

		foreach (RegionAnchor anchor in anchors)
		{
			if (anchor != null && !shown.Contains(anchor))
			{
				createAnchorView(view, anchor);
			}
		}
	}

	/// <summary>
	/// The view of one anchor, on its own object under the region view: a unit counter, the
	/// economic help icon and its amount, the sea-port flag of a sea, or a plain icon.
	/// </summary>
	protected RegionAnchorView createAnchorView(RegionView view, RegionAnchor anchor)
	{
		Unit unit = null;
		if (anchor is RegionAnchorUnit)
		{
			UnitId unitId = (anchor as RegionAnchorUnit).unitId;
			unit = (unitId != null && unitId.valid()) ? unitId.toUnit() : null;
			if (unit == null)
			{
				return null;
			}
		}

		GameObject anchorObject = new GameObject("RegionAnchor");
		anchorObject.transform.parent = view.transform;
		anchorObject.transform.localScale = Vector3.one;
		anchorObject.AddComponent<UISprite>().atlas = mapAtlas;

		RegionAnchorView anchorView = null;
		if (anchor is RegionAnchorUnit)
		{
			RegionAnchorUnitView unitView = anchorObject.AddComponent<RegionAnchorUnitView>();
			addUnitCounterWidgets(unitView);
			unitView.type = anchor.type;
			unitView.setUnitAnchor(unit, anchor);
			anchorView = unitView;
		}
		else if (anchor is RegionAnchorEcoHelped || anchor.type == RegionAnchorType.EcoHelped)
		{
			GameObject valueObject = new GameObject("Value");
			valueObject.transform.parent = anchorObject.transform;
			RegionAnchorEcoHelpedView ecoHelpedView = anchorObject.AddComponent<RegionAnchorEcoHelpedView>();
			ecoHelpedView.valueLabel = valueObject.AddComponent<UILabel>();
			ecoHelpedView.regionAnchorEcoHelped = anchor as RegionAnchorEcoHelped;
			ecoHelpedView.type = anchor.type;
			ecoHelpedView.setRegionAnchor(view.region.id, anchor);
			anchorView = ecoHelpedView;
		}
		else if (anchor.type == RegionAnchorType.SeaPort && view is SeaRegionView)
		{
			anchorView = anchorObject.AddComponent<RegionAnchorSeaPortView>();
			anchorView.setAnchor(anchor);
		}
		else
		{
			anchorView = anchorObject.AddComponent<RegionAnchorView>();
			anchorView.setAnchor(anchor);
		}

		return anchorView;
	}

	/// <summary>
	/// Shows or hides the anchors of a kind on every region.
	/// </summary>
	public void showRegionsAnchors(RegionAnchorType regionAnchorType, bool show)
	{
		foreach (RegionView view in pRegionViews)
		{
			if (view != null)
			{
				view.showAnchorsView(regionAnchorType, show);
			}
		}
	}

	/// <summary>
	/// Brings the anchors of every region up to date (shown for the current player or not).
	/// </summary>
	public void updateRegionsAnchors()
	{
		foreach (RegionView view in pRegionViews)
		{
			if (view != null)
			{
				view.updateAnchorsView();
			}
		}
	}
	#endregion

	#region Views
	/// <summary>
	/// Brings every region view up to date: its anchors follow the region's (units come and go)
	/// and its colour the region's owner.
	/// </summary>
	public void updateRegionsView()
	{
		foreach (RegionView view in pRegionViews)
		{
			if (view == null || view.region == null)
			{
				continue;
			}
			updateAnchorViews(view);
			view.nationId = (view.region.nationId == null) ? TallenorId.noID.ToString() : view.region.nationId.ToString();
			view.updateView();
		}
	}

	/// <summary>
	/// Shows (creating them as needed) or hides the arrows of the connections of a type that leave
	/// the regions of a nation: the move and attack orders of its player.
	/// </summary>
	public void updateConnectionViews(NationId nationId, RegionConnectionType connectionType, bool show)
	{
		foreach (RegionView view in pRegionViews)
		{
			if (view == null || view.region == null)
			{
				continue;
			}

			Region region = view.region;
			if (nationId == null || region.nationId == null || !region.nationId.Equals(nationId))
			{
				continue;
			}

			if (show)
			{
				view.updateConnectionsView();
				RegionConnection[] connections = region.connectionsForType(connectionType);
				if (connections != null)
				{
					foreach (RegionConnection connection in connections)
					{
						view.addConnectionView(region.id, connection);
					}
				}
			}
			view.showConnectionViews(show);
		}
	}

	/// <summary>
	/// While a destination is picked the background is darkened so that the highlighted regions
	/// stand out.
	/// </summary>
	public void setHighlighted(bool highlighted)
	{
		foreach (MapLayer layer in pMapLayers)
		{
			if (layer != null)
			{
				layer.setShadowed(highlighted);
			}
		}
	}

	/// <summary>
	/// Allows or not the clicks, drags and zooms of the user on the map.
	/// </summary>
	public void setUserInteractions(bool allowed)
	{
		pUserInteractions = allowed;
	}
	#endregion

	#region Camera
	/// <summary>
	/// The region view under a point of the screen, or null. Ground regions come before seas.
	/// </summary>
	public RegionView getRegionViewTouched(Vector2 lastEventPosition)
	{
		// the outlines of the regions are in map coordinates
		Vector3 mapPosition = transform.InverseTransformPoint(screenToWorldPoint(lastEventPosition));

		RegionView seaView = null;
		foreach (RegionView view in pRegionViews)
		{
			if (view == null || !view.gameObject.activeSelf || !MeshUtil.containsPoint(mapPosition, view.zone))
			{
				continue;
			}

			if (view is SeaRegionView)
			{
				if (seaView == null)
				{
					seaView = view;
				}
				continue;
			}
			return view;
		}

		return seaView;
	}

	/// <summary>
	/// Centres the camera on a region and zooms in.
	/// </summary>
	public void focusOnRegionView(RegionView regView)
	{
		if (regView == null || camera3D == null)
		{
			return;
		}

		Vector3 center = regView.bounds.center;
		Vector3 cameraPosition = camera3D.transform.position;
		camera3D.transform.position = new Vector3(center.x, center.y, cameraPosition.z);
		camera3D.orthographicSize = Preferences.zoomMapMin;
		onScroll(gameObject, 0.0f);
	}

	/// <summary>
	/// Drags the map: the camera moves the other way by the screen distance given.
	/// </summary>
	public void onDrag(GameObject gameObject, Vector2 delta)
	{
		if (camera3D == null)
		{
			return;
		}

		float worldUnitsPerPixel = worldUnitsPerScreenPixel();
		Vector3 cameraPosition = camera3D.transform.position;
		camera3D.transform.position = new Vector3(cameraPosition.x - delta.x * worldUnitsPerPixel, cameraPosition.y - delta.y * worldUnitsPerPixel, cameraPosition.z);
	}

	/// <summary>
	/// Zooms the camera by a wheel step (0 only keeps the zoom within its limits).
	/// </summary>
	public void onScroll(GameObject go, float delta)
	{
		if (camera3D == null)
		{
			return;
		}

		float step = delta * Preferences.zoomMouseSensibility;
		if (Preferences.inverseMapZoom)
		{
			step = -step;
		}

		camera3D.orthographicSize = Math.Max((float)Preferences.zoomMapMin, Math.Min((float)Preferences.zoomMapMax, camera3D.orthographicSize - step));
	}

	/// <summary>
	/// The map point under a screen point, for the orthographic camera.
	/// </summary>
	protected Vector3 screenToWorldPoint(Vector2 screenPosition)
	{
		if (camera3D == null)
		{
			return new Vector3(screenPosition.x, screenPosition.y, 0.0f);
		}

		float worldUnitsPerPixel = worldUnitsPerScreenPixel();
		Vector3 cameraPosition = camera3D.transform.position;
		return new Vector3(cameraPosition.x + (screenPosition.x - Screen.width * 0.5f) * worldUnitsPerPixel,
			cameraPosition.y + (screenPosition.y - Screen.height * 0.5f) * worldUnitsPerPixel,
			0.0f);
	}

	protected float worldUnitsPerScreenPixel()
	{
		if (camera3D == null || Screen.height <= 0)
		{
			return 1.0f;
		}
		return 2.0f * camera3D.orthographicSize / Screen.height;
	}
	#endregion
}
