/*
 * Drives the game through TestGame's text commands (tick, click, hold, send, key, show, pause) and
 * checks the results against GameDataManager and the shown labels. TestGame.Started and
 * TestGame.Played give a running game, and Restart or Started with the same DataPath reloads the
 * saved game. Each test sets the state it needs on the singletons before acting. The asserted
 * numbers follow from a starting attack of 25, enemy HP of 500 and 1200 starting gold, with ticks
 * counted as frames of 1/60 s.
 */
using UnityEngine;
using Xunit;

// 게임 화면: 전투, 퀘스트, 무기, 영웅, 보물, 아이템, 타임워프, 뒤로 키, 일시정지 저장. 그리고 그 밑의 규칙.
public class GameSceneTests
{
	/// <summary>
	/// Scene paths are slash paths starting from a root object's name, the way Host.Find walks
	/// them.
	/// </summary>
	const string UI = "GUI Parent/UI Manager/GameSceneUI/";
	const string ENEMY = UI + "Panel/MainBoard/Enemy";
	const string QUEST = UI + "questBoardObj/ScrollViewObject/Quest1/";
	const string WEAPON = UI + "weaponBoardObj/ScrollViewObject/Weapon1/";
	const string TAB = UI + "DownBoard/";
	const string POP = "UI Root (3D)/";
	static GameDataManager Gd => GameDataManager.instance;

	// 적이 달려온 뒤 한 번 탭한다.
	static void Kill(TestGame game, int frames = 30)
	{
		game.Do("tick 200");
		// HP 1 makes the single tap lethal whatever the attack is, and the 200 ticks before it let
		// the enemy arrive.
		Gd._monsterHP = 1;
		game.Do("click " + ENEMY, "tick " + frames);
	}

	/// <summary>
	/// Show returns the subtree as name "text" pairs, and Text builds the quoted localized string
	/// to search for in it.
	/// </summary>
	static string Show(TestGame game, string path) => game.Do("show " + path);
	static string Text(string key) => " \"" + Localization.Get(key) + "\"";

	// Fight
	[Fact]
	public void ATapOnTheEnemyShowsItsDamageAndLowersItsHp()
	{
		TestGame game = TestGame.Started();
		// Zero critical chance keeps the damage at its plain value.
		Gd._criProbability = 0;
		game.Do("tick 200");
		double hp = Gd._monsterHP;

		game.Do("click " + ENEMY);		// 첫 탭도 보이는 데미지만큼 깎는다

		Assert.Contains("enemy_damage_0 \"15\"", Show(game, ENEMY));	// 공격력 25, 탭은 60 %
		// The HP falls by exactly the damage shown.
		Assert.Equal(hp - 15, Gd._monsterHP, 3);
	}

	// 영웅의 공격은 공격 애니메이션의 이벤트 (send) 이고, 다른 메서드는 보낼 수 없다 (결제 없이 보석 없음).
	[Fact]
	public void TheHerosAttackEventHitsTheEnemyAndOtherMessagesAreRefused()
	{
		TestGame game = TestGame.Started();
		Gd._criProbability = 0;
		game.Do("tick 200");
		double hp = Gd._monsterHP;
		string hit = "send " + UI + "Panel/MainBoard/Hero/objHero0 heroCollider";

		// The event hits for the full attack, not the 60 % of a tap.
		game.Do(hit);

		Assert.Equal(hp - 25, Gd._monsterHP, 3);		// 공격력 25
		Assert.Contains("not an animation event: BuyGoogleInAppItem", game.Do("send " + UI + "gemBoardObj/ScrollViewObject/Gem4 BuyGoogleInAppItem"));
		Assert.Equal(0, Gd._gem);
	}

	[Fact]
	public void AKilledEnemyPaysItsGoldAndTheNextEnemyComes()
	{
		TestGame game = TestGame.Started();
		game.Do("tick 200");
		Assert.Equal(750, EnemyController.instance.enemyDieGold);	// HP 500 의 1.5 배

		Kill(game);

		// This is the 1200 starting gold plus the 750 payout.
		Assert.Equal(1200 + 750, Gd._gold);
		Assert.Contains("StageText \"1-2\"", Show(game, UI + "TopBoard"));
		Assert.Equal(500, Gd._monsterHP);		// 다음 적
	}

