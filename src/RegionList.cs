/*
 * The regions of the scenario, in the order of regions.json, found by id; the region views of the
 * map (each view is linked to its region the first time it asks for it, through regionForView);
 * the selection of the map (the selected origin, the highlighted destination); the queries the game
 * makes on them (regions of a nation, neighbours, theaters).
 * A theater is a named group of ground regions ("theater"); the theaters that count are those of
 * the playable ground regions. A nation holding every playable ground region of a theater has it
 * full (bonus income, achievements).
 * regions.json: { "regions": [ <Region.toDictionary>, ... ] }, each region built as a GroundRegion
 * or a SeaRegion from its "type".
 * Scenario localization.json, per language: { "regions": { "<region id>": { "name" } } }
 * (read by stringsFromDictionary).
 */
using System.Collections.Generic;
using UnityEngine;

public class RegionList
{
	#region Fields
	protected List<Region> pRegions;
	protected Dictionary<RegionId, Region> pRegionsById;
	protected Dictionary<RegionId, List<RegionView>> pViews;
	protected Region pCurrentSelected;
	protected Region pCurrentHighlightedSelected;
	#endregion

	#region Constructors
	public RegionList()
	{
		pRegions = new List<Region>();
		pRegionsById = new Dictionary<RegionId, Region>();
		pViews = new Dictionary<RegionId, List<RegionView>>();
		pCurrentSelected = null;
		pCurrentHighlightedSelected = null;
	}
	#endregion

	#region Public properties
	public int count
	{
		get { return pRegions.Count; }
	}

	public Region[] list
	{
		get { return pRegions.ToArray(); }
	}

	/// <summary>
	/// The region selected on the map (origin of the commands), or null.
	/// </summary>
	public Region currentSelected
	{
		get { return pCurrentSelected; }
	}

	/// <summary>
	/// The highlighted region picked as destination of a move, or null.
	/// </summary>
	public Region currentHighlightedSelected
	{
		get { return pCurrentHighlightedSelected; }
	}
	#endregion

	#region Regions
	public Region regionAtIndex(int i)
	{
		return pRegions[i];
	}

	public Region regionWithId(RegionId id)
	{
		Region region;
		if (id == null || !id.valid() || !pRegionsById.TryGetValue(id, out region))
		{
			return null;
		}
		return region;
	}

	/// <summary>
	/// Ids of the regions of a nation (an empty array when it has none).
	/// </summary>
	public RegionId[] regionsForNation(NationId nationId)
	{
		if (nationId == null || !nationId.valid())
		{
			return new RegionId[0];
		}
		return regionIdsWhere(region => region.nationId == nationId).ToArray();
	}

	public RegionId[] regionsForType(RegionType regionType)
	{
		return regionIdsWhere(region => region.type == regionType).ToArray();
	}

	/// <summary>
	/// Ids of the regions held by minor nations, or null when there is none.
	/// </summary>
	public RegionId[] regionsMinorNation()
	{
		List<RegionId> found = regionIdsWhere(isMinorRegion);
		return found.Count == 0 ? null : found.ToArray();
	}

	/// <summary>
	/// Ids of the regions of a nation that have an anchor of a kind (when active, only those where
	/// the anchor is in use: a supply center, a fort, a unit present...), or null when there is none.
	/// </summary>
	public RegionId[] regionsWithAnchorForNation(RegionAnchorType regionAnchorType, NationId nationId, bool active)
	{
		List<RegionId> found = new List<RegionId>();
		RegionId[] nationRegions = regionsForNation(nationId);
		foreach (RegionId id in nationRegions)
		{
			Region region = regionWithId(id);
			if (region != null && hasAnchor(region, regionAnchorType, active))
			{
				found.Add(id);
			}
		}
		return found.Count == 0 ? null : found.ToArray();
	}

	/// <summary>
	/// Ids of the neighbours (border or coast) of a region that have an anchor of a kind, or null.
	/// </summary>
	public RegionId[] adjacentRegionsWithAnchor(RegionId region, RegionAnchorType regionAnchorType)
	{
		Region origin = regionWithId(region);
		if (origin == null)
		{
			return null;
		}

		List<RegionId> found = new List<RegionId>();
		foreach (RegionConnection connection in origin.connections)
		{
			if (!LocalTypes.isAdjacent(connection.connectionType))
			{
				continue;
			}
			Region other = regionWithId(connection.idRegion);
			if (other != null && !found.Contains(other.id) && hasAnchor(other, regionAnchorType, false))
			{
				found.Add(other.id);
			}
		}
		return found.Count == 0 ? null : found.ToArray();
	}

