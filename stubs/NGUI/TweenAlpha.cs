// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object from `from`
// to `to`. With no scene to set them, the ends default to a fade: 0 (hidden) to 1 (shown).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 0f;
	public float to = 1f;

	protected UIRect pRect;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (pRect == null)
		{
			pRect = GetComponent<UIRect>();
		}
		if (pRect != null)
		{
			pRect.alpha = from + (to - from) * factor;
		}
	}
}
