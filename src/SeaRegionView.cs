using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Script of the prefab SeaRegionView, use to define the mesh and texture of the Object, the behaviour against a click is NOT implemented.
/// Also use to show the borders of the frontiers the sea share with the seaside neighbour,
/// and position the anchor and flags of the region.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class SeaRegionView : RegionView 
{
	#region Variables
    /** 
	* Set the nation id if it actually is a seaport for a nation and we want to display a flag of it.
	* But we only know this fact after scanning each connection of type ADJACENT_SEA_GROUND and looking
	* for an adjacent friendly port.
	*/
	private NationId pLinkedNationId = (NationId)TallenorId.noID;
	#endregion
	
	#region Public implems      
	/**
		* Used to ensure that the mesh is visible and is associated with the correct texture.
		*/
	public override void createMesh()
	{
		Region r = region;
		
		if (r == null)
		{
			return;
		}

	    this.name = r.name;
		
		if (Preferences.seaFrontierEnabled)
		{
			zone = r.zone;
			if (zone == null)
			{
				return;
			}

			Vector3[] borders = new Vector3[zone.Length]; // Borders are defined in XZ ground plane.
			
			for(int i=0; i<borders.Length; i++)
			{
				borders[i] = new Vector3(zone[i].x, zone[i].y, 0);
			}
			
			
			this.pRegionFrontierView = new RegionFrontierView(this.gameObject, borders, this.name + "_SeaFrontier");
			this.pRegionFrontierView.setColor(Preferences.seaRegionFrontierColor);
		}
	}	
	
	#endregion	
	#region Connections
	public override void showConnectionViews(bool show)
	{
	}

	public override void removeConnectionView(RegionConnection connection)
	{
	}

	public override void addConnectionView(RegionId origin, RegionConnection connection)
	{
	}

	public override void updateConnectionsView()
	{

	}
    
	public override bool isTouchable()
    {
        return false;
    }

	public override void createExistingConnectionsView()
	{
		// Never have connections.
	}
	#endregion
	
	#region Anchors
	public override GameObject addAnchorView(RegionAnchor anchor)
	{
		GameObject newObject = base.addAnchorView(anchor);
		
		if(newObject != null && anchor.type == RegionAnchorType.SeaPort)
		{
			// SeaPort anchors uses a special view
			RegionAnchorView ad = newObject.GetComponent<RegionAnchorView>();
			if (ad != null)
			{
				Destroy(ad);
			    ad = newObject.AddComponent<RegionAnchorSeaPortView>();
				if (ad!= null)
				{
					ad.setAnchor(anchor);
				}
				
				bounds = new Bounds(ad.transform.localPosition, new Vector3(Preferences.seaRegionDefaultBoundsSize,Preferences.seaRegionDefaultBoundsSize, 0f));
				
				List<Vector3> zone = new List<Vector3>(4);

				zone.Add(new Vector3(ad.transform.localPosition.x - Preferences.seaRegionDefaultBoundsSize*0.5f, ad.transform.localPosition.y - Preferences.seaRegionDefaultBoundsSize*0.5f, 1));
				zone.Add(new Vector3(ad.transform.localPosition.x - Preferences.seaRegionDefaultBoundsSize*0.5f, ad.transform.localPosition.y + Preferences.seaRegionDefaultBoundsSize*0.5f, 1));
				zone.Add(new Vector3(ad.transform.localPosition.x + Preferences.seaRegionDefaultBoundsSize*0.5f, ad.transform.localPosition.y + Preferences.seaRegionDefaultBoundsSize*0.5f, 1));
				zone.Add(new Vector3(ad.transform.localPosition.x + Preferences.seaRegionDefaultBoundsSize*0.5f, ad.transform.localPosition.y - Preferences.seaRegionDefaultBoundsSize*0.5f, 1));
				
				this.zone = zone.ToArray();
			}
		}

		return newObject;
	}
	
	public override void setRegionPosition( Vector3 pos )
	{
		this.transform.localPosition = pos;
		this.transform.localScale = Vector3.one;
		
		RegionAnchor[] anchors = this.region.getAnchorsForType(RegionAnchorType.SeaPort);
		
		if(anchors != null && anchors.Length > 0)
		{
			this.bounds.center = pos + anchors[0].position;
		}
	}  
    
	public override void updateAnchorsView()
	{
        if(MonoSingleton<AnimationManager>.Instance.isPlaying)
        {
            return;
        }
		
		RegionAnchorView ad = null;
		Region adjacentRegion = null;
		Region r = region;
		
		foreach (Transform child in this.transform) 
		{
			ad = child.gameObject.GetComponent<RegionAnchorView>();
			if (ad == null || ad.getAnchor() == null)
			{
				continue;
			}

			if (ad.getAnchor().type == RegionAnchorType.SeaPort)
			{
				// Find a major ground region next to ourselve.
				if (ad.getAnchor().enabled == false && r.type == RegionType.Sea)
				{
					RegionConnection[] cons = r.connectionsForType(RegionConnectionType.AdjacentSeaGround);
					if(cons == null)
					{
						continue;
					}

					int consCount = cons.Length;
					Region neighbourRegion = null;
				
					for(int i = 0; i < consCount; i++)
					{
						if (cons[i].idRegion.valid())
						{ 
							neighbourRegion = cons[i].idRegion.toRegion();
							if (neighbourRegion.nationId.valid() && neighbourRegion.nationId.toNation().isMajor)
							{
								consCount = i; //i contains the conquered index => see loop exit condition
							}
						}
					}
					
					//at the end, if consCount == neighbours.length , no major region not occupied by the enemy has been found
					r.seaPort = consCount != cons.Length;
				}
				
				// Showing anchor icon (as flag of nation)
				// Retrieve the adjacent region with the highest number of units
				this.pLinkedNationId = (NationId)TallenorId.noID;
				adjacentRegion = GameController.Instance.regions.adjacentMajorRegionWithHighestUnitType(r.id, UnitType.Navy, true);
				if (adjacentRegion != null)
				{
					if (adjacentRegion.nationId.valid())
					{
						// Remember to show later (hack to avoid showing a flag if nation ~= noID)
						// But we still need to update the connections and anchor positions, so we CANNOT return here.
						this.pLinkedNationId = adjacentRegion.nationId;
						ad.show(true);
					}
					else
					{
						ad.show(false);
					}
				}
				else
				{
					ad.show(false);  // no major adjacent region, you dont need a port!
				}
			}
			
			ad.update();
		}
	}
	#endregion
    
    public RegionAnchorView seaPortAnchorView()
    {
        RegionAnchorView ad = null;
        foreach (Transform child in this.transform) 
        {
            ad = child.gameObject.GetComponent<RegionAnchorView>();
            if (ad == null)
			{
				continue;
			} 

			if (ad.getAnchor().type == RegionAnchorType.SeaPort)
			{
				return ad;
			}
        }
        
        return null; // not found
    }

	#region Tooltips
	/// <summary>
	/// Tooltips 
	/// </summary>
	/// <returns>The description.</returns>
	public override string tooltipDescription()
	{
		StringBuilder stringBuilder = new StringBuilder();
		Nation nation = null;
		
		if(pLinkedNationId == (NationId)TallenorId.noID)
		{
			return string.Empty;
		}
		
		nation = pLinkedNationId.toNation();
		
		// Only display for MAJOR nations
		if (nation == null || !nation.isMajor)
		{
			return string.Empty;
		}
		
		stringBuilder.Append(this.region == null ? string.Empty : this.region.name);
		
		stringBuilder.Append("\n");
		stringBuilder.Append(String.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.Map_TT_FleetIconAtSea_Name), ResourceManager.fontsymbolFlagNameForNation(nation.id) + " " + nation.nameM));
		
		return stringBuilder.ToString();
	}
	
	public override string tooltipAdvancedDescription()
	{
		string s = tooltipDescription();
		
		if (s == string.Empty)
		{
			return string.Empty;
		}
		
		return s + "\n" + LocalizeManager.Instance.strFor(LocalizedStrCode.Map_TT_FleetIconAtSea_Desc);
	}
	#endregion
}
