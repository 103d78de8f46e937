using UnityEngine;
using Xunit;

public class CollectionTests : GameTest
{
	private static void Tap(string item, bool isDragged)
	{
		Do("send " + item + " OnPress true");
		if (isDragged)
		{
			Do("drag " + item + " 5 0");
		}
		Do("release " + item);
	}

	[Fact]
	public void TheBookShowsItsPagesAndEachCharactersPage()
	{
		Launch();
		Do("pick GameManager/debugPop 次のレアを出現したことに");
		Do("send GameManager OnTap_Collection");

		CollectionMenu book = Get<CollectionMenu>();
		string screen = Engine.Screen();
		Assert.True(Shown("CollectionMenu"));
		Assert.False(Game.plusCoinBtn.enabled);
		Assert.Contains("ScrollPageManager/Page1/1: Bread Friend 1 | chara00\n", screen);
		Assert.Contains("ScrollPageManager/Page1/2: ????? | chara01 (black)\n", screen);
		Assert.Equal("2%", book.percentLabel.text);

		Do("send ScrollPageManager OnPrev");
		Assert.False(Shown("ScrollPageManager/prevButton"));
		Do("send ScrollPageManager OnNext");
		Assert.Equal("12/48", book.pageLabel.text);
		Assert.Equal("indicator_on", Get<ScrollPageManager>().pageIndicator[1].spriteName);
		Assert.True(Shown("ScrollPageManager/prevButton"));
		for (int i = 0; i < 7; i++)
		{
			Do("send ScrollPageManager OnNext");
		}
		Assert.Equal("48/48", book.pageLabel.text);
		Assert.False(Shown("ScrollPageManager/nextButton"));

		PopUpMenu popup = Game.menu;
		Tap("ScrollPageManager/Page8/48", true);
		Assert.False(Shown("PopUpMenu"));

		Tap("ScrollPageManager/Page8/48", false);
		Assert.True(Shown("PopUpMenu/OBJ_Chara"));
		Assert.Equal("????????", popup.nameLabel.text);
		Assert.Equal(UnityEngine.Color.black, popup.discSprite.color);
		Assert.Equal("Bread_Mosaic/bread_fail47", popup.discSprite.mainTexture.name);
		Do("send PopUpMenu OnNo");
		Run(1.1f);

		Tap("ScrollPageManager/Page1/1", false);
		Assert.Equal("Bread Friend 1", popup.nameLabel.text);
		Assert.Equal("Bread friend number 1.", popup.discLabel.text);
		Assert.Equal(UnityEngine.Color.white, popup.discSprite.color);
		Run(1.1f);
		Assert.True(Shown("PopUpMenu/AnimBtnTweet"));
		Do("send PopUpMenu OnTweetCollection");
		Assert.True(Shown("TweetPanel"));
		Assert.Equal(3, Get<TweetPanel>().tweetJyoukyou);

		Do("send GameManager OnTap_Collection");
		Assert.False(Shown("CollectionMenu"));
		Assert.True(Game.plusCoinBtn.enabled);
	}
}
