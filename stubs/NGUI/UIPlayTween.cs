// Stand-in for NGUI's UIPlayTween: plays every tween on its target (tweenTarget, by default this
// object) forward or in reverse. Playing forward first activates the target; once a reverse play has
// finished, the target is deactivated.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	protected bool pForward = true;
	protected int pActive = 0;

	public void Play(bool forward)
	{
		GameObject go = (tweenTarget != null) ? tweenTarget : gameObject;
		pForward = forward;
		if (forward && !go.activeSelf)
		{
			go.SetActive(true);
		}
		UITweener[] tweens = go.GetComponents<UITweener>();
		if (tweens.Length == 0)
		{
			if (!forward)
			{
				go.SetActive(false);
			}
			return;
		}
		pActive = tweens.Length;
		for (int i = 0; i < tweens.Length; ++i)
		{
			EventDelegate.Add(tweens[i].onFinished, onTweenFinished, true);
		}
		for (int i = 0; i < tweens.Length; ++i)
		{
			tweens[i].Play(forward);
		}
	}

	void onTweenFinished()
	{
		if (--pActive > 0 || pForward)
		{
			return;
		}
		GameObject go = (tweenTarget != null) ? tweenTarget : gameObject;
		go.SetActive(false);
	}
}
