using System;
using UnityEngine;

/// <summary>
/// Saves the game's values under "?tag=" paths in the one save file, and seeds it on first run.
/// </summary>
public class DataManager : MonoBehaviour
{
	public const string filename = "DATA_KAOPAN";

	/// <summary>
	/// Saves bool, int, float and array values under the tag. With isLog the save is logged.
	/// </summary>
	public void SaveLocal<T>(T value, string tag, bool isLog = false)
	{
		ES2.Save(value, filename + tag);
		if (isLog)
		{
			Debug.Log("SaveLocal" + tag + "=" + value);
		}
	}

	/// <summary>
	/// Dates are stored as the string PSGameUtils reads back.
	/// </summary>
	public void SaveLocal(DateTime value, string tag, bool isLog = false)
	{
		SaveLocal(PSGameUtils.DateTimeToString(value), tag, isLog);
	}

	public void InitLocalData()
	{
		Loading.InitLocalData();
	}

	/// <summary>
	/// The rare chance in percent: the saved levels of Ondo, Shuturyoku and Sekigaisen plus the
	/// sub-items bought. The first run gives 3.
	/// </summary>
	public int GetShutugenKeisuu()
	{
		int keisuu = ES2.Load<int>(filename + "?tag=machinelevelONDO")
			+ ES2.Load<int>(filename + "?tag=machinelevelSHUTURYOKU")
			+ ES2.Load<int>(filename + "?tag=machinelevelSEKIGAISEN");

		foreach (string tag in new string[] { "subItemEnabledONDO", "subItemEnabledSHUTURYOKU", "subItemEnabledSEKIGAISEN" })
		{
			foreach (bool isBuyed in ES2.LoadArray<bool>(filename + "?tag=" + tag))
			{
				if (isBuyed)
				{
					keisuu++;
				}
			}
		}
		return keisuu;
	}
}