	/// <summary>
	/// Ids of the regions of minor nations bordering a region of the nation, or null.
	/// </summary>
	public RegionId[] adjacentMinorRegionForNation(NationId nationId)
	{
		List<RegionId> found = new List<RegionId>();
		foreach (RegionId id in regionsForNation(nationId))
		{
			RegionConnection[] borders = regionWithId(id).connectionsForType(RegionConnectionType.AdjacentGround);
			if (borders == null)
			{
				continue;
			}
			foreach (RegionConnection connection in borders)
			{
				Region other = regionWithId(connection.idRegion);
				if (other != null && other.playable && isMinorRegion(other) && !found.Contains(other.id))
				{
					found.Add(other.id);
				}
			}
		}
		return found.Count == 0 ? null : found.ToArray();
	}

	/// <summary>
	/// Among the ground regions of major nations on the coasts of a region (ports only if asked),
	/// the one with the most life points of a unit type; null when there is none.
	/// </summary>
	public Region adjacentMajorRegionWithHighestUnitType(RegionId idRegion, UnitType unitType, bool portOnly)
	{
		Region origin = regionWithId(idRegion);
		if (origin == null)
		{
			return null;
		}

		Region best = null;
		int bestLifePoints = -1;
		foreach (RegionConnection connection in origin.connections)
		{
			if (!LocalTypes.isAdjacent(connection.connectionType))
			{
				continue;
			}
			Region other = regionWithId(connection.idRegion);
			if (other == null || other.type != RegionType.Ground || (portOnly && !other.port) || !other.nationId.valid())
			{
				continue;
			}
			Nation nation = other.nationId.toNation();
			if (nation == null || nation.isMinor)
			{
				continue;
			}
			int lifePoints = other.unitLifePointsForType(unitType);
			if (lifePoints > bestLifePoints)
			{
				best = other;
				bestLifePoints = lifePoints;
			}
		}
		return best;
	}

	protected List<RegionId> regionIdsWhere(System.Predicate<Region> match)
	{
		return pRegions.FindAll(match).ConvertAll(region => region.id);
	}

	protected static bool isMinorRegion(Region region)
	{
		if (region == null || region.nationId == null || !region.nationId.valid())
		{
			return false;
		}
		Nation nation = region.nationId.toNation();
		return nation != null && nation.isMinor;
	}

	protected static bool hasAnchor(Region region, RegionAnchorType regionAnchorType, bool active)
	{
		if (!active)
		{
			return region.getAnchorsForType(regionAnchorType) != null;
		}

		switch (regionAnchorType)
		{
			case RegionAnchorType.SupplyCenter: return region.supplyCenter;
			case RegionAnchorType.Fortification: return region.fortified;
			case RegionAnchorType.Port: return region.port;
			case RegionAnchorType.SeaPort: return region.seaPort;
			case RegionAnchorType.Burning: return region.burning;
			case RegionAnchorType.NewlyAcquired: return region.newlyAcquired;
			case RegionAnchorType.Spied: return region.spied;
			case RegionAnchorType.Subverted: return region.subverted;
			case RegionAnchorType.EcoHelped: return region.ecoHelped;
			case RegionAnchorType.Unit: return region.unitTypePresent(UnitType.Army) || region.unitTypePresent(UnitType.Navy);
			default: return region.getAnchorsForType(regionAnchorType) != null;
		}
	}
	#endregion

	#region Connections
	public void addConnectionUnidirectional(RegionId id, RegionConnection connection, bool updateView)
	{
		Region region = regionWithId(id);
		if (region == null || connection == null)
		{
			return;
		}
		if (!region.addConnection(connection))
		{
			Debugger.LogWarning("[RegionList - addConnectionUnidirectional] connection " + connection.id + " already in region " + id);
			return;
		}
		if (updateView)
		{
			RegionView[] views = viewForRegion(region);
			if (views != null)
			{
				foreach (RegionView view in views)
				{
					view.addConnectionView(id, connection);
				}
			}
		}
	}
	#endregion

	#region Theaters
	/// <summary>
	/// Names of the theaters of the playable ground regions, in map order.
	/// </summary>
	public string[] listConquerableTheaters()
	{
		List<string> theaters = new List<string>();
		foreach (Region region in pRegions)
		{
			if (isConquerable(region) && !theaters.Contains(region.theater))
			{
				theaters.Add(region.theater);
			}
		}
		return theaters.ToArray();
	}

	/// <summary>
	/// Nations holding playable ground regions of a theater.
	/// </summary>
	public NationId[] nationsForTheater(string theaterName)
	{
		List<NationId> nations = new List<NationId>();
		foreach (Region region in pRegions)
		{
			if (isConquerable(region) && region.theater == theaterName && region.nationId.valid() && !nations.Contains(region.nationId))
			{
				nations.Add(region.nationId);
			}
		}
		return nations.ToArray();
	}

