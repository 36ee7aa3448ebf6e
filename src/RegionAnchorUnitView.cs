/*
 * Shows an army or navy anchor with its unit's life points, a nation flag and a sprite chosen by
 * unit type. setUnitAnchor binds the unit and anchor; update redraws only while the view is shown,
 * so show triggers a redraw on the change from hidden to shown.
 */
using UnityEngine;

public class RegionAnchorUnitView : RegionAnchorView
{

    protected Unit pUnit;
    public UISprite nationFlag;
    public UILabel unitCount;

    public RegionAnchorUnitView()
        : base()
    {
    }

    /// <summary>
    /// Copied from the unit's region on each update while shown and the region id is valid;
    /// otherwise it keeps its last value.
    /// </summary>
    public bool fortified{ get; protected set; }

    public void setUnitAnchor(Unit unit, RegionAnchor anchor)
    {
        pAnchor = anchor;
        pUnit = unit;
        update();
    }

    public Unit getUnit()
    {
        return pUnit;
    }

    public override void show(bool show = true) 
    {
        // Only the change from hidden to shown calls update, because update skips the sprite and
        // label work while pShow is false.
        if (!pShow && show)
        {
            pShow = show;
            update();
        }
        else
        {
            pShow = show;
        }
        
        if (pSprite != null)
        {
            pSprite.enabled = show;
        }

        if (nationFlag != null)
        {
            nationFlag.enabled = show;
        }

        if (unitCount != null)
        {
            unitCount.enabled = show;
        }
    }

    public override void update()
    {
        if (pAnchor != null)
        {
            // The position is set even while hidden, before the early return below.
            transform.localPosition = pAnchor.position;
        }

        if (pUnit == null || !pShow) return;

        if (unitCount != null)
        {
            // The label shows the unit's life points, not a unit count, inside markup tags.
            unitCount.text = string.Concat("[b]", LocalizeManager.formatLocalNumber(pUnit.lifePoints), "[-]");
        }

        Region r = pUnit.regionId.toRegion();
        // The flag is that of the nation owning the unit's region, not the unit's own owner.
        Nation n = r != null ? r.nationId.toNation() : null;
        setFlagForNation(n);
        
        if (pSprite != null)
        {
            if (pUnit.regionId.valid())
            {
                fortified = pUnit.regionId.toRegion().fortified;
            }

            if (pUnit.type == UnitType.Army)
            {
                pSprite.spriteName = "Army";
                if (fortified) 
                {
                    // A fortified region turns the army sprite name "Army" into "ArmyFortified";
                    // navies have no fortified variant.
                    pSprite.spriteName += "Fortified";
                }
            }
            else if (pUnit.type == UnitType.Navy)
            {
                pSprite.spriteName = "Navy";
            }
            pSprite.MakePixelPerfect();
        }
    }

    public void setFlagForNation(Nation nation)
    {
        if (nation != null && nationFlag != null)
        {
            // Flag sprites use the nation's flag name with "_Tiny" added. A null nation disables
            // the flag, and only show(true) enables it again.
            nationFlag.spriteName = ResourceManager.flagNameForNation(nation) + "_Tiny";
        } 
        else if(nationFlag != null)
        {
            nationFlag.enabled = false;
        }
    }
}
