using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is global, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// A unique file per test instance keeps stored preferences from leaking between tests.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "skyjumper-test-" + Guid.NewGuid() + ".txt");

	protected SceneTest()
	{
		EngineHost.Reset();
		EngineHost.PlayerPrefsPath = prefs;
	}

	public void Dispose()
	{
		// Any log line starting with "Exception" fails the test, even when its own assertions
		// passed.
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
		File.Delete(prefs);
	}

	protected static void Run(params string[] commands)
	{
		// A non-null result from Program.Run counts as a failed command.
		foreach (string command in commands) Assert.Null(Program.Run(command));
	}

	protected static void LoadGame()
	{
		GameScene.Load();
		EngineHost.Step(1);
	}

	protected static void StartRun()
	{
		LoadGame();
		Run("tap MainMenu_Start");
	}

	protected static WidgetsGUI LoadWidgets()
	{
		WidgetsScene.Load();
		EngineHost.Step(1);
		return EngineHost.FindAll<WidgetsGUI>()[0];
	}

	protected static Vector3 Car { get { return Player.Instance.transform.position; } }

	protected static List<T> Active<T>() where T : GameElement
	{
		return EngineHost.FindAll<T>().FindAll(e => e.isActive);
	}
}
