// Stand-in for NGUI's UITweener: the base of tweens. An enabled tween runs each frame, from its
// start (factor 0) to its end (factor 1) over `duration` seconds, or back when played in reverse,
// applying each step through OnUpdate. In the Once style (the default) it disables itself when it
// reaches the end and runs its onFinished delegates once; a Loop tween starts again from the other
// end, a PingPong tween turns back, and both run until disabled. Tweens run on real time, whatever
// Time.timeScale says, as the widget kit's tweens do by default.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	protected float pFactor = 0f;
	protected bool pForward = true;

	/// <summary>
	/// Factor change per second, negative when playing in reverse.
	/// </summary>
	protected float amountPerDelta
	{
		get
		{
			float speed = (duration > 0f) ? 1f / duration : 1000f;
			return pForward ? speed : -speed;
		}
	}

	protected void Update()
	{
		pFactor += amountPerDelta * Time.unscaledDeltaTime;
		if (style != Style.Once && (pFactor > 1f || pFactor < 0f))
		{
			pFactor -= Mathf.Floor(pFactor);
			if (style == Style.PingPong)
			{
				pFactor = 1f - pFactor;
				pForward = !pForward;
			}
		}
		if (style == Style.Once && (duration == 0f || pFactor > 1f || pFactor < 0f))
		{
			pFactor = Mathf.Clamp01(pFactor);
			Sample(pFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(pFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		pForward = forward;
		enabled = true;
		Update();
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>
	/// Goes back to the start of the current direction (factor 0 forward, 1 in reverse) and applies
	/// it.
	/// </summary>
	public void ResetToBeginning()
	{
		pFactor = pForward ? 0f : 1f;
		Sample(pFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}
}