	[Fact]
	public void FourEnemiesThenABossClearTheStage()
	{
		TestGame game = TestGame.Started();
		for (int i = 0; i < 4; i++)
			Kill(game);
		// After four kills, the fifth sub-stage is the boss.
		Assert.Contains("StageText \"1-5\"", Show(game, UI + "TopBoard"));

		game.Do("tick 200");
		Assert.Equal(2500, Gd._monsterHP);								// 보스 HP 5 배
		Assert.Equal(7500, EnemyController.instance.enemyDieGold);		// 성이 아닌 보스: HP 의 3 배
		double gold = Gd._gold;
		Kill(game);

		Assert.Equal(gold + 7500, Gd._gold);
		Assert.Contains("StageText \"2-1\"", Show(game, UI + "TopBoard"));
	}

	// Quests
	[Fact]
	public void AQuestCostsItsShownPriceAndPaysWhenItsIconIsTappedOnTime()
	{
		TestGame game = TestGame.Played();
		// The first quest costs 100, so buying its first level leaves 1100.
		Assert.Contains("txtGold \"100\"", Show(game, QUEST));

		game.Do("click " + QUEST + "objGoldPlus");
		Assert.Equal(1100, Gd._gold);
		Assert.Contains("txtLv \"Lv.1\"", Show(game, QUEST));

		game.Do("click " + QUEST + "objIconBg1");			// 새 퀘스트는 바로 받는다
		Assert.Equal(1110, Gd._gold);
		// At 60 frames a second, 30 frames is half of the 1 s wait. Forty more frames make 70,
		// which is past it, so the quest pays 10 again.
		game.Do("tick 30", "click " + QUEST + "objIconBg1");	// 1 초가 아직 안 됨
		Assert.Equal(1110, Gd._gold);
		game.Do("tick 40", "click " + QUEST + "objIconBg1");
		Assert.Equal(1120, Gd._gold);
	}

	[Fact]
	public void AnAutoQuestBoughtWithGoldCollectsByItself()
	{
		TestGame game = TestGame.Played();
		Gd._gold = 20000;
		game.Do("click " + QUEST + "objGoldPlus", "tick");
		// Amounts of a thousand and up show with A, so 10000 reads 10.0A.
		Assert.Contains("objAutoQuestGoldText \"10.0A\"", Show(game, UI + "questBoardObj"));

		game.Do("click " + UI + "questBoardObj/objGold");
		Assert.Equal(20000 - 100 - 10000 + 10, Gd._gold);		// 곧바로 한 번 받는다

		// 125 frames are just over 2 s, which gives two more collections of 10.
		game.Do("tick 125");
		Assert.Equal(20000 - 100 - 10000 + 30, Gd._gold);
	}

	// Weapons
	[Fact]
	public void AWeaponUpgradedWithGoldRaisesAttack()
	{
		TestGame game = TestGame.Played();
		Gd._gold = 10000;
		game.Do("click " + TAB + "Weapon");
		// The upgrade price of 1500 shows as 1.5A, and that is what gets paid.
		Assert.Contains("txtGold \"1.5A\"", Show(game, WEAPON));

		game.Do("click " + WEAPON + "objWeaponSell");

		Assert.Equal(10000 - 1500, Gd._gold);
		Assert.Contains("txtAttack \"31\"", Show(game, WEAPON));	// 25 + 6
	}

	// Heroes
	// 두 번째 영웅이 열린 저장으로 다시 시작한다.
	static TestGame WithTwoHeroes()
	{
		TestGame game = TestGame.Played();
		// This is set before Restart, so the reloaded game starts with the second hero unlocked.
		Gd._heroLevel[1] = 1;
		game = game.Restart();
		game.Do("click " + TAB + "Weapon");
		return game;
	}

	[Fact]
	public void AnUnlockedHeroIsPickedFromTheHeroList()
	{
		TestGame game = WithTwoHeroes();

		game.Do("click " + UI + "HeroSelect/Hero2");

		Assert.Equal(1, Gd._hero);
		// Picking Hero2 sets index 1 and replaces the first hero on the board.
		Assert.DoesNotContain("objHero0", Show(game, UI + "Panel/MainBoard/Hero"));
		Assert.Contains("objNameText" + Text("heroName2"), Show(game, UI + "weaponBoardObj"));
	}

	[Fact]
	public void ALongTouchOnAHeroOpensItsInfo()
	{
		TestGame game = TestGame.Played();
		// A 0.5 s hold on the first hero opens its info popup.
		game.Do("click " + TAB + "Weapon", "hold " + UI + "HeroSelect/Hero1 0.5", "tick");

		Assert.Contains("NameText" + Text("heroName1"), Show(game, POP + "HeroPopup(Clone)"));
	}

