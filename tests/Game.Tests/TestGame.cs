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

	// serve: 게임 서버는 이 컴퓨터의 폴더, 플레이어의 --server 처럼: 데이터 폴더 안의 stubs/server 사본 (테스트가 바꿀 수 있다).
	public TestGame(string dataPath = null, bool serve = false)
	{
		// A fresh temp folder, unless a kept one is passed to restart on the same save.
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "knight-test-" + Guid.NewGuid().ToString("N"));
		ClearStatics(typeof(GLS).Assembly);
		ClearStatics(typeof(Host).Assembly);
		// This is an int, so ClearStatics does not reset it. The count would carry into the next
		// game.
		typeof(DownLoadDataTable).GetField("m_nDownLoadCompleteCount", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		Localization.language = "English";
		Player = new GamePlayer(DataPath, serve ? ServerCopy(DataPath) : null, 0);
	}

	// 게임 씬까지 간다.
	public static TestGame Started(string dataPath = null)
	{
		TestGame game = new TestGame(dataPath);
		game.Do("tick 600");
		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
		return game;
	}

	static string ServerCopy(string dataPath)
	{
		string server = Path.Combine(dataPath, "server"), stubs = Path.Combine(AppContext.BaseDirectory, "server");
		foreach (string file in Directory.GetFiles(stubs, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(server, Path.GetRelativePath(stubs, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			// Overwrite, so a kept data folder can take the copy again.
			File.Copy(file, copy, true);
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

	// 튜토리얼을 마친 플레이어의 게임 화면. serveTables: 게임 서버가 이 컴퓨터에 있다 (네트워크 검사 통과), 공지는 오늘 그만 보기.
	public static TestGame Played(bool serveTables = false)
	{
		TestGame game = new TestGame(null, serveTables);
		// One tick so ConfigData exists before it is changed ahead of the rest of the start.
		game.Do("tick");
		ConfigData config = GLS.Inst.ConfigData;
		config.TutorialStep = 100;
		config.QuestTutorial = config.WeaponTutorial = config.TreasureTutorial = true;
		// Notices are marked seen today, so no popup stops the start.
		config.CHECKNotice1 = config.CHECKNotice2 = Util.GetNowDate();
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
			// Static fields of an open generic type cannot be set.
			if (type.IsGenericTypeDefinition)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Constants and readonly fields are left as they are.
				if (field.IsLiteral || field.IsInitOnly)
					continue;
				// Handlers and this assembly's class-typed statics, the singletons, are nulled.
				// Bools are reset only in Host's assembly.
				if (typeof(Delegate).IsAssignableFrom(field.FieldType) || field.FieldType.Assembly == assembly && field.FieldType.IsClass)
					field.SetValue(null, null);
				else if (field.FieldType == typeof(bool) && assembly == typeof(Host).Assembly)
					field.SetValue(null, false);
			}
		}
	}
}
