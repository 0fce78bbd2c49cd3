/*
 * Drives the game's top-bar buttons and popups through TestGame script lines (click, tick, select,
 * show, quit), then checks the text that show prints and the fields of the game singletons. Each
 * test starts its own game. Started gives a new player who is still in the tutorial, and Played
 * gives one who has finished it. Before clicking, a test sets manager or ConfigData fields
 * directly (gold, stage, stored dates) to build its case. Paths are built from three prefixes: the
 * game-scene UI tree, the 3D UI root where popups are cloned, and the first quest row.
 */
using System;
using UnityEngine;
using Xunit;

// 월드맵, 옵션, 저장과 복귀, 행운의 보너스, 광고 요정, 선물상자, 튜토리얼 : 상단 버튼과 팝업.
public class PopupTests
{
	const string UI = "GUI Parent/UI Manager/GameSceneUI/";
	const string Pop = "UI Root (3D)/";
	/// <summary>
	/// Quest1 is the first row of the quest board; tests press its objGoldPlus and objIconBg1
	/// buttons.
	/// </summary>
	const string Quest1 = UI + "questBoardObj/ScrollViewObject/Quest1/";

	/// <summary>
	/// Returns false both when nothing is found and when the object exists but it or a parent is
	/// inactive, so a hidden popup and a destroyed one read the same. When a popup must be gone
	/// outright, the tutorial test uses Assert.Null on Host.Find instead.
	/// </summary>
	static bool Active(string path)
	{
		GameObject go = Host.Find(path);
		return go != null && go.activeInHierarchy;
	}

	[Fact]
	public void WorldMapShowsDoneCurrentAndLockedFieldsAndStepsThroughWorlds()
	{
		TestGame game = TestGame.Started();
		// With _worldField at 3, the map draws field 1 with the up icon, field 2 with the select
		// icon and field 3 with the dis icon: the done, current and locked looks.
		GameDataManager.instance._worldField = 3;

		game.Do("click " + UI + "TopBoard/WorldBtn", "tick");
		string map = game.Do("show " + UI + "World");
		Assert.Contains("worldOneText \"Green Fields\"", map);
		Assert.Contains("NameText \"River Fort\"", map);
		Assert.Contains("fields1\n      icon [btn_stage_normal_up]", map);
		Assert.Contains("fields2\n      icon [btn_stage_normal_select]", map);
		Assert.Contains("fields3\n      icon [btn_stage_normal_dis]", map);
		// The first map visit also raises the world-map tutorial popup, and closing it through
		// ExitBtn is what sets WorldMapTutorial.
		Assert.Contains("InfoText \"Conquer each castle", game.Do("show " + Pop + "WorldMapTutorialPopup(Clone)"));
		game.Do("click " + Pop + "WorldMapTutorialPopup(Clone)/Popup/ExitBtn");
		Assert.True(GLS.Inst.ConfigData.WorldMapTutorial);

		// RightSprite steps to the next world, where the title, the field icons (now the stage2
		// set) and the map sprite all change. LeftSprite then brings back world one with field 2
		// still selected.
		game.Do("click " + UI + "World/RightSprite", "tick");
		map = game.Do("show " + UI + "World");
		Assert.Contains("worldOneText \"Burning Sands\"", map);
		Assert.Contains("fields2\n      icon [btn_stage2_normal_dis]", map);
		Assert.Contains("spriteMap [field_map_2]", map);

		game.Do("click " + UI + "World/LeftSprite", "tick");
		Assert.Contains("fields2\n      icon [btn_stage_normal_select]", game.Do("show " + UI + "World"));
		game.Do("click " + UI + "World/CloseSprite");
		Assert.False(Active(UI + "World"));
	}

