// Stand-in for NGUI's UIButtonColor: colours its target widget (the widget on tweenTarget, by default
// this object) by state: the default colour when normal, grey when disabled. Colours change at once.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);

	protected Color pDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	protected Color pDefaultColor = Color.white;
	protected bool pInitDone = false;
	protected State pState = State.Normal;

	/// <summary>
	/// The colour of the normal state: the target widget's own colour until set. Setting it applies
	/// the current state again.
	/// </summary>
	public Color defaultColor
	{
		get
		{
			init();
			return pDefaultColor;
		}
		set
		{
			init();
			pDefaultColor = value;
			applyState();
		}
	}

	protected void init()
	{
		if (pInitDone)
		{
			return;
		}
		pInitDone = true;
		UIWidget widget = targetWidget();
		if (widget != null)
		{
			pDefaultColor = widget.color;
		}
	}

	protected UIWidget targetWidget()
	{
		GameObject target = (tweenTarget != null) ? tweenTarget : gameObject;
		return (target != null) ? target.GetComponent<UIWidget>() : null;
	}

	public virtual void SetState(State state, bool instant)
	{
		init();
		pState = state;
		applyState();
	}

	protected virtual void applyState()
	{
		UIWidget widget = targetWidget();
		if (widget != null)
		{
			widget.color = (pState == State.Disabled) ? pDisabledColor : pDefaultColor;
		}
	}
}
