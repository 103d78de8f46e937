/*
 * Tests of machine upgrades and sub-items in ShuturyokuPanel. Coins and machine levels are written
 * to the save and read on relaunch. Each purchase asks a yes or no question, then charges coins
 * and raises the saved level or marks the item bought.
 */
using Xunit;

public class MachineTests : GameTest
{
	/// <summary>
	/// Writing between a launch and a relaunch makes the game read the values.
	/// </summary>
	private void LaunchWith(int coins, int ovenLevel)
	{
		Launch();
		Save(coins, "totalCoins");
		Save(ovenLevel, "machinelevelOVEN");
		Relaunch();
	}

	/// <summary>
	/// This opens the oven panel, asks to buy and answers yes.
	/// </summary>
	private static void BuyOven()
	{
		Do("send GameManager OnTapOven");
		Do("send ShuturyokuPanel OnBuyMachine");
		Answer(true);
	}

	[Fact]
	public void UpgradingTheOvenChargesItsPriceAndRaisesItsLevel()
	{
		// The level-1 oven costs 500, so 100000 becomes 99500. At level 2 the tray holds six
		// breads instead of four.
		LaunchWith(100000, 1);
		Do("send GameManager OnTapOven");
		ShuturyokuPanel panel = Get<ShuturyokuPanel>();
		Assert.Equal("Lv1", panel.tittleLavel_oven.text);
		Assert.Equal("500", panel.machinePriceLabel_Oven.text);
		Assert.Equal("Oven/item_oven01", panel.NextObjOven.mainTexture.name);

		Do("send ShuturyokuPanel OnBuyMachine");
		Assert.True(Shown("PopUpMenu/OBJ_BuyItem"));
		Assert.Equal("500", Game.menu.itemKakaku.text);
		Answer(true);

		Assert.Equal(2, Saved<int>("machinelevelOVEN"));
		Assert.Equal(99500, Saved<int>("totalCoins"));
		Assert.Equal(99500, Game.totalCoins);
		Assert.Equal("Oven/item_oven01", Game.machineSprite[0].mainTexture.name);
		Assert.Equal(6, Game.kaishu.kaishuNum);

		// After 1.1 s the panel closes, leaving an Items info popup with no yes button and no
		// price.
		Run(1.1f);
		Assert.False(Shown("ShuturyokuPanel"));
		Assert.Equal("Items", Game.menu.info_tittle.text);
		Assert.False(Shown("PopUpMenu/animBtnYes"));
		Assert.DoesNotContain("itemKakaku", UnityEngine.Engine.Screen());
	}

	[Fact]
	public void WithTooFewCoinsTheMachineIsNotBought()
	{
		LaunchWith(100, 1);
		BuyOven();

		Assert.Equal("Not enough coins", Game.menu.info_tittle.text);
		Assert.Equal("You do not have enough coins.", Game.menu.info_message.text);
		Assert.Equal(1, Saved<int>("machinelevelOVEN"));
		Assert.Equal(100, Saved<int>("totalCoins"));
	}

	[Theory]
	[InlineData(5, 1, true)]
	[InlineData(6, 2, false)]
	[InlineData(9, 2, true)]
	[InlineData(12, 3, true)]
	public void OvenLevelsTwoSixTenAndThirteenUnlockSubItems(int ovenLevel, int slot, bool unlocks)
	{
		LaunchWith(100000, ovenLevel);
		Assert.False(Saved<bool[]>("subItemLockedONDO")[slot]);
		BuyOven();

		foreach (string machine in new[] { "ONDO", "SEKIGAISEN", "SHUTURYOKU" })
		{
			bool[] unlocked = Saved<bool[]>("subItemLocked" + machine);
			Assert.Equal(unlocks, unlocked[slot] && unlocked[slot + 4] && unlocked[slot + 8]);
		}
		ShuturyokuPanel panel = Get<ShuturyokuPanel>();
		Assert.Equal(ovenLevel == 12, panel.tittleLavel_oven.text == "MAX");
		Assert.Equal(ovenLevel != 12, panel.machiePriceTag_Oven.activeSelf);
	}

	[Fact]
	public void AfterAMaxedMachineTheNextOneShowsItsPrice()
	{
		Launch();
		// With ONDO maxed its price tag is hidden. The next machine opened still shows its own tag
		// and its 300 price.
		Save(13, "machinelevelONDO");
		Relaunch();
		Do("send GameManager OnTapOndo");
		ShuturyokuPanel panel = Get<ShuturyokuPanel>();
		Assert.False(panel.machiePriceTag.activeSelf);
		Do("send ShuturyokuPanel HideNormal");
		Run(1.1f);

		Do("send GameManager OnTapSekigaisen");
		Assert.True(Shown("ShuturyokuPanel/OthersOBJ/machiePriceTag"));
		Assert.Equal("300", panel.machinePriceLabel.text);
	}

	[Fact]
	public void BuyingAnUnlockedSubItemMarksItBought()
	{
		LaunchWith(100000, 1);
		Do("send GameManager OnTapOndo");
		ShuturyokuPanel panel = Get<ShuturyokuPanel>();
		Assert.Equal("Thermostat", panel.tittleLable_1.text);
		Assert.Equal("200", panel.priceLabel[0].text);
		Assert.True(panel.subItemsHatena[1].activeSelf);
		Assert.Equal(UnityEngine.Color.black, panel.subItems[1].color);

		// Slot 1 is still locked, shown black with a question mark, so buying it opens no popup.
		// Slot 0 costs 200, leaving 99800.
		Do("send ShuturyokuPanel/subItemButtons/1 OnBuy");
		Assert.False(Shown("PopUpMenu"));
		Do("send ShuturyokuPanel/subItemButtons/0 OnBuy");
		Answer(true);

		Assert.True(Saved<bool[]>("subItemEnabledONDO")[0]);
		Assert.True(panel.subItemsAlreadyBuyed[0].activeSelf);
		Assert.Equal(99800, Saved<int>("totalCoins"));
		Assert.Equal(4, Game.data.GetShutugenKeisuu());
	}
}
