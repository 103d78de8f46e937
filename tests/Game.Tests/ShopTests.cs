/*
 * Tests of the shop: rubies exchanged for coins, and in-app ruby purchases whose outcome depends
 * on the GoogleIAB.answer callback.
 */
using Xunit;

public class ShopTests : GameTest
{
	private void LaunchWithRubies(int rubies)
	{
		Launch();
		Save(rubies, "totalRubies");
		Relaunch();
	}

	[Fact]
	public void RubiesAreExchangedForCoins()
	{
		LaunchWithRubies(50);
		Do("send GameManager OnBuyCoin");
		Assert.True(Shown("BuyCoin/coinPage"));

		// 1000 coins cost 10 rubies, so 50 becomes 40.
		Do("send 1000 OnTapBtn_Coin");
		Assert.Equal("×1000", Game.menu.coinRubyLable_Num.text);
		Answer(true);
		Run(1f);

		Assert.Equal(40, Saved<int>("totalRubies"));
		Assert.Equal(1000, Saved<int>("totalCoins"));
		Assert.Equal("1000", Game.coinLabel.text);
		Assert.Equal("The coins were added.", Game.menu.info_message.text);
	}

	[Fact]
	public void TooFewRubiesShowTheNoRubyPopup()
	{
		// Five rubies are fewer than the ten this exchange needs.
		LaunchWithRubies(5);
		Do("send GameManager OnBuyCoin");
		Do("send 1000 OnTapBtn_Coin");

		Assert.Equal("Not enough rubies", Game.menu.info_tittle.text);
		Assert.Equal("You do not have enough rubies.", Game.menu.info_message.text);
		Assert.False(Shown("PopUpMenu/OBJ_BuyCoin"));
	}

	[Fact]
	public void TheStoreRefusesRubiesItWasNotPaidFor()
	{
		LaunchWithRubies(0);
		Do("send GameManager OnBuyRuby");
		// By default the purchase is only logged and never reported as paid, so the store refuses
		// it.
		Do("send rubyPage/8 OnTapBtn_Ruby");
		Answer(true);

		Assert.Contains("Purchase asked: ruby_8", log.ToString());
		Assert.Equal("Purchase failed", Game.menu.info_tittle.text);
		Assert.Equal(0, Saved<int>("totalRubies"));
	}

	[Fact]
	public void APaidPurchaseAddsTheRubies()
	{
		LaunchWithRubies(0);
		System.Action<string> unpaid = GoogleIAB.answer;
		// The callback now reports success for the asked item. The finally block puts the unpaid
		// answer back, since the field is static and shared with later tests.
		GoogleIAB.answer = sku => GoogleIABManager.purchaseSucceededEvent(sku);
		try
		{
			Do("send GameManager OnBuyRuby");
			Do("send rubyPage/8 OnTapBtn_Ruby");
			Answer(true);
		}
		finally
		{
			GoogleIAB.answer = unpaid;
		}
		Assert.Equal(8, Saved<int>("totalRubies"));
		Assert.Equal("The rubies were added.", Game.menu.info_message.text);
	}
}
