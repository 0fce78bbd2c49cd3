using System;
using System.IO;

public static class Program
{
	// dotnet run --project player -- --data DIR [--server DIR] [SCRIPT]
	public static int Main(string[] args)
	{
		string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "playerdata");
		string serverPath = null;	// 게임 서버 대신 이 컴퓨터의 폴더 (stubs/server)
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
				dataPath = Path.GetFullPath(args[++i]);
			else if (args[i] == "--server" && i + 1 < args.Length)
				serverPath = Path.GetFullPath(args[++i]);
			else
				input = new StreamReader(args[i]);
		}
		GamePlayer player = new GamePlayer(dataPath, serverPath, Environment.TickCount);	// 유니티처럼 시작마다 다른 난수
		string line;
		while (!player.Quitted && (line = input.ReadLine()) != null)
			Console.Write(player.Do(line));
		if (!player.Quitted)
			Console.Write(player.Do("quit"));
		return 0;
	}
}