	[Fact]
	public void AHeroIsLevelledWithGemsThroughTheGemBuyPopup()
	{
		TestGame game = TestGame.Played();
		Gd._gem = 100;
		game.Do("click " + TAB + "Weapon", "click " + UI + "weaponBoardObj/objHeroInfo", "tick",
			"click " + POP + "HeroPopup(Clone)/Popup/SpecialPlus/SpecialPlusOn", "tick");
		// The level-up costs 49 gems and is taken only on YesBtn: 100 - 49 = 51.
		Assert.Contains("GemText \"49\"", Show(game, POP + "GemBuyPopup(Clone)"));

		game.Do("click " + POP + "GemBuyPopup(Clone)/Popup/YesBtn");

		Assert.Equal(51, Gd._gem);
		Assert.Equal(2, Gd._heroLevel[0]);
	}

	// 성 보스 (100 스테이지): HP 의 5 배 골드, 다음 성, 첫 성에서 두 번째 영웅이 열린다.
	[Fact]
	public void TheCastleBossPaysFiveTimesItsHpMovesToTheNextCastleAndUnlocksAHero()
	{
		TestGame game = TestGame.Started();
		Gd._nowStage = 100;
		// With sub-stage 3, one kill brings up the boss of stage 100, which CheckBossStage reports
		// as a castle boss.
		Gd._nowSubStage = 3;
		Kill(game);
		game.Do("tick 200");
		Assert.Equal(100, GameUIManager.instance.CheckBossStage());
		Assert.Equal(Gd._monsterHP * 5, EnemyController.instance.enemyDieGold);

		// 240 frames leave time for the stage to change and the unlock popup to open after the
		// kill.
		Kill(game, 240);

		Assert.Equal(200, GameUIManager.instance.CheckBossStage());	// 다음 성
		Assert.Contains("Text \"" + string.Format(Localization.Get("heroPopupUnlock1"), Localization.Get("heroName2")) + "\"",
			Show(game, POP + "HeroUnlockPopup(Clone)"));
	}

	[Fact]
	public void AfterAHeroChangeTheOtherHeroesWaitTwoSeconds()
	{
		TestGame game = WithTwoHeroes();
		// The second click comes straight after the change and is refused.
		game.Do("click " + UI + "HeroSelect/Hero2", "click " + UI + "HeroSelect/Hero1");
		Assert.Equal(1, Gd._hero);

		// 125 frames, about 2.08 s, pass the 2 s wait.
		game.Do("tick 125", "click " + UI + "HeroSelect/Hero1");
		Assert.Equal(0, Gd._hero);
	}

	// Treasures
	[Fact]
	public void ATreasureBoughtWithKeysAppliesItsAbility()
	{
		TestGame game = TestGame.Played();
		Gd._key = 10;
		Gd._criProbability = 0;
		game.Do("click " + TAB + "Treasure", "click " + UI + "treasureBoardObj/ScrollViewObject/Treasure2/objBuy");

		Assert.Equal(9, Gd._key);
		// One key buys treasure 2, which sets _attackPlus to 10.
		Assert.Equal(10, Gd._attackPlus);
		// The second tap's label is enemy_damage_1, and 16.5 is shown as 16.
		game.Do("tick 200", "click " + ENEMY, "click " + ENEMY);
		Assert.Contains("enemy_damage_1 \"16\"", Show(game, ENEMY));		// 25 * 1.1 * 0.6
	}

	// Items
	[Fact]
	public void ABoostBoughtWithGemsThroughTheGemBuyPopupStartsItsTimer()
	{
		TestGame game = TestGame.Played();
		Gd._gem = 200;
		game.Do("click " + TAB + "Item", "click " + UI + "itemBoardObj/ScrollViewObject/Item6/objBuy", "tick");
		// The boost costs 150 of the 200 gems, leaving 50.
		Assert.Contains("GemText \"150\"", Show(game, POP + "GemBuyPopup(Clone)"));

		game.Do("click " + POP + "GemBuyPopup(Clone)/Popup/YesBtn", "tick 60");

		Assert.Equal(50, Gd._gem);
		Assert.InRange(Gd._itemCoinTime, 598.9f, 599.1f);			// 10 분에서 1 초
	}

