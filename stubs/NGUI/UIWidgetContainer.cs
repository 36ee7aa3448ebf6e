// Stand-in for NGUI's UIWidgetContainer: the base of the controls that sit on widgets (buttons,
// sliders, toggles, grids).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
