/*
 * Tests the tweet and Tapjoy features by launching the game, sending messages to named objects
 * with Do, advancing time with Run, and checking UI text, the log and saved values.
 * AtTheTweetQuestion relaunches a game in the middle of a bake so that two tests start at the
 * tweet prompt.
 */
using System;
using System.IO;
using Xunit;

public class TweetTests : GameTest
{
	[Fact]
	public void ATweetIsPostedWithTheGamesImageAndCounted()
	{
		Launch();
		Do("send GameManager OnTweetBtn");
		TweetPanel panel = Get<TweetPanel>();
		Assert.True(Shown("TweetPanel"));
		Assert.Contains(panel.input.value, new[] { Localization.Get("TextAutoTweet0"), Localization.Get("TextAutoTweet1"), Localization.Get("TextAutoTweet2") });
		Do("type TweetPanel/input Hello");
		// "Hello" has 5 characters, so the counter reads 5 over the input's limit.
		Assert.Equal("5/" + panel.input.characterLimit, panel.lastTextLabel.text);

		Do("send TweetPanel OnPost");
		// OnPost is sent twice here, but the count at the end of the test expects only one post
		// from this pair.
		Do("send TweetPanel OnPost");
		Assert.Equal("Posting, please wait.", Get<TweetPost>().label.text);
		Run(1f);

		Assert.Contains("-byte image: Hello" + panel.promoTextBeforURL, log.ToString());
		// No png files may be left in the directory once the post is done.
		Assert.Empty(Directory.GetFiles(dir, "*.png"));
		Assert.Equal("Tweeted", Game.menu.info_tittle.text);
		Assert.Equal(1, Saved<int>("TweetToday"));
		Assert.Equal(1, Game.tweetNum);

		Do("send GameManager OnTweetBtn");
		Do("send TweetPanel OnPost");
		Run(1f);
		Assert.Equal(2, log.ToString().Split("-byte image: ").Length - 1);
	}

	/// <summary>A later bake, magic declined, at the tweet question.</summary>
	private void AtTheTweetQuestion()
	{
		Launch();
		Save(true, "isFirstBaked");
		// The relaunch makes the game load with isFirstBaked set, so this bake counts as a later
		// one.
		Relaunch();
		Do("send GameManager StartBakeBtn");
		Run(1.1f);
		Answer(false);
		Answer(true);
	}

	[Theory]
	[InlineData("OnPost", 600f)]
	[InlineData("OnCancel", 1200f)]
	public void ATweetedBakeTakesHalfTheTime(string choice, float bakingTime)
	{
		AtTheTweetQuestion();
		Assert.Equal(1, Get<TweetPanel>().tweetJyoukyou);
		Do("send TweetPanel " + choice);
		Run(1f);

		Assert.Equal(bakingTime, Saved<float>("bakingTime"));
	}

	[Fact]
	public void AFailedSpeedTweetIsOfferedAgain()
	{
		AtTheTweetQuestion();
		Do("send TweetPanel OnPost");
		Run(0.1f);
		// This simulates the request failing partway through the post.
		Do("send TwitterManager requestDidFail timeout");
		Assert.Equal("Tweet failed", Game.menu.info_tittle.text);
		Run(1.1f);

		Do("send PopUpMenu Hide");
		Run(1.1f);
		Assert.False(Saved<bool>("isBaking"));
		Assert.True(Shown("TweetPanel"));
		Assert.Equal(1, Get<TweetPanel>().tweetJyoukyou);
		// The failed post leaves the daily count unchanged.
		Assert.Equal(0, Saved<int>("TweetToday"));
	}

	[Fact]
	public void ANewDayResetsTheTweetCount()
	{
		Launch();
		Save(3, "TweetToday");
		// Setting lastLoginDay to yesterday makes the relaunch treat today as a new day.
		Save(PSGameUtils.DateTimeToString(DateTime.Now.AddDays(-1)), "lastLoginDay");
		Relaunch();

		Assert.Equal(0, Game.tweetNum);
		Assert.Equal(0, Saved<int>("TweetToday"));
		Assert.True(PSGameUtils.IsSameDay(PSGameUtils.StringToDateTime(Saved<string>("lastLoginDay")), false));
	}

	[Fact]
	public void TapjoyPlacementsShowAndEarnedCurrencyIsAdded()
	{
		Launch();
		Do("send GameManager ShowTJVideoAd");
		Assert.Equal("Loading the video...", Get<TweetPost>().label.text);
		Assert.False(Shown("BreadManager/pvBtn"));
		Assert.Contains("contentDidAppearEvent: video_ad", log.ToString());

		UnityEngine.GameObject listener = Get<Prime31.TapjoyEventListener>().gameObject;
		// Toggling the listener off and on runs its OnDisable and OnEnable before the currency
		// events are sent.
		listener.SetActive(false);
		listener.SetActive(true);
		Do("send TapjoyManager currencyEarned 50");
		Assert.Equal(50, Game.totalCoins);
		Assert.Equal(50, Saved<int>("totalCoins"));
		Assert.Equal("You earned coins!", Get<TweetPost>().label.text);
		Assert.Contains("Tapjoy currency spent: 50", log.ToString());

		Do("send TapjoyManager requestDidFail Offer_Wall");
		Assert.Equal("The video could not be loaded.", Get<TweetPost>().label.text);
		// After 4 seconds the TweetPost panel must be hidden.
		Run(4f);
		Assert.False(Shown("TweetPost"));
	}
}
