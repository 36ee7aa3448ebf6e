// Stand-in for NGUI's UITooltip: the tooltip box (a label on a background). Show(text) puts the text
// in the box and makes it visible; Show(null) or an empty text hides it. The text shown is kept even
// when no box exists (shownText).
using UnityEngine;

public class UITooltip : MonoBehaviour
{
	protected static UITooltip pInstance;
	protected static string pShownText;

	public UILabel text;
	public UISprite background;

	public static string shownText
	{
		get { return pShownText; }
	}

	public static void Show(string text)
	{
		pShownText = string.IsNullOrEmpty(text) ? null : text;
		if (pInstance != null)
		{
			pInstance.setText(pShownText);
		}
	}

	protected void setText(string tooltipText)
	{
		float alpha = (tooltipText != null) ? 1f : 0f;
		if (text != null)
		{
			text.text = tooltipText ?? "";
			text.alpha = alpha;
		}
		if (background != null)
		{
			background.alpha = alpha;
		}
	}

	void Awake()
	{
		pInstance = this;
	}

	void OnDestroy()
	{
		if (pInstance == this)
		{
			pInstance = null;
		}
	}
}
