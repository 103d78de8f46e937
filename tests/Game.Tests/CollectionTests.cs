/*
 * Walks the collection book, unlocking one character first through the debug menu. It checks the
 * page labels and the indicator, prev and next buttons at both ends, and drags that open nothing.
 * It then checks the popup for a locked and an unlocked character, the tweet button, and closing
 * the book with a second tap.
 */
using UnityEngine;
using Xunit;

public class CollectionTests : GameTest
{
	/// <summary>
	/// A tap is a press followed by a release on the same item.
	/// </summary>
	private static void Tap(string item)
	{
		Do("send " + item + " OnPress true");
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
		// Six items sit on each page, so the first page reads 6/48. With one of 48 characters
		// unlocked, about 2.08%, the label shows 2%.
		Assert.Contains("ScrollPageManager/center/Page1/1: Bread Friend 1 | chara00\n", screen);
		Assert.Contains("ScrollPageManager/center/Page1/2: ????? | chara01 (black)\n", screen);
		Assert.Equal("2%", book.percentLabel.text);
		Assert.Equal("6/48", book.pageLabel.text);
		Assert.Equal("indicator_on", Get<ScrollPageManager>().pageIndicator[0].spriteName);

		// On the first page, going back does nothing and the prev button stays hidden.
		Do("send ScrollPageManager OnPrev");
		Assert.False(Shown("ScrollPageManager/prevButton"));
		Do("send ScrollPageManager OnNext");
		Assert.Equal("12/48", book.pageLabel.text);
		Assert.Equal("indicator_on", Get<ScrollPageManager>().pageIndicator[1].spriteName);
		Assert.True(Shown("ScrollPageManager/prevButton"));
		// Seven more steps from page 2 reach page 8, the last, where the next button is hidden.
		for (int i = 0; i < 7; i++)
		{
			Do("send ScrollPageManager OnNext");
		}
		Assert.Equal("48/48", book.pageLabel.text);
		Assert.False(Shown("ScrollPageManager/nextButton"));

		PopUpMenu popup = Game.menu;
		// Each drag on an item is a new touch: it hides the page buttons until its release, and
		// opens no page.
		for (int i = 0; i < 2; i++)
		{
			Do("drag ScrollPageManager/Page8/48 5 0");
			Assert.False(Shown("ScrollPageManager/prevButton"));
			Do("release ScrollPageManager/Page8/48");
			Assert.True(Shown("ScrollPageManager/prevButton"));
		}
		Assert.False(Shown("PopUpMenu"));

		// Item 48 is still locked, so its name is masked and its sprite is drawn black.
		Tap("ScrollPageManager/Page8/48");
		Assert.True(Shown("PopUpMenu/OBJ_Chara"));
		Assert.Equal("????????", popup.nameLabel.text);
		Assert.Equal(UnityEngine.Color.black, popup.discSprite.color);
		Assert.Equal("Bread_Mosaic/bread_fail47", popup.discSprite.mainTexture.name);
		Answer(false);

		Tap("ScrollPageManager/Page1/1");
		Assert.Equal("Bread Friend 1", popup.nameLabel.text);
		Assert.Equal("Bread friend number 1.", popup.discLabel.text);
		Assert.Equal(UnityEngine.Color.white, popup.discSprite.color);
		// The 1.1 s lets the tweet button appear before it is checked.
		Run(1.1f);
		Assert.True(Shown("PopUpMenu/AnimBtnTweet"));
		Do("send PopUpMenu OnTweetCollection");
		Assert.True(Shown("TweetPanel"));
		Assert.Equal(3, Get<TweetPanel>().tweetJyoukyou);

		// A second tap on the collection button closes the book and enables the plus-coin button
		// again.
		Do("send GameManager OnTap_Collection");
		Assert.False(Shown("CollectionMenu"));
		Assert.True(Game.plusCoinBtn.enabled);
	}
}
