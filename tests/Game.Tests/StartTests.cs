using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// 시작: 테이블, 공지, 저장 데이터를 거쳐 게임 화면까지.
public class StartTests
{
	[Fact]
	public void NewPlayerReachesTheGameScreenWithTheStartingGold()
	{
		TestGame game = TestGame.Started();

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

		Assert.True(DataManager.GetClass().m_bDataTableDownLoadError);
		Assert.Equal(50, GameData.Instance.mQuests.ToList().Count);
		Assert.Equal(GameData.Instance.mNotices.ToList().Count, DataManager.GetClass().m_NoticePopupTexture.Length);
		Assert.Null(Host.Find("GUI Parent/UI Manager/StartSceneUI/NoticePopup"));
		Assert.Equal(0, GLS.Inst.ConfigData.RESOURCEVer);
	}

	[Fact]
	public void StartStepsRunInOrderTablesThenNoticesThenTheSave()
	{
		TestGame game = new TestGame();
		List<DataManager.UpdateType> steps = new List<DataManager.UpdateType>();
		for (int i = 0; i < 700; i++)	// 버전 확인은 10 초 뒤에도 한 번 더 파싱을 부른다
		{
			game.Do("tick");
			DataManager.UpdateType step = DataManager.GetClass().m_nCurrentStartType;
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
		TestGame game = new TestGame();
		game.Do("tick");
		File.WriteAllText(Path.Combine(game.ServeTables(), "notice_Info.txt"), "1|notice_01|event");
		game.Do("tick 600");

		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
		Assert.False(DataManager.GetClass().m_bDataTableDownLoadError);
		Assert.Equal(100, GLS.Inst.ConfigData.RESOURCEVer);
		Assert.Single(GameData.Instance.mNotices.ToList());		// 기본 테이블에는 공지가 둘
	}
}
