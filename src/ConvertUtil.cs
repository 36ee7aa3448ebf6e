/*
 * Converts colours to and from RGBA hex text, clamps colour channels, and formats time spans.
 * ColorToHex and HexToColor use the same byte order, so the output of one can be passed to the
 * other.
 */
using System;
using UnityEngine;

public class ConvertUtil
{
    /// <summary>
    /// Convert a Color32 to an Hex String
    /// </summary>
    public static string ColorToHex(Color32 color)
    {
        // Two upper-case hex digits per channel in R, G, B, A order: (255, 128, 0, 255) gives
        // "FF8000FF".
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");

        return hex;
    }

    public static Color clampedColor(Color color)
    {
        return new Vector4(Mathf.Clamp(color.r, 0, 1), Mathf.Clamp(color.g, 0, 1), Mathf.Clamp(color.b, 0, 1), Mathf.Clamp(color.a, 0, 1));
    }

    /// <summary>
    /// Convert a String to an Hex Color
    /// </summary>
    public static Color32 HexToColor(string hex)
    {
        // Empty text gives opaque black.
        if (hex == string.Empty)
        {
            return new Color(0, 0, 0, 1);
        }

        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        // Alpha is read only when eight digits are present, so "FF8000" gives (255, 128, 0, 255).
        byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber) : (byte)255;

        return new Color32(r, g, b, a);
    }

    public static string timeSpan2HHMMSS(TimeSpan t)
    {
        // hh is only the hours part (0–23), so whole days are dropped: 1 day 2 hours gives
        // "02:00:00".
        return string.Format("{0:hh\\:mm\\:ss}", t);
    }
}
