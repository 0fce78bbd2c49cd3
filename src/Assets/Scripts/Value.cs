/*
 * Turns strings into typed values, returning zero for an empty string and otherwise leaving the
 * work to System.Convert, which throws on malformed or out-of-range text. Because each method
 * calls CompareTo on the input, a null string throws before any conversion.
 */
using System;
using System.Globalization;


public class Value
{
	public static byte GetByte(string str)
	{
		if(0 == str.CompareTo(string.Empty))
			return 0;
		return System.Convert.ToByte(str);
	}
	public static short GetShort(string str)
	{
		if(0 == str.CompareTo(string.Empty))
			return 0;
		return System.Convert.ToInt16(str);
	}
	public static int GetInt(string str)
	{
		if(0 == str.CompareTo(string.Empty))
			return 0;
		return System.Convert.ToInt32(str);
	}
	public static uint GetUInt(string str)
	{
		if(0 == str.CompareTo(string.Empty))
			return 0;
		return System.Convert.ToUInt32(str);
	}
	public static long GetLong(string str)
	{
		if(0 == str.CompareTo(string.Empty))
			return 0;
		return System.Convert.ToInt64(str);
	}
	public static float GetFloat(string str)
	{
		if(0 == str.CompareTo(string.Empty))
			return 0;
		// InvariantCulture makes "1.5" parse the same on every device locale, while the integer
		// parsers use the current culture.
		return System.Convert.ToSingle(str, CultureInfo.InvariantCulture);
	}
	public static string GetString(string str)
	{
		return str;
	}
	
	public static DateTime GetTime(string str)
	{
		// Both empty and "0" map to tick zero, which is DateTime.MinValue.
		if(0 == str.CompareTo(string.Empty) || 0 == str.CompareTo("0"))
			return new DateTime(0);
		
		// The text must be exactly fourteen digits, year through second, or ParseExact throws
		// FormatException.
		return DateTime.ParseExact(str, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
	}
}
