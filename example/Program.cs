// The text host: builds what the game keeps across scenes, loads the first scene (default
// "LoadingPage") and runs the engine's frames on the commands read from standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Start(args.Length > 0 ? args[0] : "LoadingPage");
		Host.Execute("wait 0.1");
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Execute(line)) break;
		return 0;
	}
}
