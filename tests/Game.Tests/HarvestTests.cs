/*
 * Tests of harvesting a baked tray by dragging. Each drag on MyDragDropItem drops a further step
 * of breads. Normal breads pay coins, while rares pause time for a reveal, unlock their character
 * and offer a double-up. They also cover resuming a harvest after relaunch and the ending once
 * every character is unlocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HarvestTests : GameTest
{
	private static int BreadsOnTray()
	{
		// Breads that have dropped stay active, so they are excluded here.
		return Get<BreadManager>().breads.Count(b => b.gameObject.activeSelf && !b.isDropped);
	}

	/// <summary>
	/// Three drags of 300, -400 and 2000 drop the whole tray, and the 1 s run lets the last drops
	/// land.
	/// </summary>
	private static void ShakeAll()
	{
		Do("drag MyDragDropItem 300 0");
		Do("drag MyDragDropItem -400 0");
		Do("drag MyDragDropItem 2000 0");
		Run(1f);
	}

	/// <summary>Waits out a rare's reveal, declines its double-up and taps it closed.</summary>
	private static void CloseReveal()
	{
		// The reveal takes 7.5 s before the double-up question comes up.
		Run(7.5f);
		Answer(false);
		Do("send ShowRareManager OnTapped");
		Run(1f);
	}

	[Fact]
	public void ShakingDropsTheBreadsForCoinsAndTheFirstHarvestShowsTheMachineTutorial()
	{
		Launch();
		FirstBake();
		Assert.DoesNotContain(true, Saved<bool[]>("data_isRare"));

		// A first drag of 300 drops one bread, so the total equals one of the normal rewards.
		Do("drag MyDragDropItem 300 0");
		Run(1f);
		Assert.Contains(Game.totalCoins, Game.coinReward_Normal);
		Assert.Equal(Game.totalCoins, Saved<int>("totalCoins"));
		Assert.Equal(Game.totalCoins.ToString(), Game.coinLabel.text);

		Do("drag MyDragDropItem -400 0");
		Do("drag MyDragDropItem 2000 0");
		Run(1f);
		// Four normal breads together pay between 360 and 440.
		Assert.InRange(Game.totalCoins, 4 * 90, 4 * 110);
		Assert.Equal(Game.totalCoins, Saved<int>("totalCoins"));
		Assert.False(Game.isShukakuMode);
		Assert.False(Saved<bool>("isShukakuEnabled"));
		Assert.True(Saved<bool>("isShukakued"));
		Assert.True(Saved<bool>("isFirstBaked"));
		Assert.True(Shown("BreadManager/bakeBtn"));

		// The tutor comes up 1.1 s after the harvest. Each Hide steps to the next of Tutor_1 to
		// Tutor_3, and the fourth closes it.
		Run(1.1f);
		TotorPanel tutor = Get<TotorPanel>();
		Assert.Equal("Upgrade the oven to bake more breads.", tutor.message.text);
		for (int step = 1; step <= 3; step++)
		{
			Do("send TotorPanel Hide");
			Assert.Equal(Localization.Get("Tutor_" + step), tutor.message.text);
		}
		Do("send TotorPanel Hide");
		Run(1.1f);
		Assert.False(Shown("TotorPanel"));
	}

	[Fact]
	public void OutsideHarvestModeADragDoesNothing()
	{
		Launch();
		Do("drag MyDragDropItem 300 0");
		// Outside harvest mode the drag is not even counted.
		Assert.Equal(0f, Game.dragDrop.moveAmount);
	}

	[Theory]
	[InlineData(1, new[] { 3, 1, 0 })]
	[InlineData(3, new[] { 7, 5, 1, 0 })]
	public void DropsComeInStepsThatGrowWithTheOven(int ovenLevel, int[] leftAfterEachShake)
	{
		Launch();
		Save(ovenLevel, "machinelevelOVEN");
		Relaunch();
		FirstBake();

		int[] moves = { 300, -400, 1400, 400 };
		for (int i = 0; i < leftAfterEachShake.Length; i++)
		{
			Do("drag MyDragDropItem " + moves[i] + " 0");
			Assert.Equal(leftAfterEachShake[i], BreadsOnTray());
		}
	}

	[Theory]
	[InlineData("no", 0)]
	[InlineData("won", 2)]
	[InlineData("lost", 3)]
	public void ARareIsUnlockedRevealedAndPaidAfterTheDoubleUp(string doubleUp, int diceSeed)
	{
		Launch();
		// The drag drops a rare, which stops time (timeScale 0). It saves the character unlock at
		// once, before any reward is paid.
		QuickBake(true);
		Do("drag MyDragDropItem 300 0");
		Run(1f);

		DropBread rare = Get<BreadManager>().breads.First(b => b.isKaishued);
		Assert.True(Shown("ShowRareManager"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Saved<bool[]>("charaUnlocked")[rare.id]);
		Assert.Equal("2%", Game.collectionpercentLabel.text);

		Run(7.5f);
		Assert.True(Shown("PopUpMenu/OBJ_Double"));
		int multiple = 1;
		if (doubleUp == "no")
		{
			Answer(false);
		}
		else
		{
			Answer(true);
			// The seed is set just before the post so the dice are fixed: seed 2 rolls an even
			// sum, a win, and seed 3 an odd sum, a loss.
			UnityEngine.Random.InitState(diceSeed);
			Do("send TweetPanel OnPost");
			Run(2.5f);
			DiceManager dice = Get<DiceManager>();
			// Each die sprite name holds its face after its first four characters.
			int sum = int.Parse(dice.dice1.spriteName.Substring(4)) + int.Parse(dice.dice2.spriteName.Substring(4));
			Assert.Equal(doubleUp == "won", sum % 2 == 0);
			Assert.Equal(doubleUp == "lost", Shown("GameManager/missed"));
			multiple = doubleUp == "won" ? 2 : 1;
			Do("send DoubleUp OnTapped");
		}
		// Two taps close the reveal, after which time runs again and the reward times the multiple
		// is paid.
		Do("send ShowRareManager OnTapped");
		Do("send ShowRareManager OnTapped");

		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Game.coinReward[rare.id] * multiple, Game.totalCoins);
		Assert.Equal(Game.totalCoins, Saved<int>("totalCoins"));
		Assert.True(Shown("GameManager/rareBread"));
	}

	[Fact]
	public void TwoRaresLandingTogetherAreEachRevealedAndPaid()
	{
		Launch();
		QuickBake(true);
		Do("drag MyDragDropItem 300 0");
		Run(1f);
		CloseReveal();
		int coins = Game.totalCoins;

		DropBread[] before = Get<BreadManager>().breads.Where(b => b.isDropped).ToArray();
		// The -400 drag drops two rares together. After 1 s only one is revealed, and the second
		// only once the first is closed, each paid in turn.
		Do("drag MyDragDropItem -400 0");
		DropBread[] two = Get<BreadManager>().breads.Where(b => b.isDropped && !before.Contains(b)).ToArray();
		Assert.Equal(2, two.Length);
		Run(1f);
		Assert.Equal(1, two.Count(b => b.isKaishued));
		CloseReveal();
		Assert.True(Shown("ShowRareManager"));
		Assert.All(two, b => Assert.True(b.isKaishued));
		CloseReveal();

		Assert.Equal(coins + Game.coinReward[two[0].id] + Game.coinReward[two[1].id], Game.totalCoins);
		Assert.All(two, b => Assert.True(Saved<bool[]>("charaUnlocked")[b.id]));
	}

	[Fact]
	public void AHarvestInProgressComesBackWithoutTheBreadsCollectedAndItsDragDistance()
	{
		Launch();
		FirstBake();
		Do("drag MyDragDropItem 300 0");
		Run(1f);

		// The relaunch keeps harvest mode, the three breads left and the 300 already dragged.
		Relaunch();
		Assert.True(Game.isShukakuMode);
		Assert.Equal(3, BreadsOnTray());
		Assert.Equal(300f, Game.dragDrop.moveAmount);

		// The harvest ends with the second step, without the drop-all; the next one counts its
		// drag from zero, so its first drag drops one bread and a small second one none.
		Do("drag MyDragDropItem -400 0");
		Do("drag MyDragDropItem 300 0");
		Run(1f);
		QuickBake(false);
		// A 250 drag on the new tray drops one of four; the following 50 drops none.
		Do("drag MyDragDropItem 250 0");
		Assert.Equal(3, BreadsOnTray());
		Do("drag MyDragDropItem 50 0");
		Assert.Equal(3, BreadsOnTray());
	}

	[Fact]
	public void AHarvestWithEveryCharacterUnlockedEndsTheGame()
	{
		Launch();
		FirstBake();
		ShakeAll();
		// Every character is unlocked, then an all-rare tray is harvested. The loop closes each
		// reveal as it comes.
		Do("pick GameManager/debugPop 全コンプ");
		QuickBake(true);
		foreach (int move in new[] { 300, -400, 2000 })
		{
			Do("drag MyDragDropItem " + move + " 0");
			Run(1f);
			while (Shown("ShowRareManager"))
			{
				CloseReveal();
			}
		}
		Run(1.1f);

		// The ending shows and the banner is hidden.
		Assert.True(Shown("EndingEffect"));
		Assert.Equal("You collected every bread friend!", Get<EndingEffect>().message.text);
		Assert.False(ADGUnitySDK.isBannerShown);
	}
}
