/*
 * Tests of starting the game. They check the title's first load, which seeds the save, and the
 * main screen on a fresh save. They also check reading saved values on relaunch, Japanese texts
 * under a Japanese LANG, and how unknown commands are reported.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartLoadSeedsTheSaveAndTheNextGoesStraightToMain()
	{
		// The title is loaded by hand rather than through Launch, so the start label can be seen
		// appearing after 1 s.
		Engine.LoadScene("Title");
		Engine.Frame();
		Assert.False(Shown("Loading/startLabel"));
		Run(1f);
		Assert.True(Shown("Loading/startLabel"));
		// The first load stays on the title and writes the initial save: 48 locked characters,
		// every machine at level 1, no coins, and an isNewComer tag.
		Do("send Loading StartLoad");

		Assert.Equal("Title", Engine.ActiveScene);
		Assert.False(Shown("Loading/startLabel"));
		bool[] charaUnlocked = Saved<bool[]>("charaUnlocked");
		Assert.Equal(48, charaUnlocked.Length);
		Assert.DoesNotContain(true, charaUnlocked);
		foreach (string machine in new[] { "OVEN", "ONDO", "SHUTURYOKU", "SEKIGAISEN" })
		{
			Assert.Equal(1, Saved<int>("machinelevel" + machine));
		}
		Assert.Equal(0, Saved<int>("totalCoins"));
		Assert.True(ES2.Exists(DataManager.filename + "?tag=isNewComer"));

		// Once the save exists, the load goes straight to Main.
		Engine.LoadScene("Title");
		Engine.Frame();
		Do("send Loading StartLoad");
		Assert.Equal("Main", Engine.ActiveScene);
	}

	[Fact]
	public void MainStartsOnAFreshSave()
	{
		Launch();

		Assert.Equal("Main", Engine.ActiveScene);
		string screen = Engine.Screen();
		Assert.Contains("GameManager/coinLabel: 0\n", screen);
		Assert.Contains("GameManager/rubyLabel: 0\n", screen);
		Assert.Contains("GameManager/collectionpercentLabel: 0%\n", screen);
		Assert.Contains("GameManager/firstBakeBtn: firstBakeBtn", screen);
		Assert.Contains("GameManager/machineSprite/0: [Oven/item_oven00]", screen);
		Assert.True(ADGUnitySDK.isBannerShown);
		Assert.Contains("Review prompt asked: Enjoying the game? / Please rate the game.", log.ToString());
		Assert.Contains("Tapjoy set up", log.ToString());
	}

	[Fact]
	public void RelaunchReadsTheSavedValues()
	{
		Launch();
		Save(1234, "totalCoins");
		Save(7, "totalRubies");
		Save(true, "isFirstBaked");

		Relaunch();

		Assert.Equal("1234", Game.coinLabel.text);
		Assert.Equal("7", Game.rubyLabel.text);
		Assert.False(Shown("GameManager/firstBakeBtn"));
	}

	[Fact]
	public void JapaneseSystemUsesJapaneseTextsAndLogo()
	{
		// Setting LANG before the title loads switches the texts and the logo. Each test's
		// constructor sets it back to en_US.
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		Engine.LoadScene("Title");
		Engine.Frame();
		Assert.Equal("logo_jp", Get<Loading>().logo.mainTexture.name);

		Launch();
		Assert.Equal("やき上がり!", Game.doneEffect.Text);
		Assert.Contains("Review prompt asked: ゲームはたのしんでいますか？", log.ToString());
	}

	[Fact]
	public void UnknownObjectOrMethodIsReportedAndTheGameGoesOn()
	{
		Launch();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to read the command reports, and is restored in finally.
		Console.SetOut(output);
		try
		{
			Do("send NoSuchThing Start");
			Do("send GameManager NoSuchMethod");
		}
		finally
		{
			Console.SetOut(console);
		}

		// Carriage returns are removed so the check holds with either line ending.
		Assert.Equal("No object named NoSuchThing\nGameManager has no method NoSuchMethod\n", output.ToString().Replace("\r", string.Empty));
		// The game still handles commands after the two errors.
		Do("send GameManager OnTapOven");
		Assert.True(Shown("ShuturyokuPanel"));
	}
}
