/*
 * Tests of the bake flow, each driven through the game's commands and its save. They cover the
 * first 10 s bake filling the tray, and the magic and tweet questions asked before later bakes.
 * They also cover pause and resume, and restoring the countdown on relaunch. Rubies and tweet
 * counts are written to the save between a first launch and a relaunch, so the game reads them as
 * if they had been played.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BakeTests : GameTest
{
	/// <summary>
	/// Active breads are the ones still shown on the tray.
	/// </summary>
	private static int BreadsOnTray()
	{
		return Get<BreadManager>().breads.Count(b => b.gameObject.activeSelf);
	}

	/// <summary>A launch where the first bake is behind, so the bake button asks for magic.</summary>
	private void LaunchAfterFirstBake(int rubies, int tweetsToday)
	{
		// The first launch creates the save, the values are written over it, and the relaunch
		// reads them back. The last 1.1 s run lets the magic question show before the caller's
		// first check.
		Launch();
		Save(true, "isFirstBaked");
		Save(rubies, "totalRubies");
		Save(tweetsToday, "TweetToday");
		Relaunch();
		Do("send GameManager StartBakeBtn");
		Run(1.1f);
	}

	[Fact]
	public void FirstBakeCountsDownTenSecondsAndFillsTheTray()
	{
		Launch();
		Do("send GameManager StartBakeBtn");
		Assert.False(Shown("GameManager/firstBakeBtn"));

		// After 2.5 s of the 10 s bake, 7.5 s are left, and the label reads 8.
		Run(2.5f);
		Assert.Equal("Last:0min8 sec", Get<TimeManager>().timeLft.text);

		// That makes 12.5 s in all, well past the end of the bake.
		Run(10f);
		Assert.Equal("ALL DONE!", Game.doneEffect.label.text);
		Assert.True(Shown("GameManager/doneEffect"));
		Assert.Equal(4, Game.kaishu.kaishuNum);
		Assert.Equal(4, BreadsOnTray());
		Assert.True(Game.isShukakuMode);
		Assert.False(Saved<bool>("isBaking"));
		Assert.True(Saved<bool>("isShukakuEnabled"));
	}

	[Fact]
	public void WithFewRubiesMagicIsDisabledAndNoTweetBakesTwentyMinutes()
	{
		LaunchAfterFirstBake(1, 0);
		Assert.True(Shown("PopUpMenu/OBJ_Mahou"));
		// One ruby is too few for magic, which costs two, so the yes button is disabled, the popup
		// stays and the rubies are unchanged.
		Answer(true);
		Assert.Contains("PopUpMenu/animBtnYes: animBtnYes | (disabled)\n", Engine.Screen());
		Assert.True(Shown("PopUpMenu/OBJ_Mahou"));
		Assert.Equal(1, Saved<int>("totalRubies"));

		// Declining magic leads to the tweet question. Declining that too starts a 1200 s bake,
		// and after 1 s the label shows 19 minutes.
		Answer(false);
		Assert.True(Shown("PopUpMenu/OBJ_Tweet"));

		Answer(false);
		Run(1f);
		Assert.Equal(1200f, Saved<float>("bakingTime"));
		Assert.StartsWith("Last:19min", Get<TimeManager>().timeLft.text);
	}

	[Fact]
	public void MagicSpendsTwoRubiesAndPlaysThreeSecondsBeforeTheTweetQuestion()
	{
		LaunchAfterFirstBake(5, 0);
		Answer(true);
		// Five rubies less the two for magic leaves three.
		Assert.Equal(3, Saved<int>("totalRubies"));
		Assert.Equal(3, Game.totalRubies);
		Assert.True(Game.mahouParticle.isPlaying);
		Assert.False(Shown("PopUpMenu/OBJ_Tweet"));

		Run(3f);
		Assert.False(Game.mahouParticle.isPlaying);
		Assert.True(Shown("PopUpMenu/OBJ_Tweet"));
	}

	[Fact]
	public void FromTheFourthTweetOfTheDayTheBakeStartsWithoutAsking()
	{
		LaunchAfterFirstBake(0, 4);
		// With four tweets already saved for today, declining magic starts the bake at once.
		Answer(false);

		Assert.False(Shown("PopUpMenu/OBJ_Tweet"));
		Assert.True(Saved<bool>("isBaking"));
		Assert.Equal(1200f, Saved<float>("bakingTime"));
	}

	[Fact]
	public void PauseSchedulesTheNotificationAndResumeCancelsIt()
	{
		Launch();
		Do("send GameManager StartBakeBtn");
		// At 3.1 s into the 10 s bake, between 7 and 8 s remain at the pause.
		Run(3.1f);

		Do("pause");
		float left = Saved<float>("lastTimeToBake");
		Assert.InRange(left, 7f, 8f);
		// The notification is scheduled with the whole seconds left.
		Assert.Equal(new long[] { Mathf.FloorToInt(left) }, EtceteraAndroid.pendingNotifications);

		// While paused, the wait leaves the label unchanged.
		Do("wait 1");
		Assert.Contains("Last:0min" + Mathf.FloorToInt(left) + " sec", Engine.Screen());

		Do("resume");
		Assert.Empty(EtceteraAndroid.pendingNotifications);
		Assert.True(Get<TimeManager>().isBaking);
		// The second waited while paused is counted on resume, so the label drops by one.
		Assert.Contains("Last:0min" + (Mathf.FloorToInt(left) - 1) + " sec", Engine.Screen());
	}

	[Fact]
	public void RelaunchResumesTheCountdownFromTheSave()
	{
		Launch();
		Do("send GameManager StartBakeBtn");
		Run(3.1f);
		// The relaunch reads the running bake from the save and goes on with 7 s left.
		Relaunch();

		Assert.True(Get<TimeManager>().isBaking);
		Assert.Equal("Last:0min7 sec", Get<TimeManager>().timeLft.text);
		Run(9f);
		Assert.Equal(4, BreadsOnTray());
	}

	[Fact]
	public void RelaunchAfterTheTimeRanOutTakesTheBreadOutReadyToHarvest()
	{
		Launch();
		Do("send GameManager StartBakeBtn");
		Run(3.1f);
		Engine.Quit();
		// While the game is quit, the saved bake end is moved an hour into the past, so the next
		// launch finds the bake finished.
		Save(PSGameUtils.DateTimeToString(DateTime.Now.AddHours(-1)), "lastBakingEndTime");

		Launch();
		Assert.False(Get<TimeManager>().isBaking);
		Run(1.5f);
		Assert.Equal(4, BreadsOnTray());
		Assert.True(Game.isShukakuMode);
		Assert.True(Saved<bool>("isShukakuEnabled"));
	}
}
