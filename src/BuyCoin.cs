using UnityEngine;

/// <summary>
/// The shop: coin packs bought with rubies, and ruby packs bought in the store.
/// </summary>
public class BuyCoin : MonoBehaviour
{
	public GameManager game;
	public GameObject coinPage;
	public GameObject rubyPage;

	/// <summary>
	/// The ruby packs, in the order of GameManager's itemIds.
	/// </summary>
	private int[] rubyPacks = { 1, 8, 15, 30, 70 };

	private bool isCoin;
	private int coinNum;
	private int rubyNum;

	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	public void Show(bool isCoin)
	{
		AudioController.PlayMusic(game.shopMusicName);
		NGUITools.SetActive(coinPage, isCoin);
		NGUITools.SetActive(rubyPage, !isCoin);
	}

	public void Hide()
	{
		AudioController.Play("btn_cancel");
		AudioController.PlayMusic(game.timeManager.isBaking ? game.bakeMusicName : game.collectMusicName);
		NGUITools.SetActive(coinPage, false);
		NGUITools.SetActive(rubyPage, false);
	}

	public void OnBuyCoin(int coins, int rubies)
	{
		if (game.totalRubies < rubies)
		{
			game.menu.ShowPopUp(PopUpType.info_noRuby, 0);
			return;
		}
		isCoin = true;
		coinNum = coins;
		rubyNum = rubies;
		game.menu.ShowYesNo(YesNoType.buyCoin, coins.ToString(), rubies.ToString());
	}

	public void OnBuyRuby(int rubies)
	{
		isCoin = false;
		rubyNum = rubies;
		game.menu.ShowYesNo(YesNoType.buyRuby, rubies.ToString(), string.Empty);
	}

	/// <summary>
	/// Runs once the yes/no dialog is confirmed. Coins are exchanged at once; rubies are asked of
	/// the store, which answers through the purchase events.
	/// </summary>
	public void OnBuyingReady(bool isReady)
	{
		if (!isReady)
		{
			game.menu.ShowPopUp(PopUpType.info_errorLoadingData, 0);
			return;
		}

		if (isCoin)
		{
			game.data.SaveLocal(game.totalRubies - rubyNum, "?tag=totalRubies");
			game.data.SaveLocal(game.totalCoins + coinNum, "?tag=totalCoins", true);
			game.MinusRuby(rubyNum);
			game.AddCoin(coinNum);
			game.menu.ShowPopUp(PopUpType.info_purchased, Localization.Get("Message_Purchased_Coin"));
		}
		else
		{
			GoogleIAB.purchaseProduct(game.itemIds[System.Array.IndexOf(rubyPacks, rubyNum)]);
		}
	}

	void purchaseSucceededEvent(string sku)
	{
		game.data.SaveLocal(game.totalRubies + rubyNum, "?tag=totalRubies", true);
		game.AddRuby(rubyNum);
		game.menu.ShowPopUp(PopUpType.info_purchased, Localization.Get("Message_Purchased_Ruby"));
	}

	void purchaseFailedEvent(string error)
	{
		Debug.Log("purchaseFailedEvent: " + error);
		game.menu.ShowPopUp(PopUpType.info_purchase_error, Localization.Get("Message_Purchase_Error"));
	}
}
