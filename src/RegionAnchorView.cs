/*
 * Base view for a map anchor icon: it keeps the anchor model, a cached UISprite and a shown flag.
 * setAnchor or a subclass setter binds the anchor, show records the visibility, and update places
 * the sprite at the anchor position and names it by anchor type. The sprite ends up enabled only
 * when both the anchor is enabled and the view is shown.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class RegionAnchorView : MonoBehaviour
{
    public string ObjType = string.Empty;
    public RegionAnchorType type;
    protected RegionAnchor pAnchor;
    protected UISprite pSprite;
    protected bool pShow;


    public RegionAnchorView()
        : base()
    { }

    private void Awake()
    {
        // Awake caches the required sprite, so the show and update methods rely on Awake having
        // run first.
        pSprite = GetComponent<UISprite>();
        ObjType = this.GetType().ToString();
    }

    public bool visible
    {
        get
        {
            return pShow;
        }
    }

    public virtual void setAnchor(RegionAnchor anchor)
    {
        pAnchor = anchor;
        type = anchor.type;

        // Appends the anchor type name to the object name, for example "Anchor" becomes
        // "Anchor_Port".
        transform.name += "_" + System.Enum.GetName(typeof(RegionAnchorType), pAnchor.type);
        update();
    }

    public virtual void setColor(Color color)
    {
        if (pSprite == null) return;

        pSprite.color = color;
    }
    public virtual RegionAnchor getAnchor()
    {
        return pAnchor;
    }

    public virtual void show(bool show = true)
    {
        // Shows or hides the sprite directly without checking whether the anchor is enabled; the
        // next update applies that check.
        pSprite.enabled = pShow = show;
    }


    public virtual void update()
    {
        // Unbound anchors and anchors of type None keep their current position and sprite state.
        if (pAnchor == null || pAnchor.type == RegionAnchorType.None) return;

        transform.localPosition = pAnchor.position;


        if (pSprite.atlas != null)
        {
            // Sprite names are assigned only when the sprite uses the "Atlas_Map" atlas; with any
            // other atlas the existing name is kept and only resized.
            if (pSprite.atlas.name == "Atlas_Map")
            {
                if (pAnchor.type == RegionAnchorType.SupplyCenter)
                {
                    pSprite.spriteName = "SupplyCenter";
                }
                else if (pAnchor.type == RegionAnchorType.Fortification)
                {
                    pSprite.spriteName = "Fortified";
                }
                else if (pAnchor.type == RegionAnchorType.Port)
                {
                    pSprite.spriteName = "Port";
                }
                else if (pAnchor.type == RegionAnchorType.Burning)
                {
                    pSprite.spriteName = "Battle";
                }
                else if (pAnchor.type == RegionAnchorType.NewlyAcquired)
                {
                    pSprite.spriteName = "Acquired";
                }
                else if (pAnchor.type == RegionAnchorType.Spied)
                {
                    pSprite.spriteName = "Spy";
                }
                else if (pAnchor.type == RegionAnchorType.Subverted)
                {
                    pSprite.spriteName = "Subversion";
                }
                else if (pAnchor.type == RegionAnchorType.EcoHelped)
                {
                    pSprite.spriteName = "EconomicHelp";
                }

                if (pAnchor.type == RegionAnchorType.SeaPort && transform.parent != null)
                {
                    SeaRegionView srv = transform.parent.GetComponent<SeaRegionView>();
                    if (srv != null)
                    {
                        // A sea-port anchor under a sea region takes the flag of the adjacent
                        // major region found by that lookup for navy units. If no region or nation
                        // is found, the sprite name stays as it was.
                        Region r = MonoSingleton<GameController>.Instance.regions.adjacentMajorRegionWithHighestUnitType(srv.region.id, UnitType.Navy, true);
                        if (r != null)
                        {
                            Nation n = r.nationId.toNation();
                            if (n != null)
                            {
                                pSprite.spriteName = string.Format("Flag_{0}_SeaPort", n.alias);
                            }
                        }
                    }
                }
            }

            pSprite.MakePixelPerfect();
        }

        pSprite.enabled = pAnchor.enabled && pShow;
    }
}
