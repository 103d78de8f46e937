using System;
using System.Globalization;

public static class PSGameUtils
{
	/// <summary>
	/// Dates are saved in the invariant round-trip format, so StringToDateTime reads back the same
	/// moment.
	/// </summary>
	public static string DateTimeToString(DateTime date)
	{
		return date.ToString("o", CultureInfo.InvariantCulture);
	}

	public static DateTime StringToDateTime(string date)
	{
		return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	/// <summary>
	/// Whether date falls on today's calendar day, in UTC when isUtc is set and in local time
	/// otherwise.
	/// </summary>
	public static bool IsSameDay(DateTime date, bool isUtc)
	{
		if (isUtc)
		{
			return date.ToUniversalTime().Date == DateTime.UtcNow.Date;
		}
		return date.ToLocalTime().Date == DateTime.Now.Date;
	}

	/// <summary>
	/// Seconds elapsed since date, e.g. 120 for a date two minutes ago.
	/// </summary>
	public static float GetKeikaSecondsSinceLast(DateTime date)
	{
		return (float)(DateTime.Now - date).TotalSeconds;
	}

	/// <summary>
	/// The body of ShuturyokuPanel.StringToIntArray, shared with the rare bonus list.
	/// </summary>
	public static int[] StringToIntArray(string text)
	{
		char[] delimiterChars = { ';' };

		string[] items = text.Split(delimiterChars);
		int[] result = new int[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			result[i] = System.Convert.ToInt32(items[i]);
		}
		return result;
	}
}
