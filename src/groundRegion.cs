/// <summary>
/// Configures a Region as ground: plain land, the ground colour, armies, navies and vehicles
/// allowed, and per-type minimum life points taken from Preferences. Both constructors apply these
/// presets after the base constructor runs. Saving, loading and logging go through Region, and only
/// the log text gets an extra tag.
/// </summary>
public class GroundRegion : Region
{    	
	public GroundRegion(RegionId regionID) : base(regionID)
	{			
		// Only this constructor clears the owner; the copy constructor keeps whatever nationId
		// base(region) set.
		nationId = (NationId)TallenorId.noID;
		
		graphic = Preferences.groundRegionColor;
		
		type = RegionType.Ground;
		
		landType = RegionLandType.Plain;
		
		unitTypeAllowed = UnitType.Army | UnitType.Navy | UnitType.Vehicle;
		
		pMinUnitAllowed [UnitType.Army		] 	= Preferences	.	groundRegionsMinArmyAllowedInLifePoints	;	
		pMinUnitAllowed [UnitType.Navy		] 	= Preferences	.	groundRegionsMinNavyAllowedInLifePoints	;	
		pMinUnitAllowed [UnitType.Vehicle	] 	= Preferences	.	groundRegionsMinVehicleAllowedInLifePoints	;	
	}
	
	public GroundRegion(Region region) : base(region)
	{
		// This runs after base(region), so these presets override whatever the base constructor
		// assigned to these fields.
		graphic = Preferences.groundRegionColor;
		
		type = RegionType.Ground;
		
		landType = RegionLandType.Plain;
		
		unitTypeAllowed = UnitType.Army | UnitType.Navy | UnitType.Vehicle;
		
		pMinUnitAllowed [UnitType.Army		] 	= Preferences	.	groundRegionsMinArmyAllowedInLifePoints	;	
		pMinUnitAllowed [UnitType.Navy		] 	= Preferences	.	groundRegionsMinNavyAllowedInLifePoints	;	
		pMinUnitAllowed [UnitType.Vehicle	] 	= Preferences	.	groundRegionsMinVehicleAllowedInLifePoints	;		
	}
	
	public override System.Collections.Generic.Dictionary<string, object> toDictionary()
	{
		System.Collections.Generic.Dictionary<string, object> p = base.toDictionary();
		return p;
	}
	
	public override bool fromDictionary(System.Collections.Generic.Dictionary<string, object> parser)
    {
		// A failed base parse is passed on as false. No ground-specific keys are read.
		if(!base.fromDictionary(parser))
			return false;

		return true;
    }
	
	public override string log(string infos = "")
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The ground tag is appended to the caller's infos before the base class formats the text.
        sb.Append(base.log(infos + " [GroundRegion] "));
        return sb.ToString();
    }
}
