using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public class HUDAchievementEvent : MonoBehaviour
{
	public UILabel infosLabel;

	public UILabel titleLabel;

	public void show(bool show = true)
	{
		TweenPosition component = GetComponent<TweenPosition>();
		if (!(component == null))
		{
			if (show)
			{
				component.PlayForward();
			}
			else
			{
				component.PlayReverse();
			}
		}
	}

	private void OnClick()
	{
		show(false);
	}
}
