using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the player does, on a fresh data folder (or a kept one), with the process-wide state of
// the previous test's game dropped: the game's singletons, and the handlers left on the stand-ins' static events.
public sealed class TestGame
{
	public readonly string DataPath;
	public readonly GamePlayer Player;

	public TestGame(string dataPath = null)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "knight-test-" + Guid.NewGuid().ToString("N"));
		ClearStatics(typeof(GLS).Assembly);
		ClearStatics(typeof(Host).Assembly);
		typeof(DownLoadDataTable).GetField("m_nDownLoadCompleteCount", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		Localization.language = "English";
		Player = new GamePlayer(DataPath);
	}

	// 게임 씬까지 간다.
	public static TestGame Started(string dataPath = null)
	{
		TestGame game = new TestGame(dataPath);
		game.Do("tick 600");
		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
		return game;
	}

	// 테이블 서버를 이 컴퓨터의 폴더로 돌린다: 첫 프레임 뒤, 버전 확인 전에.
	public string ServeTables()
	{
		string server = Path.Combine(DataPath, "server");
		Directory.CreateDirectory(server);
		File.WriteAllText(Path.Combine(server, "version_Info.txt"), "100");
		DataManager data = DataManager.GetClass();
		data.m_strDownVersionTableUrl = "file://" + server + "/version_Info.txt";
		for (int i = 0; i < data.downFileList.Length; i++)
		{
			File.Copy(Path.Combine(Host.ResourcesPath, "db", data.downFileList[i]), Path.Combine(server, data.downFileList[i]));
			data.m_strDownDataTableUrl[i] = "file://" + server + "/" + data.downFileList[i];
		}
		return server;
	}

	public string Do(params string[] lines)
	{
		string output = "";
		foreach (string line in lines)
			output += Player.Do(line);
		return output;
	}

	// 튜토리얼을 마친 플레이어의 게임 화면. serveTables: 테이블 서버가 이 컴퓨터에 있다 (네트워크 검사 통과).
	public static TestGame Played(bool serveTables = false)
	{
		TestGame game = new TestGame();
		game.Do("tick");
		ConfigData config = GLS.Inst.ConfigData;
		config.TutorialStep = 100;
		config.QuestTutorial = config.WeaponTutorial = config.TreasureTutorial = true;
		if (serveTables)
			game.ServeTables();
		game.Do("tick 600");
		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
		Assert.Equal(serveTables, !DataManager.GetClass().m_bDataTableDownLoadError);
		return game;
	}

	public TestGame Restart()
	{
		Do("quit");
		return Started(DataPath);
	}

	static void ClearStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (field.IsLiteral || field.IsInitOnly)
					continue;
				if (typeof(Delegate).IsAssignableFrom(field.FieldType) || field.FieldType.Assembly == assembly && field.FieldType.IsClass)
					field.SetValue(null, null);
				else if (field.FieldType == typeof(bool) && assembly == typeof(Host).Assembly)
					field.SetValue(null, false);
			}
		}
	}
}
