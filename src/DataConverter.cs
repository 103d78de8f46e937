/*
 * Converts between bool arrays and strings of '1' and '0' characters, one character per element,
 * so each method reverses the other.
 */
using UnityEngine;

public static class DataConverter 
{
	public static string BoolArrayToString(bool[] flags)
	{
		string s = string.Empty;
		for(int i = 0; i < flags.Length; i++)
		{	
			if(i == 0)
			{
				if(flags[i] == true)
				{
					s = "1";
				}
				else
				{
					s = "0";
				}
			}
			else
			{
				if(flags[i] == true)
				{
					s += "1";
				}
				else
				{
					s += "0";
				}
			}
		}

		return s;
	}

	public static bool[] StringToBoolArray(string text)
	{
		char[] chars = text.ToCharArray();
		bool[] flags = new bool[chars.Length];

		for(int i = 0; i < flags.Length; i++)
		{
			flags[i] = false;

			// Any character other than '1' reads as false, so "1x0" gives {true, false, false}.
			if(chars[i] == '1')
			{
				flags[i] = true;
			}
			else
			{
				flags[i] = false;
			}
		}

		return flags;
	}
}