	[Fact]
	public void TheFreeGemAdPaysOneGemThenWaitsFifteenMinutes()
	{
		TestGame game = TestGame.Played();
		string item = UI + "itemBoardObj/ScrollViewObject/Item1/";
		// Two frames are enough for the ad to finish and the reward alert to open.
		game.Do("click " + TAB + "Item", "click " + item + "objBuy", "tick 2");
		Assert.Contains(Text("gemGet"), Show(game, POP + "AlertPopup(Clone)"));

		game.Do("click " + POP + "AlertPopup(Clone)/Popup/YesBtn", "tick");

		Assert.Equal(1, Gd._gem);
		string shown = Show(game, item);
		Assert.Contains("txtCharge \"15:00\"", shown);
		// While the 15:00 wait runs, the buy button is hidden.
		Assert.DoesNotContain("objBuy", shown);
	}

	// Time warp
	[Fact]
	public void AtStage70TheTimeWarpShowsItsKeysAndRestartsTheRun()
	{
		TestGame game = TestGame.Played();
		Gd._nowStage = 70;
		// Gold of 1e6 shows that the warp resets it to the 1200 start, and stage 70 offers 7 keys.
		Gd._gold = 1e6;
		game.Do("click " + TAB + "Treasure", "click " + UI + "treasureBoardObj/objTimeWarp", "tick");
		Assert.Contains("KeyText \"" + string.Format(Localization.Get("timeWarp"), "7") + "\"", Show(game, POP + "TimeWarpPopup(Clone)"));

		game.Do("click " + POP + "TimeWarpPopup(Clone)/Popup/YesBtn", "tick 2");

		Assert.Equal(1200, Gd._gold);
		string top = Show(game, UI + "TopBoard");
		Assert.Contains("KeyText \"7\"", top);
		Assert.Contains("StageText \"1-1\"", top);
	}

	[Fact]
	public void BelowStage70AnAlertSaysWhyThereIsNoTimeWarp()
	{
		TestGame game = TestGame.Played();
		// Stage 69 is one below the warp's threshold, so only the alert opens.
		Gd._nowStage = 69;
		game.Do("click " + TAB + "Treasure", "click " + UI + "treasureBoardObj/objTimeWarp", "tick");

		Assert.Contains(Text("noRein"), Show(game, POP + "AlertPopup(Clone)"));
		Assert.Null(Host.Find(POP + "TimeWarpPopup(Clone)"));
	}

	// Back key, pause and quit
	[Fact]
	public void TheBackKeyClosesPopupsThenAsksToLeaveAndYesSavesAndQuits()
	{
		TestGame game = TestGame.Played();
		game.Do("click " + UI + "TopBoard/OptionBtn", "tick");
		Assert.Contains("OptionPopup(Clone)", Show(game, POP));
		GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert, 1f);		// 1 초 뒤에 열릴 팝업도 닫힌다
		// 90 frames, which is 1.5 s, outlast the 1 s delay, so the delayed popup must also be
		// gone.
		game.Do("key Escape", "tick 90");
		Assert.DoesNotContain("Popup(Clone)", Show(game, POP));

		game.Do("key Escape", "tick");
		Assert.Contains(Text("gameExit"), Show(game, POP + "ConfirmPopup(Clone)"));
		// Gold is changed after the confirm opens, to show that YesBtn saves the current value,
		// which Started on the same DataPath then loads.
		Gd._gold = 4321;
		Assert.Contains("quit", game.Do("click " + POP + "ConfirmPopup(Clone)/Popup/YesBtn", "tick 10"));

