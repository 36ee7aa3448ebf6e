/*
 * Slides the achievement panel in or out by playing its TweenPosition forward or in reverse;
 * clicking the panel slides it out.
 */
using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public class HUDAchievementEvent : MonoBehaviour
{
	public UILabel infosLabel;

	public UILabel titleLabel;

	public void show(bool show = true)
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		if (!(tween == null))
		{
			if (show)
			{
				tween.PlayForward();
			}
			else
			{
				tween.PlayReverse();
			}
		}
	}

	private void OnClick()
	{
		show(false);
	}
}
