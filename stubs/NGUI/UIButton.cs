// Stand-in for NGUI's UIButton: a coloured button that runs its onClick delegates when it receives
// the OnClick event, if enabled. A button without a collider counts as enabled while the component
// is. The normal sprite is shown on the target UISprite in the normal state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite;
	public string pressedSprite;

	protected string pNormalSprite;

	public string normalSprite
	{
		get { return pNormalSprite; }
		set
		{
			pNormalSprite = value;
			if (pState == State.Normal)
			{
				setSprite(value);
			}
		}
	}

	public bool isEnabled
	{
		get
		{
			if (!enabled)
			{
				return false;
			}
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value)
			{
				return;
			}
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
			else
			{
				enabled = value;
			}
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (state == State.Normal)
		{
			setSprite(pNormalSprite);
		}
	}

	protected void setSprite(string spriteName)
	{
		if (string.IsNullOrEmpty(spriteName))
		{
			return;
		}
		GameObject target = (tweenTarget != null) ? tweenTarget : gameObject;
		UISprite sprite = target.GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.spriteName = spriteName;
		}
	}

	void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
