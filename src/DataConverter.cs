using UnityEngine;

public static class DataConverter 
{
	/// <summary>
	/// One character per flag, '1' or '0'. Example: {true, false, true} gives "101"; an empty array
	/// gives "".
	/// </summary>
	public static string BoolArrayToString(bool[] num)
	{
		string s = string.Empty;
		for(int i = 0; i < num.Length; i++)
		{	
			if(i == 0)
			{
				if(num[i] == true)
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
				if(num[i] == true)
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

	/// <summary>
	/// Only '1' maps to true; any other character gives false.
	/// </summary>
	public static bool[] StringToBoolArray(string num)
	{
		char[] numChar = num.ToCharArray();
		bool[] tfAray = new bool[numChar.Length];

		for(int i = 0; i < tfAray.Length; i++)
		{
			tfAray[i] = false;

			if(numChar[i] == '1')
			{
				tfAray[i] = true;
			}
			else
			{
				tfAray[i] = false;
			}
		}

		return tfAray;
	}
}