	[Fact]
	public void OptionsSwitchSoundChangeLanguageShowStatsLinksAndRankings()
	{
		TestGame game = TestGame.Played();
		// Record totals are set before the stats popup opens, so its InfoText starts with these
		// two values, castles then floors, one per line.
		GameRecordManager.instance._total_castles = 3;
		GameRecordManager.instance._total_floors = 250;
		string option = Pop + "OptionPopup(Clone)/Popup/";
		game.Do("click " + UI + "TopBoard/OptionBtn", "tick");

		game.Do("click " + option + "BoxOptionSprite/BoxSoundSprite/BtnSoundSprite");
		Assert.False(GLS.Inst.ConfigData.SOUNDOn);
		// Switching sound off also moves the knob; 76 is the local x expected for the off
		// position.
		Assert.Equal(76, Host.Find(option + "BoxOptionSprite/BoxSoundSprite/BtnSoundSprite").transform.localPosition.x);

		// Choosing Español relabels the open popup and labels already on the game screen, such as
		// the treasure board's time-warp text, and stores language index 1.
		game.Do("select " + option + "BoxOptionSprite/BoxLanguageSprite/LanguagePopupList Español");
		string shown = game.Do("show " + option);
		Assert.Contains("NameText \"Opciones\"", shown);
		Assert.Contains("SoundOnLabel \"Sí\"", shown);
		Assert.Equal(1, GLS.Inst.ConfigData.LOCALIZATIONType);
		Assert.Equal("Saltar", Host.Find(UI + "treasureBoardObj/objTimeWarpText").GetComponent<UILabel>().text);

		game.Do("click " + option + "BoxInfoSprite/StatsSprite", "tick 2");
		Assert.StartsWith("InfoText \"3\n250\n", game.Do("show " + Pop + "StatsPopup(Clone)/Popup/MessageText/InfoText"));
		game.Do("click " + Pop + "StatsPopup(Clone)/Popup/YesBtn");

		// The link buttons only report the address they would open in the Do output, and the check
		// matches on that text.
		Assert.Contains("open url: http://privacy.example/policy", game.Do("click " + option + "BoxInfoSprite/PrivacySprite"));
		Assert.Contains("open url: https://fanpage.example/", game.Do("click " + option + "BoxInfoSprite/FanPageSprite"));

		// After the achievements click the games service is logged in, and the leaderboard button
		// is tried in that state.
		Assert.Contains("achievements UI shown", game.Do("click " + option + "BoxAchievementsSprite/AchieveSprite"));
		Assert.True(GLS.Inst.GPGSMgr.bLogin);
		Assert.Contains("leaderboard UI shown", game.Do("click " + option + "BoxAchievementsSprite/LeaderSprite"));
	}

	[Fact]
	public void ProgressIsKeptAndTimeAwayPaysOfflineGold()
	{
		TestGame game = TestGame.Played();
		GameDataManager.instance._gold = 1e6;
		// With a million gold the first quest is bought, then the quest board's objGold button,
		// which raises _autoQuestNumber to 1 so quest 1 keeps paying while the player is away.
		game.Do("tick", "click " + Quest1 + "objGoldPlus", "tick", "click " + UI + "questBoardObj/objGold");
		Assert.Equal(1, GameDataManager.instance._autoQuestNumber);
		// Gold is read after the purchases, so the later check measures only what the hour away
		// added.
		double gold = GameDataManager.instance._gold;

		// 한 시간 뒤에 돌아온다 : 저장된 데이터가 읽힌 뒤, 게임 씬 전에 로그아웃 시간을 되돌린다
		game.Do("quit");
		game = new TestGame(game.DataPath);
		// Ticking one frame at a time stops at the first tick after the save is read, while the
		// game scene is still ahead.
		while (GameDataManager.instance._lastLogoutTime == 0)
			game.Do("tick");
		GameDataManager.instance._lastLogoutTime = DateTime.Now.AddHours(-1).ToBinary();
		game.Do("tick 600");

		GameDataManager gd = GameDataManager.instance;
		Assert.Equal(SceneType.GameScene, GLS.Inst.SceneMgr.CurrSceneType);
		Assert.Equal(1, gd._questNumber);
		Assert.Equal(1, gd._autoQuestNumber);
		// 1 초 퀘스트 (10 골드) 가 한 시간 동안 : 36,000 골드
		Assert.True(gd._gold >= gold + 36000);
		string popup = game.Do("show " + Pop + "OfflineGoldPopup(Clone)");
		Assert.Contains("TitleText \"Welcome Back!\"", popup);
		// The 36000 gold is printed as 36.0A: one decimal plus the A letter for thousands.
		Assert.Contains("GoldText \"36.0A\"", popup);
		game.Do("click " + Pop + "OfflineGoldPopup(Clone)/Popup/YesBtn", "tick");
		Assert.False(Active(Pop + "OfflineGoldPopup(Clone)"));
	}

