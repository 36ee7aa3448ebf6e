// Stand-in for NGUI's UIRect: the base of widgets and panels, things with an alpha that can be
// anchored. No anchors are ever set here, so UpdateAnchors has nothing to move.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	public void UpdateAnchors()
	{
	}
}
