using System;
using System.IO;

/// <summary>
/// Starts the game: `dotnet run --project example [-- --debug] [--prefs FILE]`, then one command a
/// line on standard input until its end (see README.md).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		bool debug = Array.IndexOf(args, "--debug") >= 0;
		int prefsAt = Array.IndexOf(args, "--prefs");
		string prefs = prefsAt >= 0 && prefsAt + 1 < args.Length
			? args[prefsAt + 1]
			: Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		GameHost host = new GameHost(Console.Out, prefs, debug);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			host.run(line);
		}
	}
}
