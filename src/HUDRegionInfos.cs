/*
 * Fills the selected-region panel with name, PV, income, army and navy counts, land-type sprite
 * and owner flag. updateInfos compares the owner of the region selected in GameController with the
 * current player's nation. Own regions show real values. Foreign regions show spied income and
 * forces when spy data exists, and the hidden placeholder otherwise. HUD.updateHUDRegionInfos
 * activates the panel before calling updateInfos, and OnEnable/OnDisable show or hide the fixed
 * widgets.
 */
using UnityEngine;

public class HUDRegionInfos : MonoBehaviour
{
    public UILabel regionArmy;
    public UILabel regionNavy;
    public UILabel regionIncome;

    public UILabel regionName;
    public UILabel regionPV;

    public UISprite regionLandTypeSprite;
    public UISprite regionPVSprite;
    public UISprite regionNationFlag;

    #region MonoBehavior Callbacks

    // Use this for initialization
    void Start()
    {
    }

    public void updateInfos()
    {
        Region region = GameController.Instance.regions.currentSelected;
        // When nothing is selected, the method returns without touching the labels, so earlier
        // values stay in place.
        if (region == null) return;

        bool visibleRegion = false;
        SpyData spyData = null;

        // If there is no current player, both locals keep their defaults, so every value except
        // the name shows the placeholder.
        if (GameController.Instance.players != null && GameController.Instance.players.current != null)
        {
            visibleRegion = GameController.Instance.players.current.nationId == region.nationId;
            if (!visibleRegion)
            {
                // Spy data is looked up only for foreign regions; a null result leaves their
                // income and forces hidden.
                spyData = GameController.Instance.players.current.spyDataForRegionId(region.id);
            }
        }

        if (regionName != null)
        {
            regionName.text = region.name;
        }

        if (regionPV != null)
        {
            // PV has no spied value, so a foreign region always shows the placeholder, even when
            // spy data exists.
            if (visibleRegion)
            {
                regionPV.text = LocalizeManager.formatLocalNumber(region.pvValue);
            }
            else
            {
                regionPV.text = Preferences.stringHiddenRegionInformation;
            }
        }

        if (regionIncome != null)
        {
            if(visibleRegion)
            {
                regionIncome.text = LocalizeManager.formatLocalDevise(region.income);
            }
            else if(!visibleRegion && spyData != null)
            {
                regionIncome.text = LocalizeManager.formatLocalDevise(spyData.economicValue);
            }
            else
            {
                regionIncome.text = Preferences.stringHiddenRegionInformation;
            }
        }

        if (regionArmy != null)
        {
            if (visibleRegion)
            {
                UnitId unitId = region.unitIdForType(UnitType.Army);
                // A region with no unit of this type shows 0, because an invalid unit id is not
                // resolved.
                regionArmy.text = LocalizeManager.formatLocalNumber(unitId.valid() ? unitId.toUnit().unitCount() : 0u);
            }
            else if (!visibleRegion && spyData != null)
            {
                // The spied figure goes through Army.unitCountForLifePoints, so it is treated as
                // life points and converted into the same unit count that own regions display.
                regionArmy.text = LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(spyData.armyCount));
            }
            else
            {
                regionArmy.text = Preferences.stringHiddenRegionInformation;
            }
        }

        if (regionNavy != null)
        {
            if (visibleRegion)
            {
                UnitId unitId = region.unitIdForType(UnitType.Navy);
                regionNavy.text = LocalizeManager.formatLocalNumber(unitId.valid() ? unitId.toUnit().unitCount() : 0u);
            }
            else if (!visibleRegion && spyData != null)
            {
                // The navy figure uses the same conversion through Navy.unitCountForLifePoints.
                regionNavy.text = LocalizeManager.formatLocalNumber(Navy.unitCountForLifePoints(spyData.navyCount));
            }
            else
            {
                regionNavy.text = Preferences.stringHiddenRegionInformation;
            }
        }

        if (regionLandTypeSprite != null)
        {
            if (regionLandTypeSprite.atlas.name != string.Empty)
            {
                // The land type's enum name is used directly as the sprite name, so the atlas
                // needs one sprite named after each land type.
                regionLandTypeSprite.spriteName = region.landType.ToString();
            }
            else
            {
                regionLandTypeSprite.spriteName = string.Empty;
            }
        }

        // set nation flag sprite for region
        if (regionNationFlag != null && regionNationFlag.atlas.name != string.Empty)
        {
            Nation regionNation = region.nationId.valid() ? region.nationId.toNation() : null;

            if (regionNation != null)
            {
                // Owned regions use the nation's flag name with a _Floating suffix; unowned
                // regions get an empty sprite name.
                regionNationFlag.spriteName = ResourceManager.flagNameForNation(regionNation) + "_Floating";
            }
            else
            {
                regionNationFlag.spriteName = string.Empty;
            }
        }
    }

    /// <summary>
    /// Only the name, land-type sprite, PV sprite and PV label follow the panel here; the army,
    /// navy and income labels are not toggled.
    /// </summary>
    void OnEnable()
    {
        // Show Name + LandscapeType + PV
        if (regionName != null)
        {
            regionName.enabled = true;
        }

        if (regionLandTypeSprite != null)
        {
            regionLandTypeSprite.enabled = true;
        }

        if (regionPVSprite != null)
        {
            regionPVSprite.enabled = true;
        }

        if (regionPV != null)
        {
            regionPV.enabled = true;
        }
    }

    void OnDisable()
    {
        // Hide Name + LandscapeType + PV
        if (regionName != null)
        {
            regionName.enabled = false;
        }

        if (regionLandTypeSprite != null)
        {
            regionLandTypeSprite.enabled = false;
        }

        if (regionPVSprite != null)
        {
            regionPVSprite.enabled = false;
        }

        if (regionPV != null)
        {
            regionPV.enabled = false;
        }
    }
    #endregion
}
