/*
 * Shows the economic-help icon on a region and, for regions owned by a minor nation, a label
 * giving the help amount. setRegionAnchor stores the anchor and the region id and then refreshes
 * at once; update draws the sprite through the base class before deciding on the label.
 */
using UnityEngine;

public class RegionAnchorEcoHelpedView : RegionAnchorView {

    public UILabel valueLabel;
    private RegionId regionId;
    public RegionAnchorEcoHelped regionAnchorEcoHelped;

    public RegionAnchorEcoHelpedView() : base()
    { }

    private void Start()
    {
    }

    public virtual void setRegionAnchor(RegionId regionId, RegionAnchor anchor)
    {
        pAnchor = anchor;
        this.regionId = regionId;
        update();
    }

    public override void show(bool show = true)
    {
        // Hiding the anchor always hides the label too; showing it shows the label only for
        // minor-nation regions.
        pSprite.enabled = pShow = show;
        valueLabel.enabled = show && isMinorRegion(regionId);
    }

    public override void update()
    {
        base.update();
        // The label needs the anchor enabled, the view shown and a minor-nation owner, the same
        // conditions the base class uses for the sprite plus the ownership check.
        valueLabel.enabled = pAnchor.enabled && pShow && isMinorRegion(regionId);

        if (valueLabel != null && valueLabel.enabled)
        {
            uint ecoHelpUnitAmountForRegion = MonoSingleton<StatisticsManager>.Instance.totalRegionEconomicHelpUnitAmount(MonoSingleton<GameController>.Instance.scenario.current.turnCount,MonoSingleton<GameController>.Instance.players.current.id, regionId.toRegion());
            // The label shows the total with a plus sign, for example 3 help units gives "+3".
            valueLabel.text = string.Format("+{0}", ecoHelpUnitAmountForRegion);
        }
    }

    /// <summary>
    /// Returns false for a null id, an id with no region, or a region with no valid owning nation;
    /// otherwise returns that nation's isMinor flag.
    /// </summary>
    public bool isMinorRegion(RegionId regionId)
    {
        if (regionId == null) return false;

        Region region = regionId.toRegion();

        if (region == null) return false;

        NationId nationId = region.nationId;

        if (nationId == null || !nationId.valid()) return false;

        return nationId.toNation().isMinor;
    }
}
