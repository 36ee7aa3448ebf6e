// Stand-in for NGUI's NGUIText: the text settings last pushed by a label (UILabel.UpdateNGUIText)
// and the size of a printed text. Glyphs are not measured: every character is half the font size
// wide and every line as high as the font size. Colour and style markup ([ff0000], [-], [b] ...)
// takes no room.
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIText
{
	public static int fontSize = 16;

	static readonly Regex sMarkup = new Regex(@"\[(-|[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|/?[bius]|/?sub|/?sup|/?url(=[^\]]*)?|c|/c)\]");

	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return new Vector2(0f, 0f);
		}
		string[] lines = sMarkup.Replace(text, string.Empty).Split('\n');
		int longest = 0;
		for (int i = 0; i < lines.Length; ++i)
		{
			longest = Mathf.Max(longest, lines[i].TrimEnd('\r').Length);
		}
		return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
	}
}
