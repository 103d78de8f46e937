using UnityEngine;

/// <summary>
/// The basket. Each bread that lands here is collected: a normal bread pays coins at once, a rare
/// unlocks its character and is revealed. The harvest ends when every bread is in.
/// </summary>
public class KaishuTrigger : MonoBehaviour
{
	public GameManager game;
	public ShowRareManager rare;

	/// <summary>
	/// Unlock flags of the 48 characters, loaded by GameManager.Start and again before each rare,
	/// since the debug menu unlocks in the save only.
	/// </summary>
	public bool[] gettedBread;

	/// <summary>
	/// Breads a bake gives: 2 + 2 per oven level, at most the tray's 20. Level 1 gives 4.
	/// </summary>
	public int kaishuNum
	{
		get
		{
			int num = 2 + 2 * game.levelOven;
			return num > 20 ? 20 : num;
		}
	}

	public void Kaishu(DropBread bread)
	{
		bread.isKaishued = true;
		NGUITools.SetActive(bread.gameObject, false);

		if (bread.isRare)
		{
			gettedBread = ES2.LoadArray<bool>(DataManager.filename + "?tag=charaUnlocked");
			if (!gettedBread[bread.id])
			{
				gettedBread[bread.id] = true;
				game.data.SaveLocal(gettedBread, "?tag=charaUnlocked");
				game.UnlockChara(bread.id);
			}
			rare.Show(bread.id, bread.breadName, bread, true);
		}
		else
		{
			CoinEffectRare(bread, false, true);
		}

		// Breads still on the tray or falling are active.
		foreach (DropBread b in game.bread.breads)
		{
			if (b.gameObject.activeSelf)
			{
				return;
			}
		}

		game.data.SaveLocal(false, "?tag=isShukakuEnabled");
		game.data.SaveLocal(true, "?tag=isShukakued", true);
		game.SetShukakuMode(false);
		game.ShowBakeBtn(true);
		game.Kaishued();
	}

	/// <summary>
	/// Adds and saves a bread's coins: for a rare its coinReward, doubled after a won double-up; for
	/// a normal bread one of coinReward_Normal.
	/// </summary>
	public void CoinEffectRare(DropBread bread, bool isDoubled, bool isNormal)
	{
		int coin;
		if (isNormal)
		{
			coin = game.coinReward_Normal[Random.Range(0, game.coinReward_Normal.Length)];
		}
		else
		{
			coin = game.coinReward[bread.id];
			if (isDoubled)
			{
				coin *= 2;
			}
		}

		game.data.SaveLocal(game.totalCoins + coin, "?tag=totalCoins");
		game.AddCoin(coin);
	}
}
