using System;
using System.IO;

public static class Program
{
	// dotnet run --project player -- --data DIR [SCRIPT]
	public static int Main(string[] args)
	{
		string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "playerdata");
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
				dataPath = Path.GetFullPath(args[++i]);
			else
				input = new StreamReader(args[i]);
		}
		GamePlayer player = new GamePlayer(dataPath);
		string line;
		while (!player.Quitted && (line = input.ReadLine()) != null)
			Console.Write(player.Do(line));
		if (!player.Quitted)
			Console.Write(player.Do("quit"));
		return 0;
	}
}