	/// <summary>
	/// Theaters where the nation holds at least one region of the type.
	/// </summary>
	public string[] theatersForNation(NationId nationId, RegionType regionType)
	{
		List<string> theaters = new List<string>();
		foreach (Region region in pRegions)
		{
			if (region.type == regionType && !string.IsNullOrEmpty(region.theater) && region.nationId == nationId && nationId.valid() && !theaters.Contains(region.theater))
			{
				theaters.Add(region.theater);
			}
		}
		return theaters.ToArray();
	}

	/// <summary>
	/// Theaters whose every playable ground region is the nation's.
	/// </summary>
	public string[] theatersFullForNation(NationId id)
	{
		List<string> full = new List<string>();
		if (id == null || !id.valid())
		{
			return full.ToArray();
		}
		foreach (string theater in listConquerableTheaters())
		{
			if (theaterFullForNation(theater, id))
			{
				full.Add(theater);
			}
		}
		return full.ToArray();
	}

	/// <summary>
	/// The theater of the region is wholly held by the region's nation.
	/// </summary>
	public bool theaterFullForRegion(RegionId id)
	{
		Region region = regionWithId(id);
		if (region == null || !isConquerable(region) || !region.nationId.valid())
		{
			return false;
		}
		return theaterFullForNation(region.theater, region.nationId);
	}

	protected bool theaterFullForNation(string theater, NationId nationId)
	{
		bool any = false;
		foreach (Region region in pRegions)
		{
			if (!isConquerable(region) || region.theater != theater)
			{
				continue;
			}
			if (region.nationId != nationId)
			{
				return false;
			}
			any = true;
		}
		return any;
	}

	protected static bool isConquerable(Region region)
	{
		return region != null && region.type == RegionType.Ground && region.playable && !string.IsNullOrEmpty(region.theater);
	}
	#endregion

	#region Views
	/// <summary>
	/// The region of a view (by the region id the map gave it, else its view id); the view is
	/// remembered as one of the region's views.
	/// </summary>
	public Region regionForView(RegionView view)
	{
		if (view == null)
		{
			return null;
		}

		RegionId id = string.IsNullOrEmpty(view.regionId) ? (RegionId)TallenorId.noID : RegionId.parse(view.regionId);
		if (!id.valid() && view.viewId >= 0)
		{
			id = new RegionId(view.viewId);
		}

		Region region = regionWithId(id);
		if (region == null)
		{
			return null;
		}

		List<RegionView> views;
		if (!pViews.TryGetValue(region.id, out views))
		{
			views = new List<RegionView>();
			pViews[region.id] = views;
		}
		views.RemoveAll(v => v == null);
		if (!views.Contains(view))
		{
			views.Add(view);
		}
		return region;
	}

	/// <summary>
	/// The views of a region on the map, or null when it has none.
	/// </summary>
	public RegionView[] viewForRegion(Region region)
	{
		List<RegionView> views;
		if (region == null || !pViews.TryGetValue(region.id, out views))
		{
			return null;
		}
		views.RemoveAll(v => v == null);
		return views.Count == 0 ? null : views.ToArray();
	}

	public void updateViewForRegion(Region region, bool updateAnchors, bool updateConnections)
	{
		if (region == null)
		{
			foreach (Region r in pRegions)
			{
				updateViewForRegion(r, updateAnchors, updateConnections);
			}
			return;
		}

		RegionView[] views = viewForRegion(region);
		if (views == null)
		{
			return;
		}
		foreach (RegionView view in views)
		{
			view.updateView();
			if (updateAnchors)
			{
				view.updateAnchorsView();
			}
			if (updateConnections)
			{
				view.updateConnectionsView();
			}
		}
	}

	public void enableRegionConnectionsViewColliders(bool enable)
	{
		foreach (Region region in pRegions)
		{
			RegionView[] views = viewForRegion(region);
			if (views == null)
			{
				continue;
			}
			foreach (RegionView view in views)
			{
				RegionConnectionsView connectionsView = view.getConnectionsView();
				if (connectionsView != null)
				{
					connectionsView.enableColliders(enable);
				}
			}
		}
	}
	#endregion

	#region Selection
	/// <summary>
	/// Selects (or unselects) the region of a view; the region selected before is unselected.
	/// </summary>
	public void selectRegion(RegionView touchedRegionView, bool select)
	{
		Region region = regionForView(touchedRegionView);
		if (region == null)
		{
			return;
		}

		if (select && pCurrentSelected != null && pCurrentSelected != region)
		{
			setSelected(pCurrentSelected, false);
		}

		setSelected(region, select);

		if (select)
		{
			pCurrentSelected = region;
		}
		else if (pCurrentSelected == region)
		{
			pCurrentSelected = null;
		}
		Debugger.Log("[RegionList - selectRegion] " + region.name + " (" + region.id + ") selected : " + select);
	}

