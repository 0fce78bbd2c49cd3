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

	public string Do(params string[] lines)
	{
		string output = "";
		foreach (string line in lines)
			output += Player.Do(line);
		return output;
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
