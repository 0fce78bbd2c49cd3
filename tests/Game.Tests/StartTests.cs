/*
 * Follows the start scene from the first tick to the game scene: tables, then notices, then the
 * save. Without serve there is no table server, so the bundled tables are used and no notice
 * stays. With serve, tables and notices come from a server copy inside the data path, which a test
 * may edit before ticking.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// 시작: 테이블, 공지, 저장 데이터를 거쳐 게임 화면까지.
public class StartTests
{
	const string Notice = "GUI Parent/UI Manager/StartSceneUI/NoticePopup/";

	[Fact]
	public void NewPlayerReachesTheGameScreenWithTheStartingGold()
	{
		TestGame game = TestGame.Started();

		// A new player begins with 1200 gold, shown as 1.2A, no gems or keys, and stage 1-1.
		Assert.Equal(1200, GameDataManager.instance._gold);
		string top = game.Do("show GUI Parent/UI Manager/GameSceneUI/TopBoard");
		Assert.Contains("GoldText \"1.2A\"", top);
		Assert.Contains("GemText \"0\"", top);
		Assert.Contains("KeyText \"0\"", top);
		Assert.Contains("StageText \"1-1\"", top);
	}

	[Fact]
	public void WithNoNetworkTheBundledTablesAreUsedAndTheNoticesGiveWay()
	{
		TestGame game = TestGame.Started();

		// With no server the download error flag is set, the bundled 50 quests load, there is one
		// notice texture slot per notice, and the resource version stays 0.
		Assert.True(DataManager.GetClass().m_bDataTableDownLoadError);
		Assert.Equal(50, GameData.Instance.mQuests.ToList().Count);
		Assert.Equal(GameData.Instance.mNotices.ToList().Count, DataManager.GetClass().m_NoticePopupTexture.Length);
		Assert.Null(Host.Find("GUI Parent/UI Manager/StartSceneUI/NoticePopup"));
		Assert.Equal(0, GLS.Inst.ConfigData.RESOURCEVer);
	}

	// 공지 이미지가 오면 나가기와 "오늘 그만 보기" 가 보이고, 그만 본 공지는 그날 다시 시작해도 나오지 않는다.
	[Fact]
	public void NoticesFromTheServerShowAndNotTodayKeepsOneAwayThatDay()
	{
		TestGame game = new TestGame(null, true);
		string notice = game.Do("tick 120", "show " + Notice);
		Assert.Contains("  ExitBtn\n", notice);
		Assert.Contains("  DayBtn\n", notice);
		// DayBtn hides the first notice for today and stores the date in CHECKNotice1, while Exit
		// on the second notice leaves CHECKNotice2 at 0.
		game.Do("click " + Notice + "DayBtn");
		Assert.Contains("  ExitBtn\n", game.Do("tick 2", "show " + Notice));		// 두 번째 공지
		game.Do("click " + Notice + "ExitBtn", "tick 600");
		Assert.Equal(Util.GetNowDate(), GLS.Inst.ConfigData.CHECKNotice1);
		Assert.Equal(0, GLS.Inst.ConfigData.CHECKNotice2);

		game.Do("quit");
		game = new TestGame(game.DataPath, true);
		game.Do("tick 120", "click " + Notice + "ExitBtn", "tick 600");	// 두 번째 공지 하나만
		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
	}

	[Fact]
	public void StartStepsRunInOrderTablesThenNoticesThenTheSave()
	{
		TestGame game = new TestGame();
		List<DataManager.UpdateType> steps = new List<DataManager.UpdateType>();
		for (int i = 0; i < 700; i++)	// 버전 확인의 10 초 시간 제한 뒤까지
		{
			game.Do("tick");
			DataManager.UpdateType step = DataManager.GetClass().m_nCurrentStartType;
			// Only changes of step are recorded, so the list shows order, not duration;
			// FacebookLogin appears both before and after Notice.
			if (steps.Count == 0 || steps[steps.Count - 1] != step)
				steps.Add(step);
		}

		Assert.Equal(new[] { DataManager.UpdateType.None, DataManager.UpdateType.VersionCheck, DataManager.UpdateType.DataParsing,
			DataManager.UpdateType.FacebookLogin, DataManager.UpdateType.Notice, DataManager.UpdateType.FacebookLogin }, steps);
		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
	}

	[Fact]
	public void TablesFromTheTableServerAreReadAndTheVersionRemembered()
	{
		TestGame game = new TestGame(null, true);
		string tables = Path.Combine(game.DataPath, "server", "data.example");
		File.WriteAllText(Path.Combine(tables, "notice_Info.txt"), "1|notice_01|event\n");		// 끝 줄바꿈
		string quests = Path.Combine(tables, "quest_Info.txt");
		// The notice table gets one row with a trailing newline, and quest 1's gold fields become
		// NULL. This checks that a blank last line adds no notice and that NULL reads as 0.
		File.WriteAllText(quests, File.ReadAllText(quests).Replace("1|10|1|10|0|", "1|10|1|NULL|NULL|"));
		game.Do("tick 120", "click " + Notice + "ExitBtn", "tick 600");

		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
		Assert.False(DataManager.GetClass().m_bDataTableDownLoadError);
		// RESOURCEVer 100 is the version of the served tables.
		Assert.Equal(100, GLS.Inst.ConfigData.RESOURCEVer);
		Assert.Single(GameData.Instance.mNotices.ToList());		// 기본 테이블에는 공지가 둘
		Assert.Equal(0, GameData.Instance.mQuests.Get(1).plusGold);		// NULL 은 0
	}
}