	[Fact]
	public void LuckyBonusSpinsOnceADayAndOnceMoreAfterAnAd()
	{
		TestGame game = TestGame.Played();
		string lucky = Pop + "LuckyBonusPopup(Clone)/Popup/";
		game.Do("click " + UI + "TopBoard/LuckyBonusBtn", "tick");
		// tick 300 gives the spin time to finish before any gold is read.
		game.Do("click " + lucky + "SpinBtn", "tick 300");

		// 열린 퀘스트가 없으면 최소 1000 골드
		Assert.Equal(2200, GameDataManager.instance._gold);
		// LuckyBonus holds today's GetNowDate value, which ends the day's free spin and hides
		// SpinBtn.
		Assert.Equal(Util.GetNowDate(), GLS.Inst.ConfigData.LuckyBonus);
		Assert.Contains("Text \"Watch an ad to spin once more!\"", game.Do("show " + lucky + "MessageText"));
		Assert.False(Active(lucky + "SpinBtn"));

		// The ad brings SpinBtn back for one more spin. That spin pays a second 1000 (3200 total),
		// and with both spins used the top-bar button hides.
		game.Do("click " + lucky + "WatchBtn", "tick 2");
		Assert.True(Active(lucky + "SpinBtn"));
		game.Do("click " + lucky + "SpinBtn", "tick 300", "click " + lucky + "YesBtn", "tick");
		Assert.Equal(3200, GameDataManager.instance._gold);
		Assert.False(Active(UI + "TopBoard/LuckyBonusBtn"));

		// GetNowDate gives a number, so subtracting one stands for yesterday, and the next tick
		// shows the button again.
		GLS.Inst.ConfigData.LuckyBonus = Util.GetNowDate() - 1;
		game.Do("tick");
		Assert.True(Active(UI + "TopBoard/LuckyBonusBtn"));
	}

	[Fact]
	public void AdFairyPaysQuestBonusGoldForAShareAndLeavesForAWhile()
	{
		TestGame game = TestGame.Played();
		game.Do("click " + Quest1 + "objGoldPlus", "tick");
		// A quest is bought first so QuestBonusGold is above zero; the fairy's gift is that value,
		// printed through DoubleToStringPrint.
		double bonus = GameUIManager.instance.QuestBonusGold(), gold = GameDataManager.instance._gold;
		Assert.True(bonus > 0);

		game.Do("click " + UI + "TopBoard/AdFairyBtn", "tick 2");
		string popup = game.Do("show " + Pop + "AdFairyPopup(Clone)");
		Assert.Contains("The fairy brings " + Util.DoubleToStringPrint(bonus) + " gold!", popup);
		// With no share stored for today the button reads Share; the SharedToday test covers the
		// Watch Ad case.
		Assert.Contains("FacebookBtn\n      Text \"Share\"", popup);
		game.Do("click " + Pop + "AdFairyPopup(Clone)/Popup/FacebookBtn", "tick");

		// The share pays exactly the bonus and stamps GameFacebookShare with today.
		Assert.Equal(gold + bonus, GameDataManager.instance._gold);
		Assert.Equal(Util.GetNowDate(), GLS.Inst.ConfigData.GameFacebookShare);
		Assert.False(Active(UI + "TopBoard/AdFairyBtn"));
		// After 17900 ticks the button is still hidden, and 200 more bring it back, so the fairy's
		// wait ends between those counts.
		game.Do("tick 17900");		// 300 초 뒤에 돌아온다
		Assert.False(Active(UI + "TopBoard/AdFairyBtn"));
		game.Do("tick 200");
		Assert.True(Active(UI + "TopBoard/AdFairyBtn"));
	}

