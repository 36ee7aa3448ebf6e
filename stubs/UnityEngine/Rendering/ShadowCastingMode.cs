// Stand-in for UnityEngine.Rendering.ShadowCastingMode: how a renderer casts shadows (no shadows are drawn).
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off,
		On,
		TwoSided,
		ShadowsOnly
	}
}
