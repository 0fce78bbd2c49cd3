/*
 * Plays the outside services (purchases, Facebook, the games service, coupons, Cognito cloud save
 * and Tapjoy ads) through player taps, then checks the state each callback leaves. A purchase
 * succeeds only when SetNextPurchaseSucceeds arms the next one. Failure callbacks are raised by
 * reading private event fields through reflection and invoking them. Tests that need Facebook or
 * the cloud start with Played(true), so the network check passes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Amazon.CognitoSync.SyncManager;
using Facebook.Unity;
using TapjoyUnity;
using UnityEngine;
using Xunit;

// 바깥 서비스: 구글 결제, 페이스북, 구글 플레이 게임, 쿠폰, Cognito 저장, 광고 — 플레이어의 탭으로.
public class ServiceTests
{
	const string UI = "GUI Parent/UI Manager/GameSceneUI/";
	const string Root = "UI Root (3D)/";
	const string Opt = Root + "OptionPopup(Clone)/Popup/";

	[Fact]
	public void GemPackIsAddedOnlyWhenPaidAndTheStartPackGoesOnceBought()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The game starts under German culture and the culture is restored afterwards. The price
		// still reads 0,99, so it was formatted during start.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");		// 소수점이 쉼표인 폰
		TestGame game = TestGame.Played();
		CultureInfo.CurrentCulture = culture;
		string gems = UI + "gemBoardObj/ScrollViewObject/";
		game.Do("click " + UI + "DownBoard/Gem");
		Assert.Contains("txtCash \"$ 0,99\"", game.Do("show " + gems + "Gem1"));
		GLS.Inst.LoadingUI.Show(true);
		game.Do("click " + gems + "Gem1/objBuy");	// 미결제: purchaseFailedEvent 가 로딩을 닫고 아무것도 주지 않는다
		Assert.False(GLS.Inst.LoadingUI.gameObject.activeSelf);
		Assert.Contains("GemText \"0\"", game.Do("show " + UI + "TopBoard"));

		// Once paid, Gem1, the start pack, raises a bought alert and leaves the gem list.
		Prime31.GoogleIAB.SetNextPurchaseSucceeds();
		game.Do("click " + gems + "Gem1/objBuy");
		Assert.Contains("You bought Start Pack!", game.Do("show " + Root));
		Assert.DoesNotContain("Gem1", game.Do("show " + gems));
		game.Do("click " + Root + "AlertPopup(Clone)/Popup/YesBtn");

		Prime31.GoogleIAB.SetNextPurchaseSucceeds();
		// Gem4 adds 800 gems, 15 keys and a 1200-second speed item; InRange allows for the timer
		// having run a little.
		game.Do("click " + gems + "Gem4/objBuy");
		string top = game.Do("show " + UI + "TopBoard");
		Assert.Contains("GemText \"800\"", top);
		Assert.Contains("KeyText \"15\"", top);
		Assert.InRange(GameDataManager.instance._itemSpeedTime, 1199f, 1200f);
	}

	[Fact]
	public void FacebookLoginLoadsTheCloudSaveOfAnotherDevice()
	{
		TestGame other = TestGame.Played(true);
		GameDataManager.instance._nowStage = 30;
		GameDataManager.instance._startPackNewUse = 1;
		// The first game saves stage 30 and a used start pack on pause. Its PlayerInfo dataset
		// file becomes the cloud copy handed to the second game.
		other.Do("pause");	// 다른 기기의 저장 = 클라우드 데이터셋
		string cloud = File.ReadAllText(Path.Combine(other.DataPath, "dataset_PlayerInfo.txt"));

		TestGame game = TestGame.Played(true);
		File.WriteAllText(Path.Combine(game.DataPath, "dataset_PlayerInfo.txt"), cloud);
		game.Do("click " + UI + "TopBoard/OptionBtn", "click " + Opt + "BoxInfoSprite/FacebookLoginSprite");
		Assert.Contains("TitleText \"Save with Facebook\"", game.Do("show " + Root));
		game.Do("click " + Root + "FacebookPopup(Clone)/Popup/YesBtn");

		// After login the ID is the local player, loading has closed, and the stage and used start
		// pack come from the copy.
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("local-player", GLS.Inst.GameMgr.ID);
		Assert.False(GLS.Inst.LoadingUI.gameObject.activeSelf);
		Assert.Contains("StageText \"30-1\"", game.Do("show " + UI + "TopBoard"));
		Assert.True(Host.Find(UI + "gemBoardObj/ScrollViewObject/Gem1") == null);
	}

	[Fact]
	public void FacebookShareAndInviteSucceedAndLogoutSignsOutAndQuits()
	{
		TestGame game = TestGame.Played(true);
		game.Do("click " + UI + "questBoardObj/ScrollViewObject/Quest1/objGoldPlus");
		double gold = GameDataManager.instance._gold;
		// Like and invite both succeed. Like puts a mask on its button and stamps FacebookShare
		// with today, and gold rises after the two clicks.
		game.Do("click " + UI + "TopBoard/OptionBtn", "click " + Opt + "BoxInfoSprite/LikeSprite", "click " + Opt + "BoxInfoSprite/InviteSprite");
		Assert.Contains("MaskSprite", game.Do("show " + Opt + "BoxInfoSprite/LikeSprite"));
		Assert.Equal(Util.GetNowDate(), GLS.Inst.ConfigData.FacebookShare);
		Assert.True(GameDataManager.instance._gold > gold);

		game.Do("click " + Opt + "BoxInfoSprite/FacebookLoginSprite", "click " + Root + "FacebookPopup(Clone)/Popup/YesBtn");
		game.Do("click " + UI + "TopBoard/OptionBtn", "click " + Opt + "BoxInfoSprite/FacebookLogoutSprite");
		// Logout asks first. Yes logs out, deletes the stored cognito identity file and quits.
		Assert.Contains("Log out of Facebook?", game.Do("show " + Root));
		Assert.Contains("quit", game.Do("click " + Root + "ConfirmPopup(Clone)/Popup/YesBtn"));
		Assert.False(FB.IsLoggedIn);
		Assert.False(File.Exists(Path.Combine(game.DataPath, "cognito_identity.txt")));
	}

	[Fact]
	public void CouponGivesGemsOrKeysOnceAndAnUnknownCodeFails()
	{
		TestGame game = TestGame.Played();
		game.Do("click " + UI + "TopBoard/OptionBtn");
		// enter reopens the coupon popup, types the code, confirms and returns the whole root
		// tree, so success and alert text can both be matched.
		Func<string, string> enter = code => game.Do("click " + Opt + "BoxInfoSprite/CouponSprite",
			"type " + Root + "CouponPopup(Clone)/Popup/Input " + code, "click " + Root + "CouponPopup(Clone)/Popup/YesBtn", "show " + Root);

		Assert.Contains("GemText \"100 Gems\"", enter("EVERYKNIGHT"));
		game.Do("click " + Root + "CouponSuccessPopup(Clone)/Popup/YesBtn");
		Assert.Contains("KeyText \"10 Keys\"", enter("knightkeys"));
		game.Do("click " + Root + "CouponSuccessPopup(Clone)/Popup/YesBtn");
		string top = game.Do("show " + UI + "TopBoard");
		Assert.Contains("GemText \"100\"", top);
		Assert.Contains("KeyText \"10\"", top);

		// A used code and an unknown code each end in an alert, and gems stay at 100.
		Assert.Contains("This coupon has already been used.", enter("EVERYKNIGHT"));
		game.Do("click " + Root + "AlertPopup(Clone)/Popup/YesBtn");
		Assert.Contains("This coupon code is not valid.", enter("NOSUCHCODE"));
		Assert.Equal(100, GameDataManager.instance._gem);
	}

	[Fact]
	public void AFailedAdRequestSaysThereIsNoAd()
	{
		TestGame game = TestGame.Played();
		GLS.Inst.LoadingUI.Show(true);	// 광고 요청 중, SDK 가 실패를 알린다
		// The failure handler is a private static field on TJPlacement, and calling it plays the
		// SDK's no-fill callback for the gem placement.
		var failed = (TJPlacement.OnRequestFailureHandler)typeof(TJPlacement).GetField("OnRequestFailure", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		failed(TJPlacement.CreatePlacement(GLS.Inst.TapjoyMgr.ItemGemPlacementName), "no fill");

		Assert.Contains("No ad is available right now.", game.Do("tick", "show " + Root));
		Assert.False(GLS.Inst.LoadingUI.gameObject.activeSelf);
		Assert.False(GLS.Inst.TapjoyMgr.itemGemLoad);
	}

	[Fact]
	public void ACloudSyncFailureEndsTheWaitAndAnExitSaveStillQuits()
	{
		TestGame game = TestGame.Played();
		object dataset = typeof(GameDataManager).GetField("playerInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameDataManager.instance);
		// playerInfo is the game's dataset, and its private OnSyncFailure event is invoked
		// directly.
		var failed = (EventHandler<SyncFailureEvent>)typeof(Dataset).GetField("OnSyncFailure", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataset);
		GLS.Inst.LoadingUI.Show(true);	// 동기화 중, SDK 가 실패를 알린다
		GameDataManager.instance.playerDataLoading = true;
		failed(dataset, new SyncFailureEvent());
		Assert.False(GameDataManager.instance.playerDataLoading);
		Assert.False(GLS.Inst.LoadingUI.gameObject.activeSelf);
		// Outside an exit save the failure only clears loading and does not quit.
		Assert.DoesNotContain("quit", game.Do("tick"));

		DataManager.GetClass().m_bExitAwsSave = true;	// 종료 저장 중 실패해도 끝난다
		failed(dataset, new SyncFailureEvent());
		Assert.Contains("quit", game.Do("tick"));
	}
}
