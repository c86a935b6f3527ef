/*
 * Turns decimal-formatted table strings into integers by keeping the text before the first dot, so
 * "60.0" gives 60 and "0.99" gives 0, truncating rather than rounding.
 */
using System;

public class DesignHelper
{
	public DesignHelper()
	{

	}

	public static int ExcelToInt(string s)
	{
		string[] sub = s.Split('.');
		return int.Parse(sub[0]);
	}
}
