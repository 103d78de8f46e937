using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tray of up to 20 breads. A bake draws the breads and saves them, so that a relaunch can
/// rebuild the tray; the harvest drops them into the basket (KaishuTrigger).
/// </summary>
public class BreadManager : MonoBehaviour
{
	public GameManager game;
	public DropBread[] breads;
	public GameObject bakeBtn;
	public GameObject pvBtn;
	public bool isFirstBaked;

	public void ShowBakeBtn(bool isShow)
	{
		NGUITools.SetActive(bakeBtn, isShow);
	}

	public void HidePVBtn()
	{
		NGUITools.SetActive(pvBtn, false);
	}

	/// <summary>
	/// Empties the tray; each slot goes back to the dough sprite.
	/// </summary>
	public void InitBreads()
	{
		foreach (DropBread bread in breads)
		{
			bread.Init(game.DEFAULT_BREAD);
		}
	}

	/// <summary>
	/// Draws kaishuNum breads. Each is rare with GetShutugenKeisuu() percent, always with
	/// is100Rare and never when over-baked. A rare gets a character id and its name, a normal bread
	/// an index of breadNames_normal.
	/// </summary>
	private void Chusen(bool isOverBaked, bool[] isActive, bool[] isRare, int[] breadNum, string[] breadNames)
	{
		int keisuu = game.data.GetShutugenKeisuu();

		for (int i = 0; i < game.kaishu.kaishuNum; i++)
		{
			isActive[i] = true;
			isRare[i] = !isOverBaked && (game.is100Rare || Random.Range(0, 100) < keisuu);
			if (isRare[i])
			{
				breadNum[i] = Random.Range(0, game.breadNames.Length);
				breadNames[i] = game.breadNames[breadNum[i]];
			}
			else
			{
				breadNum[i] = Random.Range(0, game.breadNames_normal.Length);
				breadNames[i] = game.breadNames_normal[breadNum[i]];
			}
		}
	}

	public void OnBakingComplete(bool isOverBaked)
	{
		bool[] isActive = new bool[breads.Length];
		bool[] isRare = new bool[breads.Length];
		int[] breadNum = new int[breads.Length];
		string[] breadNames = new string[breads.Length];
		Chusen(isOverBaked, isActive, isRare, breadNum, breadNames);

		game.data.SaveLocal(isActive, "?tag=data_isActive");
		game.data.SaveLocal(isRare, "?tag=data_isRare");
		game.data.SaveLocal(breadNum, "?tag=data_breadNum");
		game.data.SaveLocal(breadNames, "?tag=data_breadNames");
		game.data.SaveLocal(new bool[breads.Length], "?tag=data_isKaishued");
		game.data.SaveLocal(false, "?tag=isBaking");
		game.data.SaveLocal(true, "?tag=isShukakuEnabled");
		game.data.SaveLocal(false, "?tag=isShukakued", true);

		SetTray(isActive, isRare, breadNum, breadNames, new bool[breads.Length]);
		game.SetShukakuMode(true);
	}

	/// <summary>
	/// Rebuilds the tray from the saved draw, without the breads already collected.
	/// </summary>
	public void OnBakingCompleteFukugen()
	{
		bool[] isActive = ES2.LoadArray<bool>(DataManager.filename + "?tag=data_isActive");
		bool[] isRare = ES2.LoadArray<bool>(DataManager.filename + "?tag=data_isRare");
		int[] breadNum = ES2.LoadArray<int>(DataManager.filename + "?tag=data_breadNum");
		string[] breadNames = ES2.LoadArray<string>(DataManager.filename + "?tag=data_breadNames");
		bool[] isKaishued = ES2.LoadArray<bool>(DataManager.filename + "?tag=data_isKaishued");
		SetTray(isActive, isRare, breadNum, breadNames, isKaishued);
	}

	private void SetTray(bool[] isActive, bool[] isRare, int[] breadNum, string[] breadNames, bool[] isKaishued)
	{
		for (int i = 0; i < breads.Length; i++)
		{
			if (isActive[i] && !isKaishued[i])
			{
				// Rares show their character's bread, normal breads one of the plain ones.
				string spriteName = (isRare[i] ? "bread_fail" : "bread_normal") + string.Format("{0:D2}", breadNum[i]);
				breads[i].Set(breadNum[i], breadNames[i], isRare[i], spriteName);
			}
			else
			{
				breads[i].Init(game.DEFAULT_BREAD);
			}
		}
	}

	private List<DropBread> BreadsOnTray()
	{
		List<DropBread> onTray = new List<DropBread>();
		foreach (DropBread bread in breads)
		{
			if (bread.gameObject.activeSelf && !bread.isDropped)
			{
				onTray.Add(bread);
			}
		}
		return onTray;
	}

	/// <summary>
	/// Drops num breads chosen at random from those still on the tray.
	/// </summary>
	public void RandomDrop(int num)
	{
		for (int i = 0; i < num; i++)
		{
			List<DropBread> onTray = BreadsOnTray();
			if (onTray.Count == 0)
			{
				return;
			}
			onTray[Random.Range(0, onTray.Count)].Drop();
		}
	}

	public void DropAll()
	{
		foreach (DropBread bread in BreadsOnTray())
		{
			bread.Drop();
		}
	}

	/// <summary>
	/// Debug: draws one tray and logs its rares, changing neither the tray nor the save.
	/// </summary>
	public void ChusenGiji()
	{
		bool[] isActive = new bool[breads.Length];
		bool[] isRare = new bool[breads.Length];
		int[] breadNum = new int[breads.Length];
		string[] breadNames = new string[breads.Length];
		Chusen(false, isActive, isRare, breadNum, breadNames);

		string log = "ChusenGiji rares:";
		for (int i = 0; i < breads.Length; i++)
		{
			if (isRare[i])
			{
				log += " " + breadNum[i] + ":" + breadNames[i];
			}
		}
		Debug.Log(log);
	}

	/// <summary>
	/// Adds the breads collected from this tray to the saved flags, and saves the drag distance.
	/// </summary>
	public void OnDestroySave()
	{
		bool[] isKaishued = ES2.LoadArray<bool>(DataManager.filename + "?tag=data_isKaishued");
		for (int i = 0; i < breads.Length; i++)
		{
			if (breads[i].isKaishued)
			{
				isKaishued[i] = true;
			}
		}
		game.data.SaveLocal(isKaishued, "?tag=data_isKaishued");
		game.data.SaveLocal(game.dragDrop.moveAmount, "?tag=moveAmount", true);
	}

	void OnDestroy()
	{
		OnDestroySave();
	}
}
