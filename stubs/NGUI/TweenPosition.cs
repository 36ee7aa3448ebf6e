// Stand-in for NGUI's TweenPosition: tweens the local position of its object from `from` to `to`.
// With no scene to set them, both ends start at the object's position when the tween is added.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	void Awake()
	{
		from = transform.localPosition;
		to = from;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
