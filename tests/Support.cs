using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in this process: scene 2 loaded, frames run by commands.
/// </summary>
public static class Game
{
	public static StringWriter output;

	/// <summary>A new start. fresh: with no saved data (a first start, tutorial included);
	/// otherwise with the saved data of the last start, as after a restart.</summary>
	public static GameHost start(bool fresh = true, bool tutorial = false, bool debug = false)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs");
		if (fresh && File.Exists(prefs))
		{
			File.Delete(prefs);
		}
		// A restart of the process: the game's once-per-process set-up runs again.
		typeof(GameController).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GameState.state = GameState.preState = GameState.State.Menu;
		GameController.enterMode = GameController.EnterMode.UI_MainMenu;
		UIController.hintList.Clear();
		output = new StringWriter();
		GameHost host = new GameHost(output, prefs, debug);
		if (fresh && !tutorial)
		{
			GameData.setFirstInGameToFalse();
		}
		return host;
	}

	/// <summary>Runs commands, one a line; an unknown one fails the test.</summary>
	public static void run(this GameHost host, string commands)
	{
		if (!host.run(commands))
		{
			throw new ArgumentException("unknown command in: " + commands);
		}
	}

	public static GameObject find(string name)
	{
		foreach (GameObject go in Host.SceneObjects())
		{
			if (go.name == name && go.activeInHierarchy)
			{
				return go;
			}
		}
		return null;
	}
}
