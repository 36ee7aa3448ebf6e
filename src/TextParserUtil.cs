/*
 * Turns the text written in the data files into the text shown: a line break written as the two
 * characters '\' 'n' (or a Windows line end) becomes a new line.
 */
public static class TextParserUtil
{
	public static string parse(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}
		return text.Replace("\\n", "\n").Replace("\r\n", "\n");
	}
}
