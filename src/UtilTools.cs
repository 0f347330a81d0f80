using System.Globalization;

/// <summary>
/// Small helpers for text: joining values, lenient number parsing and countdown formats.
/// </summary>
public static class UtilTools
{
    /// <summary>
    /// Joins the values' text in order; a null value adds nothing.
    /// </summary>
    public static string StringBuilder(params object[] values)
    {
        var sb = new System.Text.StringBuilder();
        for (int i = 0; i < values.Length; i++)
        {
            sb.Append(values[i]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// The text as a float (invariant culture, so "1.5" is 1.5); defaultValue when it is null,
    /// empty or not a number.
    /// </summary>
    public static float FloatParse(string s, float defaultValue = 0)
    {
        float value;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// The text as an int; defaultValue when it is null, empty, not a whole number or out of
    /// range.
    /// </summary>
    public static int IntParse(string s, int defaultValue = 0)
    {
        int value;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// Seconds as "hh:mm:ss", e.g. 3725 gives "01:02:05". A countdown past zero shows
    /// "00:00:00".
    /// </summary>
    public static string TimeFormat(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// Seconds as "mm:ss" with the hours folded into the minutes, e.g. 600 gives "10:00". A
    /// countdown past zero shows "00:00".
    /// </summary>
    public static string TimeFormatWithoutHour(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// The number a card shows for its 0-based index: cards are counted from 1.
    /// </summary>
    public static int GetCard(int index)
    {
        return index + 1;
    }
}
