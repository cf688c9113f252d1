using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host, as a command file would, and keeps what it printed.</summary>
public class Play {
	readonly StringWriter output = new StringWriter();
	public readonly Game game;

	public Play(int seed = 0, SystemLanguage language = SystemLanguage.English, string prefs = null) {
		game = new Game(output, seed, language, prefs);
		game.Wait(Engine.FrameStep);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] commands) {
		int start = output.GetStringBuilder().Length;
		foreach(string command in commands) {
			Assert.True(game.Run(command), command + "\n" + output);
		}
		return output.ToString().Substring(start);
	}

	public string Output { get { return output.ToString(); } }

	/// <summary>Taps Play once the menu has slid in, then sends the game manager to the stage, as
	/// its own NextLevel does, and waits until the stage is shown.</summary>
	public string StartStage(int stage) {
		Run("wait 3", "tap Play");
		if(stage > 0) {
			game.scene.gameMananger.NextLevel(stage);
		}
		return Run("wait 3.2");
	}

	public static int Count(string text, string part) {
		return text.Split('\n').Count(line => line.Contains(part));
	}
}