	[Fact]
	public void GiftBoxShowsTheNextBoxAndGivesGemsAndKeysWhenReady()
	{
		TestGame game = TestGame.Played();
		string gift = Pop + "GiftBoxPopup(Clone)/Popup/";
		game.Do("click " + UI + "TopBoard/GiftBoxBtn", "tick 2");
		Assert.Contains("TitleText \"Wooden Box\"", game.Do("show " + gift + "MessageText"));
		// A new played game has cleared no floors, so the Wooden Box shows its 140-floor goal and
		// has no YesBtn; NoBtn closes it.
		Assert.Contains("Clear 140 floors", game.Do("show " + gift + "MessageText"));
		Assert.False(Active(gift + "YesBtn"));
		game.Do("click " + gift + "NoBtn", "tick");

		// Setting _stageAccrue to 140 meets the goal. The box then offers 10 gems and 30 keys, and
		// opening it moves _giftBox to 2, the next box.
		GameDataManager.instance._stageAccrue = 140;
		game.Do("click " + UI + "TopBoard/GiftBoxBtn", "tick 2");
		string shown = game.Do("show " + gift);
		Assert.Contains("GemText \"10\"", shown);
		Assert.Contains("KeyText \"30\"", shown);
		game.Do("click " + gift + "YesBtn", "tick");

		Assert.Equal(2, GameDataManager.instance._giftBox);
		string top = game.Do("show " + UI + "TopBoard");
		// The top board shows the gems and keys added from zero.
		Assert.Contains("GemText \"10\"", top);
		Assert.Contains("KeyText \"30\"", top);
	}

	[Fact]
	public void NewPlayerIsLedStepByStepWithLockedTabs()
	{
		TestGame game = TestGame.Started();
		ConfigData config = GLS.Inst.ConfigData;
		string step = Pop + "TutorialStepPopup(Clone)/Popup/MessageText/Text";

		// At step 0 the weapon tab is locked, so clicking it leaves its board closed.
		game.Do("click " + UI + "DownBoard/Weapon", "tick");
		Assert.False(Active(UI + "weaponBoardObj"));
		Assert.Equal(0, config.TutorialStep);

		// Buying quest 1 opens the step popup. Tapping the quest icon and buying again moves the
		// tutorial to step 3, which asks for an auto quest.
		game.Do("click " + Quest1 + "objGoldPlus", "tick");
		Assert.Contains("tap its icon", game.Do("show " + step));
		game.Do("click " + Quest1 + "objIconBg1", "tick", "click " + Quest1 + "objGoldPlus", "tick");
		Assert.Equal(3, config.TutorialStep);
		Assert.Contains("Buy an auto quest", game.Do("show " + step));

		// Gold is raised so the auto quest can be bought, which moves to step 4. At step 4 the
		// treasure tab stays shut, the weapon tab opens, and its toggle is left enabled and on.
		GameDataManager.instance._gold = 1e6;
		game.Do("tick", "click " + UI + "questBoardObj/objGold", "tick");
		Assert.Equal(4, config.TutorialStep);
		game.Do("click " + UI + "DownBoard/Treasure", "tick");
		Assert.False(Active(UI + "treasureBoardObj"));
		game.Do("click " + UI + "DownBoard/Weapon", "tick");
		Assert.True(Active(UI + "weaponBoardObj"));
		Assert.Contains("Upgrade your weapon", game.Do("show " + step));
		UIToggle weaponTab = Host.Find(UI + "DownBoard/Weapon").GetComponent<UIToggle>();
		Assert.True(weaponTab.enabled && weaponTab.value);

		// The objWeaponSell click ends the weapon step. The step jumps to 99, the step popup is
		// destroyed rather than hidden, and the lucky bonus button appears.
		game.Do("click " + UI + "weaponBoardObj/ScrollViewObject/Weapon1/objWeaponSell", "tick");
		Assert.Equal(99, config.TutorialStep);
		Assert.Null(Host.Find(Pop + "TutorialStepPopup(Clone)"));
		Assert.True(Active(UI + "TopBoard/LuckyBonusBtn"));
	}

