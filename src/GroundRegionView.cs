/*
 * Draws a ground region on the map and keeps its look in step with game state. createMesh
 * triangulates the region's zone outline into a mesh and builds a RegionFrontierView border from
 * the same vertices. The fill colour comes from the owning nation's graphic, or the region's own
 * graphic when there is no nation; select, highlight and shadow change that colour, while hover
 * and select widen the border. Anchor prefabs are instantiated as children of this transform, and
 * updateAnchorsView later walks those children to decide which ones the current player sees.
 * tooltipAdvancedDescription reveals details only for the player's own regions or for regions with
 * spy data.
 */
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Unity adds a MeshRenderer to the game object if one is missing, so the MeshFilter added in
/// createMesh always has a renderer to draw through.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class GroundRegionView : RegionView
{
    public GroundRegionView()
        : base()
    { }

    /// <summary>
    /// Builds the mesh and the frontier from the region's zone polygon; it adds a new MeshFilter
    /// each time it runs, so it is meant to be called once per view.
    /// </summary>
    public override void createMesh()
    {
        Region currentRegion = region;

        // Without a region there is no outline to build from, so the view keeps no mesh and no
        // frontier.
        if (currentRegion == null)
        {
            Debugger.LogError("[createMesh] Error region == null.");
            return;
        }

        zone = currentRegion.zone;

        // A region with no zone polygon is left without a mesh or frontier; methods that touch
        // pRegionFrontierView check it for null for this reason.
        if (zone == null) return;

        Triangulator triangulator = new Triangulator(zone);
        // The triangle indices refer to positions in zone, so the vertex array below must keep
        // zone's order and length.
        int[] indices = triangulator.Triangulate();

        // Names the game object from the region name and id, for example "Alps" with id 7 gives
        // "Alps(7)"; the frontier reuses this name with "_GroundFrontier" added.
        name = string.Format("{0}({1})", currentRegion.name, currentRegion.id.ToString());

        Vector3[] finalVertices = new Vector3[zone.Length];
        Vector2[] finalUVs = new Vector2[zone.Length];
        for (int i = 0; i < finalVertices.Length; i++)
        {
            // The z value cycles through 0, 1, 2 by vertex index: vertices 0, 1, 2, 3 get z 0, 1,
            // 2, 0. The UVs reuse the raw map x and y.
            finalVertices[i] = new Vector3(zone[i].x, zone[i].y, i % 3);
            finalUVs[i] = new Vector2(zone[i].x, zone[i].y);
        }

        Mesh mesh = new Mesh();
        mesh.vertices = finalVertices;
        mesh.triangles = indices;
        // Normals are computed after the triangles are assigned because they depend on them.
        mesh.RecalculateNormals();
        mesh.uv = finalUVs;

        // The mesh bounds are still in map coordinates here, so their centre is the region's map
        // position used at the end of this method.
        this.bounds = mesh.bounds;

        MeshFilter filter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        filter.mesh = mesh;

        // The frontier constructor sets z to 0 in this same array after the mesh has been given
        // its vertices, then draws the outline at this object's x and y.
        pRegionFrontierView = new RegionFrontierView(gameObject, finalVertices, name + "_GroundFrontier");
        updateFrontierColor(false);

        // Moves the object to the centre of its own polygon.
        transform.position = bounds.center;
    }

    /// <summary>
    /// Chooses the fill colour by whether the nation property is null, whereas the select,
    /// highlight and shadow methods test whether nationId is valid.
    /// </summary>
    public override void updateView()
    {

        Region currentRegion = region;
        if(currentRegion == null) return;
        
        Nation currentNation = nation;
        setColor(currentNation == null ? currentRegion.graphic : currentNation.graphic);
    }

    /// <summary>
    /// For each valid sea region adjacent to this ground region, refreshes that sea region's first
    /// view. Sea anchor views can depend on neighbouring land (see the SeaPort case in
    /// RegionAnchorView.update). Connections whose target region has no view are skipped.
    /// </summary>
    public void updateConnectedSeaRegionAnchorsView()
    {
        Region currentRegion = region;

        RegionConnection [] connections = currentRegion.connectionsForType(RegionConnectionType.AdjacentSeaGround);
        if (connections == null) return;

        int count = connections.Length;
        Region otherRegion = null;
        RegionView[] views = null;
        for (int i = 0; i < count; i++)
        {
            if (connections[i].idRegion.valid())
            {
                otherRegion = connections[i].idRegion.toRegion();
                views = MonoSingleton<GameController>.Instance.regions.viewForRegion(otherRegion);
                if (views == null) continue;

                views[0].updateAnchorsView();
            }
        }
    }

    public override bool isTouchable()
    {
        // A region can be touched only while this view is enabled, the region is not already
        // selected and it is playable.
        return enabled && !region.selected && region.playable;
    }

    public override void setSelected(bool selected = true)
    {
        Region currentRegion = region;
        // Unity adds colours component by component, so the selection tint is added to the base
        // colour and may push channels above 1.
        Color startColor = region.nationId.valid() ? nation.graphic : currentRegion.graphic;
        setColor(selected ? startColor + Preferences.selectRegionAdditionalColor : startColor);
        updateFrontierColor(false);
        // Selection widens the border to the hovered size, so a selected region keeps a wide
        // border once the pointer leaves.
        if (pRegionFrontierView != null) pRegionFrontierView.setWidth(selected ? Preferences.groundRegionHoveredFrontierSize : Preferences.groundRegionDefaultFrontierSize);
    }

    public override void setHovered(bool hovered = true)
    {
        // Regions built without a zone have no frontier, and hovering them does nothing.
        if (pRegionFrontierView == null) return;

        updateFrontierColor(hovered);

        if (hovered)
        {
            pRegionFrontierView.setWidth(Preferences.groundRegionHoveredFrontierSize);
        }
        else if(!region.selected && !region.highlighted)
        {
            pRegionFrontierView.setWidth(Preferences.groundRegionDefaultFrontierSize);
        }
    }

    public override void setHighlighted(bool highlighted = true)
    {
        Region currentRegion = region;
        // Same colour choice as setSelected, but with the highlight tint added when highlighted
        // and the plain base colour otherwise.
        setColor(highlighted ? (!currentRegion.nationId.valid() ? currentRegion.graphic : nation.graphic) + Preferences.highlightRegionAdditionalColor : !currentRegion.nationId.valid() ? currentRegion.graphic : nation.graphic);
        updateFrontierColor(false);
    }

    public override void setShadowed(bool shadowed = true)
    {
        Region currentRegion = region;
        // Shadowing replaces the colour with a fixed shadow colour instead of tinting it. The
        // setHovered(false) call below resets the border, which stays wide if the region is
        // selected or highlighted.
        setColor(shadowed ? Preferences.shadowRegionColor : !currentRegion.nationId.valid() ? currentRegion.graphic : nation.graphic);
        setHovered(false);
    }

    /// <summary>
    /// Creates one child view for each anchor stored on the region, choosing the view by the
    /// anchor's runtime type. Unit anchors and eco-helped anchors get their own prefabs; all others
    /// go through addAnchorView.
    /// </summary>
    public override void createExistingAnchorsView()
    {
        Region currentRegion = region;
        if (currentRegion.anchors != null)
        {
            int count = currentRegion.anchors.Length;
            RegionAnchor anchor = null;
            for (int i = 0; i < count; i++)
            {
                anchor = currentRegion.anchors[i];

                if (anchor is RegionAnchorUnit)
                {
                    addAnchorUnitView(anchor as RegionAnchorUnit);
                }
                else if (anchor is RegionAnchorEcoHelped)
                {
                    addEcoHelpedAnchorView(anchor as RegionAnchorEcoHelped);
                }
                else
                {
                    addAnchorView(anchor);
                }
            }
        }
    }

    /// <summary>
    /// Instantiates an army or navy anchor prefab for the anchor's unit. Anchors whose unit id is
    /// invalid, or whose unit is neither Army nor Navy, get no view.
    /// </summary>
    public void addAnchorUnitView(RegionAnchorUnit anchor)
    {
        string path = string.Empty;
        Unit unit = anchor.unitId.valid() ? anchor.unitId.toUnit() : null;

        if (unit != null && unit.type == UnitType.Army)
        {
            path = Preferences.prefabsRegionArmyAnchorPath;
        }
        else if(unit != null && unit.type == UnitType.Navy)
        {
            path = Preferences.prefabsRegionNavyAnchorPath;
        }
        else
        {
            return;
        }

        Object prefab = Resources.Load(path);

        if (prefab == null)
        {
            // A missing prefab is reported to the player as an error alert and no view is created.
            MonoSingleton<GameController>.Instance.showAlert("ERROR", string.Format("Prefab for RegionAnchorUnit invalid : {0}", path), MsBoxType.ERROR);
            return;
        }

        GameObject instance = Instantiate(prefab) as GameObject;
        
        if (instance == null)
        {
            prefab = null;
            return;
        }

        RegionAnchorUnitView anchorView = instance.GetComponent<RegionAnchorUnitView>();

        if (anchorView != null)
        {
            anchorView.setUnitAnchor(unit, anchor);
        }

        // Parenting under this transform is what lets updateAnchorsView find the new view when it
        // iterates over the children.
        instance.transform.parent = transform;

        prefab = null;
    }

    /// <summary>
    /// Same instantiate-and-parent sequence as addAnchorUnitView, but with a single prefab path and
    /// no unit lookup; the view is bound to this region's id.
    /// </summary>
    public virtual void addEcoHelpedAnchorView(RegionAnchor anchor)
    {
        string path = Preferences.prefabsRegionEcoHelpAnchorPath;

        Object prefab = Resources.Load(path);
        if (prefab == null)
        {
            MonoSingleton<GameController>.Instance.showAlert("ERROR", string.Format("Prefab for RegionEcoHelpAnchorPath invalid : {0}", path), MsBoxType.ERROR);
            return;
        }

        GameObject instance = Instantiate(prefab) as GameObject;
        
        if (instance == null)
        {
            prefab = null;
            return;
        }

        RegionAnchorEcoHelpedView anchorView = instance.GetComponent<RegionAnchorEcoHelpedView>();

        if (anchorView != null)
        {
            anchorView.setRegionAnchor(region.id, anchor);
        }

        instance.transform.parent = transform;

        prefab = null;
    }

    /// <summary>
    /// Runs through the anchor children once, then sets unit, port and fortification visibility
    /// from what it found. Anchors that are not units appear only while the current player owns the
    /// region, or has spied on it or given it economic help, and never during an animation.
    /// </summary>
    public override void updateAnchorsView()
    {

        RegionAnchorView anchorView = null;

        Region currentRegion = region;

        // Quits without changing anything unless a current player, a current scenario, an owning
        // nation and a region are all available.
        if(MonoSingleton<GameController>.Instance.players == null || MonoSingleton<GameController>.Instance.players.current == null || MonoSingleton<GameController>.Instance.scenario == null || MonoSingleton<GameController>.Instance.scenario.current == null || nation == null || currentRegion == null)
        {
            return;
        }

        Nation currentPlayedFaction = nation;

        if(currentPlayedFaction.isMinor)
        {
            // This changes the region model itself: a region owned by a minor nation loses its
            // supply-centre flag each time its anchors are refreshed.
            currentRegion.supplyCenter = false;
        }

        // Units are shown only when the current player's nation owns the region and no animation
        // is playing.
        bool showUnits = MonoSingleton<GameController>.Instance.players.current.nationId.Equals(currentPlayedFaction.id) && !MonoSingleton<AnimationManager>.Instance.isPlaying;
        bool showSpyUnit = MonoSingleton<GameController>.Instance.players.current.spied(currentRegion.id) && !MonoSingleton<AnimationManager>.Instance.isPlaying;
        bool showEcoHelpedUnit = MonoSingleton<StatisticsManager>.Instance.ecoHelped(MonoSingleton<GameController>.Instance.scenario.current.turnCount, MonoSingleton<GameController>.Instance.players.current.id, currentRegion.id) && !MonoSingleton<AnimationManager>.Instance.isPlaying;

        foreach (Transform child in transform)
        {
            anchorView = child.gameObject.GetComponent<RegionAnchorView>();
            if (anchorView == null) continue;

            // Unit views whose unit is null are skipped before their update call. The army, navy,
            // port and fortified references set in this loop are fields of this view, kept until
            // the next call replaces them.
            if (anchorView is RegionAnchorUnitView)
            {
                if ((anchorView as RegionAnchorUnitView).getUnit() == null)
                {
                    continue;
                }

                if ((anchorView as RegionAnchorUnitView).getUnit().type == UnitType.Navy)
                {
                    navy = anchorView as RegionAnchorUnitView;
                }
                else if ((anchorView as RegionAnchorUnitView).getUnit().type == UnitType.Army)
                {
                    army = anchorView as RegionAnchorUnitView;
                }
            }
            else if (anchorView.type == RegionAnchorType.Fortification)
            {
                fortified = anchorView;
            }
            else if (anchorView.type == RegionAnchorType.SupplyCenter)
            {
                anchorView.show(currentRegion.supplyCenter);
            }
            else if(anchorView.type == RegionAnchorType.Port)
            {
                port = anchorView;
            }
            else if(anchorView.type == RegionAnchorType.NewlyAcquired)
            {
                anchorView.show(currentRegion.newlyAcquired);
            }
            else if (anchorView.type == RegionAnchorType.Burning)
            {
                anchorView.show(currentRegion.burning);
            }
            else if (anchorView.type == RegionAnchorType.Spied)
            {
                anchorView.show(currentRegion.spied && showSpyUnit);
            }
            else if (anchorView.type == RegionAnchorType.Subverted)
            {
                anchorView.show(currentRegion.subverted);
            }
            else if (anchorView.type == RegionAnchorType.EcoHelped)
            {
                anchorView.show(currentRegion.ecoHelped && showEcoHelpedUnit);
            }
            // Every anchor found is refreshed after its visibility is set, because update
            // repositions it and combines pShow with the anchor's enabled flag.
            anchorView.update();
        }

        if(navy != null)
        {
            // A navy with 0 life points stays hidden even for its owner.
            navy.show(navy.getUnit() != null && navy.getUnit().lifePoints > 0 && showUnits);
        }

        if (army != null)
        {
            army.show(army.getUnit() != null && showUnits);
        }

        if (port != null)
        {
            // Since && binds tighter than ||, the port shows when there is no navy view, or when
            // units are hidden and the region has a port, or when the navy's life points are 0.
            // Example: own region, navy with 5 life points, units shown, so false || false ||
            // false, and the port is hidden under the navy.
            port.show(navy == null || !showUnits && currentRegion.port || navy.getUnit().lifePoints == 0);
        }

        if (fortified != null)
        {
            // The fortification icon follows the same rule as the port, using the army instead,
            // but is always hidden while the region is a supply center.
            fortified.show((army == null || !showUnits && currentRegion.fortified) && !currentRegion.supplyCenter);
        }

    }

    /// <summary>
    /// Adds an income, army and navy summary to the basic tooltip. The summary uses real values for
    /// the player's own regions, spy data for other regions when present, and the
    /// hidden-information string otherwise. Unplayable regions get only a localized notice.
    /// </summary>
    public override string tooltipAdvancedDescription()
    {
        Region r = region;
        uint armyCount = 0;
        uint navyCount = 0;

        StringBuilder sb = new StringBuilder();
        SpyData spyData = null;
        bool isPlayerZone = false;

        if (MonoSingleton<GameController>.Instance.players != null && MonoSingleton<GameController>.Instance.players.current != null)
        {
            // With no current player, isPlayerZone stays false and spyData null, so a playable
            // region falls into the hidden-information branch.
            isPlayerZone = MonoSingleton<GameController>.Instance.players.current.nationId == r.nationId;

            if (!isPlayerZone)
            {
                spyData = MonoSingleton<GameController>.Instance.players.current.spyDataForRegionId(r.id);
            }
        }

        if (r.unitTypePresent(UnitType.Army))
        {
            UnitId armyId = r.unitIdForType(UnitType.Army);
            // The unit's life points are converted to a unit count through the Army and Navy
            // helpers; a present type with an invalid id counts as 0.
            armyCount = armyId.valid() ? Army.unitCountForLifePoints(armyId.toUnit().lifePoints) : 0;
        }

        if (r.unitTypePresent(UnitType.Navy))
        {
            UnitId navyId = r.unitIdForType(UnitType.Navy);
            navyCount = navyId.valid() ? Navy.unitCountForLifePoints(navyId.toUnit().lifePoints) : 0;
        }

        sb.Append(tooltipDescription());

        if (!r.playable)
        {
            sb.Append("\n");
            sb.Append(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GeneralStrings_TT_UnplayableZone));
        }
        else
        {
            if (isPlayerZone)
            {
                sb.Append("\n");
                sb.Append("Income : ");
                sb.Append(LocalizeManager.formatLocalDevise(r.income));
                sb.Append("\n");
                // The braced words are written literally into the text; the own-region lines have
                // no colon after them, unlike the spied and hidden branches.
                sb.Append("{Army} ");
                sb.Append(LocalizeManager.formatLocalNumber(armyCount));
                sb.Append("\n");
                sb.Append("{Navy} ");
                sb.Append(LocalizeManager.formatLocalNumber(navyCount));
                if (r.fortified || r.supplyCenter || r.port)
                {
                    sb.Append("\n");
                    if (r.fortified)
                        sb.Append("{Fort} ");
                    if (r.supplyCenter)
                        sb.Append("{SCtr} ");
                    if (r.port)
                        sb.Append("{Port} ");
                }
            }
            else if (!isPlayerZone && spyData != null)
            {
                sb.Append("\n");
                sb.Append("Income : ");
                sb.Append(LocalizeManager.formatLocalDevise(spyData.economicValue));
                sb.Append("\n");
                sb.Append("{Army} : ");
                sb.Append(LocalizeManager.formatLocalNumber(spyData.armyCount));
                sb.Append("\n");
                sb.Append("{Navy} : ");
                sb.Append(LocalizeManager.formatLocalNumber(spyData.navyCount));
                // Spied regions show a port only when the spy data reports at least one navy unit.
                if (spyData.navyCount > 0)
                {
                    sb.Append("\n");
                    sb.Append("{Port}");
                }
            }
            else
            {
                sb.Append("\n");
                sb.Append("Income : ");
                sb.Append(Preferences.stringHiddenRegionInformation);
                sb.Append("\n");
                sb.Append("{Army} : ");
                sb.Append(Preferences.stringHiddenRegionInformation);
                sb.Append("\n");
                sb.Append("{Navy} : ");
                sb.Append(Preferences.stringHiddenRegionInformation);
            }
        }


        return sb.ToString();
    }
}
