using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's Main scene from its typed commands; the engine's state is static, so the tests
/// run one at a time, each on a fresh Main with nothing saved.
/// </summary>
static class Scene {

	/// <summary>
	/// Green starts on waypoint 8 rather than at random: from 13 it meets a ship that changes to the
	/// inner track at play.
	/// </summary>
	public static void Fresh() {
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Program.Start();
		Find<GameManager>().enemy2.SetRandomPos(8);
	}

	public static void Do(params string[] commands) {
		foreach (string command in commands) {
			Assert.True(Program.Run(command), command);
		}
	}

	public static string Output(params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Do(commands);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Find<T>() where T : Component {
		return Host.Find<T>();
	}

	public static int Score() {
		return int.Parse(Find<ScoreManager>().scoreText.text.Substring("SCORE: ".Length));
	}
}
