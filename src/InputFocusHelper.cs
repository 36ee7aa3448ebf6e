/*
 * Records whether the attached UIInput is selected, and calls onFocusIn or onFocusOut when
 * OnSelect reports focus gained or lost.
 */
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class InputFocusHelper : MonoBehaviour
{
	public delegate void VoidDelegate();

	public VoidDelegate onFocusIn;

	public VoidDelegate onFocusOut;

	public bool hasFocus { get; protected set; }

	private void OnSelect(bool gainFocus)
	{
		hasFocus = gainFocus;
		if (gainFocus)
		{
			if (onFocusIn != null)
			{
				onFocusIn();
			}
		}
		else if (onFocusOut != null)
		{
			onFocusOut();
		}
	}
}
