using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the example's scenes and commands, on its own empty save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Engine.Log = log;
		Prime31.TwitterEventListener.isTaking = false;
		UnityEngine.Random.InitState(1);
		Scenes.Register();
	}

	public void Dispose()
	{
		Engine.Reset();
		Engine.Log = Console.Out;
		if (Directory.Exists(dir))
		{
			Directory.Delete(dir, true);
		}
	}

	/// <summary>Starts on the title and goes to the main screen, through the intro on a first launch.</summary>
	protected void Launch()
	{
		Engine.LoadScene("Title");
		Run(1f);
		Do("send Loading StartLoad");
		if (Engine.ActiveScene == "Title")
		{
			Run(1.1f);
			Do("send Loading Load");
		}
		Engine.Frame();
	}

	protected void Relaunch()
	{
		Engine.Quit();
		Launch();
	}

	protected static void Do(string command)
	{
		Commands.Run(command);
	}

	protected static void Run(float seconds)
	{
		Engine.Run(seconds);
	}

	protected static T Get<T>() where T : Component
	{
		return Engine.Find(typeof(T).Name).GetComponent<T>();
	}

	protected static GameManager Game
	{
		get { return Get<GameManager>(); }
	}

	protected static T Saved<T>(string tag)
	{
		return ES2.Load<T>(DataManager.filename + "?tag=" + tag);
	}

	protected static void Save<T>(T value, string tag)
	{
		ES2.Save(value, DataManager.filename + "?tag=" + tag);
	}

	protected static bool Shown(string path)
	{
		GameObject go = Engine.Find(path);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>Taps yes or no once the popup's buttons are in, and lets it close.</summary>
	protected static void Answer(bool yes)
	{
		Run(1.1f);
		Do(yes ? "send PopUpMenu/animBtnYes OnClick" : "send PopUpMenu/animBtnNo OnClick");
		Run(1.1f);
	}

	/// <summary>A first bake of 10 s, taken out of the oven and ready to harvest.</summary>
	protected void FirstBake()
	{
		Do("send GameManager StartBakeBtn");
		Run(13f);
	}

	/// <summary>A debug bake of 2 s ("秒速焼き"), optionally all rare.</summary>
	protected void QuickBake(bool allRare)
	{
		Do(allRare ? "pick GameManager/debugPop 秒速焼き(100%レア）" : "pick GameManager/debugPop 秒速焼き");
		Run(5f);
	}
}
