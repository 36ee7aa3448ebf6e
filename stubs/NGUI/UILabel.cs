// Stand-in for NGUI's UILabel: a widget showing a text in a bitmap or a true-type font.
using UnityEngine;

public class UILabel : UIWidget
{
	protected string pText = "";
	protected UIFont pBitmapFont;
	protected Font pTrueTypeFont;
	protected int pFontSize = 16;

	public string text
	{
		get { return pText; }
		set { pText = value ?? ""; }
	}

	public UIFont bitmapFont
	{
		get { return pBitmapFont; }
		set
		{
			pBitmapFont = value;
			if (value != null)
			{
				pTrueTypeFont = null;
				pFontSize = value.defaultSize;
			}
		}
	}

	public Font trueTypeFont
	{
		get { return pTrueTypeFont; }
		set
		{
			pTrueTypeFont = value;
			if (value != null)
			{
				pBitmapFont = null;
			}
		}
	}

	/// <summary>
	/// The font, whichever kind: a UIFont set here goes to bitmapFont, anything else to
	/// trueTypeFont.
	/// </summary>
	public Object ambigiousFont
	{
		get { return (pBitmapFont != null) ? (Object)pBitmapFont : pTrueTypeFont; }
		set
		{
			UIFont bitmap = value as UIFont;
			if (bitmap != null)
			{
				bitmapFont = bitmap;
			}
			else
			{
				trueTypeFont = value as Font;
			}
		}
	}

	/// <summary>
	/// Pushes this label's text settings to NGUIText, for the size computations that follow.
	/// </summary>
	public void UpdateNGUIText()
	{
		NGUIText.fontSize = pFontSize;
	}
}
