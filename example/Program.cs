/// The host's part: builds the Main scene, loads it, and plays it from typed commands, one a line,
/// printing after each what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	const string Commands = "commands: play, tap, hold, release, pause, replay, mute, wait SECONDS";

	public static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(Run(line) ? Status() : Commands);
		}
	}

	/// <summary>
	/// A 480x800 screen; Main is registered, loaded and woken by its first frame.
	/// </summary>
	public static void Start() {
		Screen.width = 480;
		Screen.height = 800;
		Host.Register("Main", MainScene.Build);
		Host.Load("Main");
		Host.Step(1f / 60);
	}

	/// <summary>
	/// Runs one command, then its frames of 1/60 s: one, or as many as wait asks for. False when the
	/// command is unknown.
	/// </summary>
	public static bool Run(string command) {
		string[] words = command.Trim().Split(' ');
		float seconds = 1f / 60;
		switch (words[0]) {
			case "play":
				Host.Find<InputAggregator>().StartGame = true;
				break;
			case "tap":
				Input.Press(0);
				break;
			case "hold":
				Input.Press(1);
				break;
			case "release":
				Input.Release(1);
				break;
			case "pause":
				Host.Find<GameManager>().SetPause();
				break;
			case "replay":
				Host.Find<GameManager>().Replay();
				break;
			case "mute":
				Host.Find<Setting>().Mute();
				break;
			case "wait":
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
					return false;
				}
				break;
			default:
				return false;
		}
		for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0; i--) {
			Host.Step(1f / 60);
		}
		return true;
	}

	public static string Status() {
		GameManager game = Host.Find<GameManager>();
		ScoreManager score = Host.Find<ScoreManager>();
		PlayerMovement ship = Host.Find<PlayerMovement>();
		return string.Format("{0} | {1} | {2} | final {3} | {4} | title {5} | pause {6} | game over {7} | new record {8} | music {9} | scenery {10} | ship {11} {12} | red {13} | green {14}",
			score.scoreText.text, ship.slowMotionCountText.text, game.levelManager.levelUpText.text, score.scoreFinishText.text, score.highFinishText.text,
			OnOff(Host.Find<Player>().titleGO), OnOff(game.pauseGO), OnOff(game.GamoverBG), OnOff(score.newRecordGO), Host.Find<Setting>().m_bgm.mute ? "muted" : "on",
			Array.FindIndex(Host.Find<SceneTransition>().backgrounds, b => b.gameObject.activeSelf),
			ship.isOuterTrackCurrent ? "outer" : "inner", ship.transform.position, game.enemy1.transform.position, game.enemy2.transform.position);
	}

	static string OnOff(GameObject go) {
		return go.activeInHierarchy ? "on" : "off";
	}
}