	public void unselectAllRegions()
	{
		foreach (Region region in pRegions)
		{
			if (region.selected)
			{
				setSelected(region, false);
			}
		}
		pCurrentSelected = null;
		pCurrentHighlightedSelected = null;
	}

	/// <summary>
	/// Highlights (or not) a region; a region highlighted this way is the destination picked.
	/// </summary>
	public void highlightRegion(RegionId regionDestinationId, bool highlight)
	{
		Region region = regionWithId(regionDestinationId);
		if (region == null)
		{
			return;
		}

		setHighlighted(region, highlight);

		if (highlight)
		{
			pCurrentHighlightedSelected = region;
		}
		else if (pCurrentHighlightedSelected == region)
		{
			pCurrentHighlightedSelected = null;
		}
	}

	/// <summary>
	/// Highlights the playable regions a region reaches through its connections of a kind.
	/// </summary>
	public void highlightRegionConnections(RegionId regionOriginId, RegionConnectionType regionConnectionType)
	{
		Region origin = regionWithId(regionOriginId);
		RegionConnection[] connections = (origin == null) ? null : origin.connectionsForType(regionConnectionType);
		if (connections == null)
		{
			return;
		}
		foreach (RegionConnection connection in connections)
		{
			Region other = regionWithId(connection.idRegion);
			if (other != null && other.playable)
			{
				setHighlighted(other, true);
			}
		}
	}

	public void highlightAllRegions(bool highlight)
	{
		foreach (Region region in pRegions)
		{
			setHighlighted(region, highlight);
		}
	}

	public void shadowAllRegions(bool shadow)
	{
		foreach (Region region in pRegions)
		{
			RegionView[] views = viewForRegion(region);
			if (views == null)
			{
				continue;
			}
			foreach (RegionView view in views)
			{
				view.setShadowed(shadow);
			}
		}
	}

	protected void setSelected(Region region, bool select)
	{
		region.selected = select;
		RegionView[] views = viewForRegion(region);
		if (views == null)
		{
			return;
		}
		foreach (RegionView view in views)
		{
			view.setSelected(select);
		}
	}

	protected void setHighlighted(Region region, bool highlight)
	{
		region.highlighted = highlight;
		RegionView[] views = viewForRegion(region);
		if (views == null)
		{
			return;
		}
		foreach (RegionView view in views)
		{
			view.setHighlighted(highlight);
		}
	}
	#endregion

	#region Serialization
	protected void reset()
	{
		pRegions.Clear();
		pRegionsById.Clear();
		pViews.Clear();
		pCurrentSelected = null;
		pCurrentHighlightedSelected = null;
	}

	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		List<object> regionsParser = new List<object>(pRegions.Count);
		foreach (Region region in pRegions)
		{
			regionsParser.Add(region.toDictionary());
		}
		parser["regions"] = regionsParser;
		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null || !parser.ContainsKey("regions"))
		{
			return;
		}

		List<object> regionsParser = parser["regions"] as List<object>;
		if (regionsParser == null)
		{
			return;
		}

		reset();

		foreach (object regionObject in regionsParser)
		{
			Dictionary<string, object> regionParser = regionObject as Dictionary<string, object>;
			if (regionParser == null)
			{
				continue;
			}

			RegionId id = ParserUtil.getRegionIdFromDict(regionParser, "id", (RegionId)TallenorId.noID);
			string typeName = ParserUtil.getStringFromDict(regionParser, "type", RegionType.Ground.ToString());
			RegionType type = LocalTypes.str2RegionType(typeName);

			Region region;
			if (type == RegionType.Sea)
			{
				region = new SeaRegion(id);
			}
			else
			{
				region = new GroundRegion(id);
			}

			if (!region.fromDictionary(regionParser) || pRegionsById.ContainsKey(region.id))
			{
				Debugger.LogWarning("[RegionList - fromDictionary] region without id or with an id already used : " + region.id);
				continue;
			}

			pRegions.Add(region);
			pRegionsById[region.id] = region;
		}
	}

	public void stringsFromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null || !parser.ContainsKey("regions"))
		{
			return;
		}

		Dictionary<string, object> regionsStrings = parser["regions"] as Dictionary<string, object>;
		if (regionsStrings == null)
		{
			return;
		}

		foreach (Region region in pRegions)
		{
			string key = region.id.ToString();
			Dictionary<string, object> strings = regionsStrings.ContainsKey(key) ? regionsStrings[key] as Dictionary<string, object> : null;
			if (strings != null)
			{
				region.name = ParserUtil.getStringFromDict(strings, "name", region.name);
			}
		}
	}
	#endregion
}
