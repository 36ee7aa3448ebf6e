// Stand-in for NGUI's UIFont: a bitmap font asset, known by its name; its glyphs are not read here.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public int defaultSize = 16;
}
