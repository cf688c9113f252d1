using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game: dotnet run --project host [--seed N] [--language NAME] [--prefs FILE].
/// Reads one command a line from standard input; typed at a terminal, frames keep running in real
/// time between commands.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		int seed = 0;
		SystemLanguage language = SystemLanguage.English;
		string prefs = "host.prefs";
		for(int i = 0; i + 1 < args.Length; i += 2) {
			switch(args[i]) {
				case "--seed": seed = int.Parse(args[i + 1]); break;
				case "--language": language = Enum.Parse<SystemLanguage>(args[i + 1], true); break;
				case "--prefs": prefs = args[i + 1]; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		var game = new Game(Console.Out, seed, language, prefs);
		game.Wait(Engine.FrameStep);
		if(Console.IsInputRedirected) {
			string line;
			while(!game.Ended && (line = Console.ReadLine()) != null) {
				game.Run(line);
			}
			return 0;
		}
		var lines = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while((line = Console.ReadLine()) != null) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		while(!game.Ended && !lines.IsCompleted) {
			if(lines.TryTake(out string line, (int)(Engine.FrameStep * 1000))) {
				game.Run(line);
			} else {
				game.Wait(Engine.FrameStep);
			}
		}
		return 0;
	}
}
