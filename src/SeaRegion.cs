/*
 * A sea region model: both constructors mark the region as sea and water, use the sea colour and
 * set the minimum army, navy and vehicle life points from sea preferences. Serialisation and
 * logging go straight to the base Region with nothing added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Linq;
using Object = UnityEngine.Object;

public class SeaRegion : Region
{
    public SeaRegion(RegionId regionID)
        : base(regionID)
    {
        graphic = Preferences.seaRegionColor;
        type = RegionType.Sea;
        // A new sea region never has an owning nation.
        nationId = (NationId)(TallenorId.noID);
        landType = RegionLandType.Water;
        pMinUnitAllowed[UnitType.Army] = Preferences.seaRegionsMinArmyAllowedInLifePoints;
        pMinUnitAllowed[UnitType.Navy] = Preferences.seaRegionsMinNavyAllowedInLifePoints;
        pMinUnitAllowed[UnitType.Vehicle] = Preferences.seaRegionsMinVehicleAllowedInLifePoints;
    }

    public SeaRegion(Region region)
        : base(region)
    {
        graphic = Preferences.seaRegionColor;
        type = RegionType.Sea;
        landType = RegionLandType.Water;
        // The copy constructor keeps the copied nation id but sets the allowed unit type to None.
        unitTypeAllowed = UnitType.None;
        pMinUnitAllowed[UnitType.Army] = Preferences.seaRegionsMinArmyAllowedInLifePoints;
        pMinUnitAllowed[UnitType.Navy] = Preferences.seaRegionsMinNavyAllowedInLifePoints;
        pMinUnitAllowed[UnitType.Vehicle] = Preferences.seaRegionsMinVehicleAllowedInLifePoints;
    }

    public override Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> dict = base.toDictionary();
        return dict;
    }

    public override bool fromDictionary(Dictionary<string, object> parser)
    {
        return base.fromDictionary(parser);
    }

    public override string log(string infos = "")
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(base.log(infos));
        return sb.ToString();
    }
}
