/*
 * A sea-port anchor view that keeps all of RegionAnchorView's behaviour unchanged.
 */
using UnityEngine;

public class RegionAnchorSeaPortView : RegionAnchorView
{

    public RegionAnchorSeaPortView() : base()
    { }
}