		TestGame.Started(game.DataPath);
		Assert.Equal(4321, Gd._gold);
	}

	[Fact]
	public void PauseSavesTheGameAndQuitAddsTheSessionTime()
	{
		TestGame game = TestGame.Played();
		Gd._gold = 5000;
		GameRecordManager.instance._total_enemies_defeated = 7;
		// Pause alone must save, since no quit follows before the reload.
		game.Do("pause");

		game = TestGame.Started(game.DataPath);			// 멈춘 채로 끝난 앱
		Assert.Equal(7, GameRecordManager.instance._total_enemies_defeated);
		Assert.Contains("GoldText \"5.0A\"", Show(game, UI + "TopBoard"));

		// The restart ends the running session, and its time is added to the record.
		game.Restart();
		Assert.True(GameRecordManager.instance._total_time_sessions > 0);
	}

	// Rules
	// 보물 7, 8: 퀘스트와 무기 값이 2 % 내려가고, 보이는 값만큼 빠진다.
	[Fact]
	public void TreasuresLowerTheQuestAndWeaponPricesShownAndPaid()
	{
		TestGame game = TestGame.Played();
		Gd._key = 10;
		Gd._gold = 1e6;
		string treasures = UI + "treasureBoardObj/ScrollViewObject/";
		game.Do("click " + TAB + "Treasure", "click " + treasures + "Treasure7/objBuy", "click " + treasures + "Treasure8/objBuy",
			"click " + TAB + "Quest");
		// Treasures 7 and 8 bring the quest price from 100 to 98 and the auto quest from 10000 to
		// 9800.
		Assert.Contains("txtGold \"98\"", Show(game, QUEST));
		Assert.Contains("objAutoQuestGoldText \"9.8A\"", Show(game, UI + "questBoardObj"));
		game.Do("click " + QUEST + "objGoldPlus");
		Assert.Equal(1e6 - 98, Gd._gold);

		game.Do("click " + TAB + "Weapon");
		// 1470 shows as 1.4A because the display keeps one decimal, but the full 1470 is paid.
		Assert.Contains("txtGold \"1.4A\"", Show(game, WEAPON));
		game.Do("click " + WEAPON + "objWeaponSell");
		Assert.Equal(1e6 - 98 - 1470, Gd._gold);
	}

	// 보물 5 (황금 지도): 열린 퀘스트의 보상이 바로 오르고, 다시 시작한 뒤와 같다.
	[Fact]
	public void TheGoldenMapRaisesOpenedQuestsAtOnceAsAfterARestart()
	{
		TestGame game = TestGame.Played();
		Gd._key = 10;
		Gd._gold = 1e6;
		game.Do("tick", "click " + QUEST + "objGoldPlus", "tick", "click " + QUEST + "objGoldPlus", "tick", "click " + QUEST + "objGoldPlus");
		// Three levels at 10 each make 30, and the golden map adds 5 % for 31.5.
		Assert.Equal(30, GLS.Inst.GameMgr.questItems[0].plusTotalGold);
		game.Do("click " + TAB + "Treasure", "click " + UI + "treasureBoardObj/ScrollViewObject/Treasure5/objBuy");
		Assert.Equal(31.5, GLS.Inst.GameMgr.questItems[0].plusTotalGold);

		// Restart recomputes the reward from saved data, and it must agree with the value set at
		// once.
		game.Restart();
		Assert.Equal(31.5, GLS.Inst.GameMgr.questItems[0].plusTotalGold);
	}

	// 살 수 있을 때만 사기 버튼이 보인다 (값과 같으면 산다).
	[Fact]
	public void BuyButtonsShowOnlyWhatCanBeAfforded()
	{
		TestGame game = TestGame.Played();
		string treasure = UI + "treasureBoardObj/ScrollViewObject/Treasure2/";
		string item = UI + "itemBoardObj/ScrollViewObject/Item6/";

		// Each pair checks one below the price and exactly the price: gold 99/100, keys 0/1, gems
		// 149/150.
		Gd._gold = 99;
		game.Do("tick");
		Assert.DoesNotContain("objGoldPlus", Show(game, QUEST));
		Gd._gold = 100;
		game.Do("tick");
		Assert.Contains("objGoldPlus", Show(game, QUEST));

		game.Do("click " + TAB + "Treasure");
		Assert.DoesNotContain("objBuy", Show(game, treasure));
		Gd._key = 1;
		game.Do("tick");
		Assert.Contains("objBuy", Show(game, treasure));

		Gd._gem = 149;
		game.Do("click " + TAB + "Item");
		Assert.DoesNotContain("objBuy", Show(game, item));
		Gd._gem = 150;
		game.Do("tick");
		Assert.Contains("objBuy", Show(game, item));
	}

	// 부스트: 재물 두 배는 적 골드를, 분노는 데미지를 올리고, 시간이 끝나면 돌아온다.
	[Fact]
	public void BoostsDoubleEnemyGoldAndRaiseDamageUntilTheirTimeRunsOut()
	{
		TestGame game = TestGame.Started();
		Gd._criProbability = 0;
		Gd._itemCoinTime = 10;
		Gd._itemAttackTime = 10;
		Kill(game);
		// The coin boost doubles the 750 payout.
		Assert.Equal(1200 + 2 * 750, Gd._gold);
		game.Do("tick 200", "click " + ENEMY);
		Assert.Contains(" \"90\"", Show(game, ENEMY));		// 15 * 6

		// Kill's 230 frames, 200 more and these 180 make 610 frames, about 10.2 s, which is past
		// both 10 s boosts.
		game.Do("tick 180");
		Assert.Equal(0, Gd._itemCoinTime);
		Kill(game);
		// With the boost over, the next kill pays the plain 750.
		Assert.Equal(1200 + 2 * 750 + 750, Gd._gold);
	}
}
