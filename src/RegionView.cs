using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Script of the prefab RegionView, use to define the mesh and texture of the Object.
/// Also use to show the borders of the frontiers the region shares with the neighbour,
/// and position the anchor and flags of the region.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class RegionView : MonoBehaviour 
{
	#region Variables

	/// <summary>
	/// ViewId of the object, defined from XML data via the RegionManager
	/// </summary>
	[SerializeField]
	public int viewId;

	/// <summary>
	/// Coordinates of the vertices defining the area (as the texture is not a plane).
	/// Defined from XML data via the RegionManager
	/// </summary>
	[SerializeField]
	public Vector3 [] zone;

	/// <summary>
	/// Id of the linked region
	/// </summary>
	[SerializeField]
	public string regionId;

	/// <summary>
	/// Id of the linked nation
	/// Note :  This can lead to have an incoherence with pRegion.idNation but in order to achieve better performances,
	/// we keep the value to avoid having to retrieve the region each time we need the value.
	/// </summary>
	[SerializeField]
	public string nationId;

	/// <summary>
	/// Bounds owner by the RegionView
	/// </summary>
	[SerializeField]
	public Bounds bounds;

	/// <summary>
	/// RegionAnchorView linked to fortified units
	/// </summary>
	[SerializeField]
	public RegionAnchorView fortified;
	
	/// <summary>
	/// RegionAnchorView representing the supply center
	/// </summary>
	[SerializeField]
	public RegionAnchorView supplyCenter;

	/// <summary>
	/// RegionAnchorView of the seaport
	/// </summary>
	public RegionAnchorView port;

	/// <summary>
	/// RegionAnchorUnitView representing the armada, IF this regions is a sea one
	/// </summary>
	[SerializeField]
	public RegionAnchorUnitView navy;

	/// <summary>
	/// RegionAnchorUnitView representing the army, if it is unoccupied (no Military nor Civil Unit on it)
	/// </summary>
	[SerializeField]
	public RegionAnchorUnitView army;
	#endregion

	// Protected
	protected RegionFrontierView pRegionFrontierView;
	protected RegionConnectionsView pConnectionsViewRoot;
	protected Region pRegion;
	protected bool pLODHidden = true;
	
	#region Mono
	public void Awake()
	{
		string prefabPath = Preferences.prefabsRegionConnectionsPath;
		UnityEngine.Object prefabObject = Resources.Load(prefabPath);
		
		if(prefabObject == null)
		{
			Debugger.LogError(string.Format("Prefab for RegionConnectionsView invalid : {0}", prefabPath));
		}
		
		GameObject newObject = Instantiate(prefabObject) as GameObject;
		
		if(newObject != null)
		{
			newObject.transform.parent = this.transform;
			this.pConnectionsViewRoot = newObject.GetComponent<RegionConnectionsView>();
		}

		prefabObject = null;
	}
	
	public void Start()
	{
		regionId = region == null ? TallenorId.noID.ToString() : region.id.ToString();
		nationId = region == null ? TallenorId.noID.ToString() : region.nationId.ToString();
	}
	#endregion
	
	#region Public implems      
    /** Used to ensure that the mesh is visible and is assocated with the right texture.
	*   Should be re-implemented as desired.
	*/
	public virtual void createMesh()
	{
	}

	public virtual void setRegionPosition(Vector3 pos)
	{
		this.transform.localPosition = pos;
		this.transform.localScale = Vector3.one;
        bounds.center = pos;
	}

	/** Get the current colour of some part of this ground region.
	*   Should be re-implemented as desired.
	*/
	public virtual Color getColor()
	{
		if (this.GetComponent<Renderer>() == null
		    ||
		    this.GetComponent<Renderer>().material == null)
		{
			return new Color();
		}
		
		return this.GetComponent<Renderer>().material.GetColor("_Color");
	}
	
	/** Set the colour of a part of the ground region.
	*   Should be re-implemented as desired.
	*/
	public virtual void setColor(Color col)
	{
		if (this.GetComponent<Renderer>() == null
		    ||
		    this.GetComponent<Renderer>().material == null)
		{
			return;
		}
		
		this.GetComponent<Renderer>().material.SetColor("_Color", ConvertUtil.clampedColor(col));
	}
	
	/** Set the new hover status of this ground region.
	*	A hovered region should not be rendered but is useful so that anything that takes the status into account also knows
	*	when the ground region is now hovered.
	*/
	public virtual void setHovered(bool hovered = true) 
	{
	}
	public virtual Vector3 getRegionPosition() 
	{
		return this.transform.localPosition;
	}
	
	/** Set the new selection status of this ground region.
	*	A selected region will be rendered differently than a simple ground region.
	*/
	public virtual void setSelected(bool selected = true) 
	{
	}
	
	/** Set the new highlight status of this ground region.
	*	A highlighted region will be rendered differently than a simple ground region.
	*/
	public virtual void setHighlighted(bool highlighted = true)
	{
	}
	
	/** Set the new shadow status of this ground region.
	*	A shadowed region will be rendered grey (useful for enemy fleets seen by a player)
	*/
	public virtual void setShadowed(bool shadowed = true) 
	{
	}

	/** Update the colors of the frontier with the new parameters. */
	public virtual void updateFrontierColor(bool hovered = false)
	{
		if(pRegionFrontierView == null)
		{
			return;
		}
		
		Color nc = Preferences.groundRegionFrontierDefaultColor + 
			(hovered ? Preferences.groundRegionFrontierAdditionnalHoveredColor : Color.black) + 
			(this.region.selected ? Preferences.selectRegionFrontierAdditionnalColor : Color.black) + 
			(this.region.highlighted ? Preferences.highlightRegionFrontierAdditionalColor : Color.black);
		
		pRegionFrontierView.setColor(nc);
	}
	
	/** Return the Region linked to this view */
	public Region region
	{
		get 
		{ 
			if (pRegion == null)
			{
				pRegion = GameController.Instance.regions.regionForView(this);
			}
			return pRegion;
		}
	}
	
	/** Return the Nation (for convenience) */
	public Nation nation
	{
		get
		{
			Region region = this.region;

			if (region == null)
			{
				return null;
			}
			
			return region.nationId.valid() ? region.nationId.toNation() : null;
		}
	}

	public virtual void updateView()
	{
	}

	public virtual bool isTouchable()
	{
		return true;
	}
	#endregion
		
	#region Connections
	/**
	* Create the view for the existing connections of the region object
	*/
	public virtual void createExistingConnectionsView()
	{
		Region region = this.region;
		if(region.connections == null || this.pConnectionsViewRoot == null)
		{
			return;
		}
		
		int count = region.connections.Length;
		
		RegionConnectionView rcv = null;
		
		for (int i =0 ; i < count ; i++ )
		{
			rcv = this.pConnectionsViewRoot.addConnection(region.id, region.connections[i]);

			if (rcv != null)
			{
				rcv.update();
			}
		}   
	}
	
	public virtual void addConnectionView(RegionId origin, RegionConnection connection)
	{
		if(this.pConnectionsViewRoot == null)
		{
			return;
		}
		
		this.pConnectionsViewRoot.addConnection(origin, connection);
	}
	
	public virtual void removeConnectionView(RegionConnection connection)
	{
		if(this.pConnectionsViewRoot == null)
		{
			return;
		}
		
		this.pConnectionsViewRoot.removeConnection(connection);
	}

	public virtual void updateConnectionsView()
	{
		if(this.pConnectionsViewRoot == null)
		{
			return;
		}
		
		this.pConnectionsViewRoot.updateConnectionsForRegion(this.region);
	}
	
	public virtual void showConnectionViews(bool show)
	{
		if(this.pConnectionsViewRoot == null)
		{
			return;
		}
		
		this.pConnectionsViewRoot.showConnections(show);
	}

	public virtual RegionConnectionsView getConnectionsView()
	{
		if(this.pConnectionsViewRoot == null)
		{
			return null;
		}

		return this.pConnectionsViewRoot;
	}
	#endregion

	#region Anchors
	/// <summary>
	/// Show or hide anchors of units of the view
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public virtual void showAnchorsUnits(bool state)
	{

	}

    /**
        * Create the view for the existing anchors inside the region
        */
    public virtual void createExistingAnchorsView()
    {
        Region region = this.region;
        if (region.anchors != null) 
        {
            int count = region.anchors.Length;
            
            for (int j = 0; j < count; j++) 
            {
				addAnchorView(region.anchors[j]);
            }
        }    
    }

	public virtual GameObject addAnchorView(RegionAnchor anchor)
	{
		string prefabPath = Preferences.prefabsRegionAnchorPath;
		
		UnityEngine.Object prefabObject = Resources.Load(prefabPath);
		
		if(prefabObject == null)
		{
			GameController.Instance.showAlert("ERROR", string.Format("Prefab for RegionAnchorView invalid : {0}", prefabPath), MsBoxType.ERROR);
			return null;
		}
		
		GameObject newObject = Instantiate(prefabObject) as GameObject;
		
		if(newObject == null)
		{
			prefabPath = null;
			return null;
		}

		RegionAnchorView regionAnchorView = newObject.GetComponent<RegionAnchorView>();
		if (regionAnchorView != null) 
		{
			regionAnchorView.setAnchor(anchor);
		}
		newObject.transform.parent = this.transform;
		
		prefabPath = null;
		// Note : dont forget to call : gameObject.transform.localPosition = new Vector3(x, y, 1f);
		return newObject;
	}

    public virtual void removeAnchorView(RegionAnchor anchor)
    {
		if(anchor == null)
		{
			return;
		}
		
        RegionAnchorView ad = null;
        
        foreach (Transform child in this.transform) 
        {
            ad = child.gameObject.GetComponent<RegionAnchorView>();
            if (ad == null)
			{
				continue;
			} 
            else if (ad.getAnchor().id == anchor.id)
			{
				Destroy(child.gameObject);
			}
        }
    }

    public virtual void updateAnchorsView()
	{
		RegionAnchorView ad = null;
		
		foreach (Transform child in this.transform) 
		{
			ad = child.gameObject.GetComponent<RegionAnchorView>();
			if (ad != null)
			{
				ad.update();
			}
		}
	}

	public virtual void showAnchorsView(RegionAnchorType type, bool show)
	{
		RegionAnchorView ad = null;
		RegionAnchor anchor;
		
		foreach (Transform child in this.transform) 
		{
			ad = child.gameObject.GetComponent<RegionAnchorView>();
			
			if (ad != null)
			{
				anchor = ad.getAnchor();
				if(anchor != null && anchor.type == type)
				{
					ad.show(show);
				}
			}
		}
	}

	public virtual void showAllAnchorsView(bool show)
	{
		RegionAnchorView ad = null;
		RegionAnchor anchor;
		
		foreach (Transform child in this.transform) 
		{
			ad = child.gameObject.GetComponent<RegionAnchorView>();
			
			if (ad != null)
			{
				anchor = ad.getAnchor();
				if(anchor != null)
				{
					ad.show(show);
				}
			}
		}
	}

	public virtual RegionAnchorView[] regionAnchorViewForType(RegionAnchorType regionAnchorType)
	{
		List<RegionAnchorView> list = new List<RegionAnchorView>();
		
		RegionAnchorView ad = null;
		
		foreach (Transform child in this.transform) 
		{
			ad = child.gameObject.GetComponent<RegionAnchorView>();
			if (ad == null)
			{
				continue;
			}
			else if (ad.type == regionAnchorType)
			{
				list.Add(ad);
			}
		}
		
		return list.ToArray();
	}
	#endregion
	
	#region Units helpers
    /** All units (civillian and military) can go on any adjacent region, but to determine which one should be the target
     * for a seapor unit, we must search quite a bit... Units can then call this to have more details.
     */
    public RegionId nearestAdjacentRegionWithSeaPort()
    {
        return nearestAdjacentRegionWithSeaPort(this.region.id);
    }
    
    /** Static version for easier calls */
    public static RegionId nearestAdjacentRegionWithSeaPort(RegionId region)
    {
        RegionId[] adjacentRegionId = GameController.Instance.regions.adjacentRegionsWithAnchor(region, RegionAnchorType.SeaPort);
        
        if (adjacentRegionId == null || adjacentRegionId.Length == 0)
        {
            return null;
        }

        RegionView[] rv = GameController.Instance.regions.viewForRegion(region.toRegion());
		
		if(rv == null || rv.Length == 0)
		{
			return null;
		}

		RegionView r = rv[0];

        // Retrieve the closest
        RegionId id = (RegionId)TallenorId.noID;
        float   minDist = float.MaxValue;
        foreach (RegionId adjacentId in adjacentRegionId)
        {
            RegionView[] rvs = GameController.Instance.regions.viewForRegion(adjacentId.toRegion());

            if(rvs == null || rvs.Length == 0)
            {
                continue;
            }

            RegionView ra = rvs[0];
            
            float distance = Vector3.Distance(r.port.transform.position, ra.transform.position);
            if (distance < minDist)
            {
                minDist = distance;
                id = adjacentId;
            }
        }
        
        return id;
    }
    #endregion

	#region Geometry

	public virtual bool containsPoint(Vector3 worldCoord)
	{
		return MeshUtil.containsPoint(transform.InverseTransformPoint(worldCoord), zone);
	}

	#endregion
	#region Tooltips

	public virtual string tooltipDescription()
	{
		// Use StringBuilder as we're concatenating strings and Stringbuilder is finally stronger in such cases than String.Concat(..)		
		StringBuilder stringBuilder = new StringBuilder();
		
		stringBuilder.Append(region.name);

		if (!region.playable)
		{
			stringBuilder.Append("\n");
			stringBuilder.Append(LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnplayableZone));
			
			return stringBuilder.ToString();
		}
		
		if (nation != null)
		{
			stringBuilder.Append("\n");

			stringBuilder.Append(ResourceManager.fontsymbolFlagNameForNation(nation.id));
			stringBuilder.Append(" " + nation.nameM);
		}
		
		return stringBuilder.ToString();
	}

	public virtual string tooltipAdvancedDescription()
	{
		return string.Empty;
	}
	#endregion

	#region LOD
	public void setLODHidden(bool hidden=true, bool update=true)
	{
		pLODHidden = hidden;

		// Update anchors when we're done in order to reflect immediately
		if(update)
		{
			updateAnchorsView();
		}
	}
	#endregion
}
