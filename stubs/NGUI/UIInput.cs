// Stand-in for NGUI's UIInput: a text field with its text, the text shown while empty, whether it
// has the keyboard focus (one field at a time).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	protected static UIInput pSelection;

	protected string pValue = "";
	protected string pDefaultText = "";

	public string value
	{
		get { return pValue; }
		set { pValue = value ?? ""; }
	}

	public string defaultText
	{
		get { return pDefaultText; }
		set { pDefaultText = value ?? ""; }
	}

	public bool isSelected
	{
		get { return pSelection == this; }
		set
		{
			if (value)
			{
				pSelection = this;
			}
			else if (pSelection == this)
			{
				pSelection = null;
			}
		}
	}

	void OnDisable()
	{
		if (pSelection == this)
		{
			pSelection = null;
		}
	}
}