	// 하루 한 번 : 오늘 공유했으면 요정은 광고를 보여 주고, 오늘 돌렸으면 행운의 보너스는 내일까지 없다.
	[Fact]
	public void SharedTodayTheFairyOffersAnAdAndSpunTodayTheBonusWaits()
	{
		TestGame game = TestGame.Played();
		GLS.Inst.ConfigData.GameFacebookShare = Util.GetNowDate();
		GLS.Inst.ConfigData.LuckyBonus = Util.GetNowDate();
		// A quest is bought so the fairy has bonus gold to give; LuckyBonus set to today keeps the
		// bonus button hidden.
		game.Do("click " + Quest1 + "objGoldPlus", "tick");
		Assert.False(Active(UI + "TopBoard/LuckyBonusBtn"));

		double gold = GameDataManager.instance._gold;
		int ads = GameRecordManager.instance._total_ads_watched;
		game.Do("click " + UI + "TopBoard/AdFairyBtn", "tick 2");
		// Because today's share is already used, the button plays an ad: ads watched rises by one
		// and the same QuestBonusGold is paid.
		Assert.Contains("FacebookBtn\n      Text \"Watch Ad\"", game.Do("show " + Pop + "AdFairyPopup(Clone)"));
		game.Do("click " + Pop + "AdFairyPopup(Clone)/Popup/FacebookBtn", "tick 2");

		Assert.Equal(ads + 1, GameRecordManager.instance._total_ads_watched);
		Assert.Equal(gold + GameUIManager.instance.QuestBonusGold(), GameDataManager.instance._gold);
		Assert.False(Active(UI + "TopBoard/AdFairyBtn"));
	}

	// 튜토리얼 규칙 : 스테이지 70 에서 타임워프 튜토리얼 (월드맵 숨김, 무기·보물 탭만), 보물 탭을 열면 보물 탭만.
	[Fact]
	public void AtStageSeventyTheTimeWarpTutorialOpensOnlyItsTabs()
	{
		TestGame game = TestGame.Played();
		GLS.Inst.ConfigData.TutorialStep = 99;		// 무기 튜토리얼 끝
		GameDataManager.instance._nowStage = 70;
		game.Do("tick");
		// On the next tick, stage 70 turns step 99 into step 6 and hides the world button.
		Assert.Equal(6, GLS.Inst.ConfigData.TutorialStep);
		Assert.False(Active(UI + "TopBoard/WorldBtn"));

		// At step 6 the item tab stays closed, and the treasure tab opens and moves the tutorial
		// to step 7 with its popup.
		game.Do("click " + UI + "DownBoard/Item", "tick", "click " + UI + "DownBoard/Treasure", "tick");
		Assert.False(Active(UI + "itemBoardObj"));
		Assert.True(Active(UI + "treasureBoardObj"));
		Assert.Equal(7, GLS.Inst.ConfigData.TutorialStep);
		Assert.Contains("Treasures make you stronger", game.Do("show " + Pop + "TutorialStepPopup(Clone)"));

		// At step 7, clicks on the quest and weapon tabs are ignored and the treasure board stays
		// open.
		game.Do("click " + UI + "DownBoard/Quest", "tick", "click " + UI + "DownBoard/Weapon", "tick");
		Assert.True(Active(UI + "treasureBoardObj"));
		Assert.False(Active(UI + "questBoardObj"));
	}
}
