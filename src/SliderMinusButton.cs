/*
 * Requires a UIButton on its GameObject and adds no behaviour of its own.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class SliderMinusButton : MonoBehaviour
{
}
