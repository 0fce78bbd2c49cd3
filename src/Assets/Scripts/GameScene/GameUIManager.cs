/*
 * Runs the main game scene of an idle battler. Shop, weapon, treasure, item, gem and hero lists
 * are built from GameManager data and merged with the saved progress in GameDataManager. Each
 * UpdateScene tick advances boost timers, quest timers, shop affordability flags, the
 * run/fight/die battle loop, the HUD buttons and the labels. LoadScene has to run first: the first
 * time, it finds the scene objects and wires the click handlers, then it calls InitGameScene,
 * which rebuilds every list from the save data. Purchase, time warp, offline-gold and popup
 * callbacks all read and write the shared GameDataManager and GameRecordManager instances.
 */
using UnityEngine;
using System;
using System.Collections;
using Facebook.Unity;

// 게임 씬 UI : 보드, 리스트, 전투(적/영웅), 월드맵, 상단 라벨과 버튼, 팝업
public class GameUIManager : MonoBehaviour
{
	/// <summary>
	/// Values index m_BoardObj, m_Toggle and m_TabNames in the same order. TOTAL is the tab count
	/// and also means that no tab has been chosen yet.
	/// </summary>
	public enum eMENUSTATE { QUEST = 0, WEAPON, TREASURE, ITEM, GEM, TOTAL }

	/// <summary>
	/// NONE spawns a fresh enemy, RUN counts down the approach, FIGHT allows tap damage, and DIE
	/// waits for the enemy's death flag before paying gold.
	/// </summary>
	private enum eBATTLE { NONE, RUN, FIGHT, DIE }

	private const string SCENE_RES_PATH = "Prefabs/GameScene/";
	private const int TIMEWARP_STAGE = 70;				// 타임워프 가능 스테이지
	/// <summary>
	/// _nowSubStage goes 0 to 3 for normal enemies and 4 for the boss, so the label shows these as
	/// 1 to 5.
	/// </summary>
	public const int BOSS_SUBSTAGE = 4;				// 적 4마리 다음 보스
	/// <summary>
	/// Used by CheckBossStage: the castle boss of world w, field f sits on stage ((w-1)*7+f)*100.
	/// </summary>
	private const int CASTLE_STAGE = 100;				// 성 하나 = 100 스테이지
	public const int CASTLE_TOTAL = 7;					// 월드 하나 = 성 7개
	public const int WORLD_TOTAL = 4;
	public const int WEAPON_LEVELMAX = 5;
	public const int CRITICAL_BASE = 50;				// FileGameDataInit 의 기본값
	public const int CRIPROBABILITY_BASE = 5;
	public const double START_GOLD = 1200;
	private const float ITEM_TIME = 600f;				// 부스트 아이템 시간
	private const float AD_FAIRY_TIME = 300f;			// 요정이 다시 나오는 시간

	private string[] m_TabNames = { "Quest", "Weapon", "Treasure", "Item", "Gem" };
	/// <summary>
	/// Indexed by hero. Hero 0 never needs unlocking because CheckHeroUnlock starts at 1, and hero
	/// i opens once _total_castles reaches the value here.
	/// </summary>
	private int[] m_HeroUnlockCastle = { 0, 1, 3, 7 };	// 영웅이 열리는 누적 성 수
	/// <summary>
	/// These three arrays run in parallel and are indexed by _giftBox-1. Box n can be claimed once
	/// _stageAccrue reaches the stage for n; for example, box 1 needs 140 stages in total.
	/// </summary>
	private int[] m_GiftBoxStage = { 140, 180, 210, 240, 280, 310, 340, 380, 410, 440, 480, 510 };	// GiftBoxPopup 의 giftBoxInfo ({1}{0} 층) : 누적 스테이지
	private int[] m_GiftBoxGem = { 10, 15, 20, 25, 30, 35, 40, 45, 50, 60, 70, 80 };		// GiftBoxPopup 에 보이는 보상
	private int[] m_GiftBoxKey = { 30, 40, 50, 60, 70, 80, 90, 100, 120, 140, 160, 180 };

	/// <summary>
	/// Set in Awake, or looked up on first access as the GameSceneUI child of the UI manager
	/// object.
	/// </summary>
	private static GameUIManager m_Instance = null;
	public static GameUIManager instance
	{
		get
		{
			if (m_Instance == null)
				m_Instance = GLS.Inst.UIMgrObj.transform.FindChild("GameSceneUI").GetComponent<GameUIManager>();
			return m_Instance;
		}
	}

	/// <summary>
	/// Stays TOTAL until set from outside; UpdateTutorial skips any value past TREASURE.
	/// </summary>
	public eMENUSTATE _MenuState = eMENUSTATE.TOTAL;
	public GameObject questBoardObj;
	public GameObject weaponBoardObj;
	public GameObject treasureBoardObj;
	public GameObject objTimeWarpKey;
	public UISprite uguiBossEndSprite;
	public string[] _itemGoogleCode;

	public bool heroColliderStart = false;
	/// <summary>
	/// Set elsewhere when the enemy dies; UpdateBattle consumes it once to enter DIE.
	/// </summary>
	public bool enemyClickYes = false;				// 적이 죽음
	/// <summary>
	/// True only while in FIGHT; the enemy click handler ignores taps otherwise.
	/// </summary>
	public bool enemyClickDmgYes = false;			// 터치 데미지 가능
	public bool worldStart = false;					// 월드맵 다시 그리기
	public int oneThousandQuestsAch = 0;
	public int armedAndDangerousAch = 0;

	/// <summary>
	/// Guards the one-time object lookup and handler wiring. UpdateScene and InitGameScene do
	/// nothing until it is set.
	/// </summary>
	private bool m_bLoad = false;
	private GameObject m_MainBoard;
	private GameObject m_HeroSelectObj;
	private GameObject m_WorldObj;
	private GameObject m_WorldBtnObj, m_OptionBtnObj, m_LuckyBonusBtnObj, m_AdFairyBtnObj, m_GiftBoxBtnObj;
	private GameObject[] m_BoardObj;
	private UIToggle[] m_Toggle = new UIToggle[(int)eMENUSTATE.TOTAL];
	private UILabel m_GoldText, m_GemText, m_KeyText, m_StageText;

	private EnemyController m_Enemy;
	private HeroController m_Hero;
	private Shake m_Shake;
	private World m_World;
	private DownBoard m_DownBoard;
	private QuestBoard m_QuestBoard;
	private WeaponBoard m_WeaponBoard;
	private TreasureBoard m_TreasureBoard;

	private QuestShopList[] m_QuestList;
	private WeaponShopList[] m_WeaponList;
	private TreasureShopList[] m_TreasureList;
	private ItemShopList[] m_ItemList;
	private GemShopList[] m_GemList;
	private HeroItemList[] m_HeroList;

	private eBATTLE m_eBattle = eBATTLE.NONE;
	private float m_fRunTime;
	private float m_fAdFairyTime;
	/// <summary>
	/// One flag each for QUEST, WEAPON and TREASURE, so each tab's tutorial check runs once per
	/// manager lifetime; the flags are not saved.
	/// </summary>
	private bool[] m_bTabTutorial = new bool[3];

	void Awake()
	{
		m_Instance = this;
	}

	/////////////////////////////////////////////////////////////////////////
	// Scene
	/////////////////////////////////////////////////////////////////////////
	public void LoadScene()
	{
		if (!m_bLoad)
		{
			FindGameObjects();
			InitHUD();
			m_bLoad = true;
		}

		InitGameScene();

		// 튜토리얼 단계의 보드
		int step = GLS.Inst.ConfigData.TutorialStep;
		// Steps 5 and 6 open the weapon tab, steps 7 to 9 the treasure tab, and every other step
		// the quest tab.
		SelectBoard((int)((step == 5 || step == 6) ? eMENUSTATE.WEAPON : (step >= 7 && step <= 9) ? eMENUSTATE.TREASURE : eMENUSTATE.QUEST));
		// Hides the world map button during tutorial steps 6 to 9.
		SetWorldActive(step < 6 || step >= 10);
		m_DownBoard.SetTutorialStep();

		// Runs after InitGameScene so that offline time is added on top of the quest timers just
		// restored from the save.
		OfflineGold();
	}

	public void UpdateScene()
	{
		if (!m_bLoad)
			return;

		// Quest and shop flags are computed before DrawLabels, so the labels show gold after this
		// frame's payouts.
		float dt = Time.deltaTime;
		UpdateItemTime(dt);
		UpdateQuest(dt);
		UpdateShop(dt);
		UpdateHero();
		UpdateBattle();
		UpdateTutorial();
		UpdateButtons(dt);
		DrawLabels();
	}

	// 로드된 저장 데이터로 다시 만든다 (페이스북 데이터 로드 후에도)
	public void InitGameScene()
	{
		if (!m_bLoad)
			return;

		GameManager gm = GLS.Inst.GameMgr;
		GameDataManager gd = GameDataManager.instance;

		// The old item array is kept so that the free-ad cooldowns (goldCountTime) survive
		// SetShopData rebuilding itemItems; they are copied back by index.
		ShopItemData[] items = gm.itemItems;
		gm.SetShopData();
		// Applies saved levels and timers to the data SetShopData has just built.
		ApplySaveData();
		for (int i = 0; items != null && i < items.Length; i++)
			gm.itemItems[i].goldCountTime = items[i].goldCountTime;		// 무료 광고 대기

		_itemGoogleCode = new string[gm.gemItems.Length];
		for (int i = 0; i < gm.gemItems.Length; i++)
			_itemGoogleCode[i] = gm.gemItems[i].googleCode;

		// MakeList destroys the previous rows, so calling this again (after a data reload or a
		// time warp) does not duplicate them.
		m_QuestList = MakeList(m_QuestList, gm.questItems.Length, m_QuestBoard.ScrollViewObject.transform, "QuestShopList", "Quest");
		for (int i = 0; i < m_QuestList.Length; i++)
			m_QuestList[i].SetShopData(gm.questItems[i]);

		SetWeaponList();

		m_TreasureList = MakeList(m_TreasureList, gm.treasureItems.Length, treasureBoardObj.transform.FindChild("ScrollViewObject"), "TreasureShopList", "Treasure");
		for (int i = 0; i < m_TreasureList.Length; i++)
			m_TreasureList[i].SetShopData(gm.treasureItems[i]);

		m_ItemList = MakeList(m_ItemList, gm.itemItems.Length, m_BoardObj[(int)eMENUSTATE.ITEM].transform.FindChild("ScrollViewObject"), "ItemShopList", "Item");
		for (int i = 0; i < m_ItemList.Length; i++)
			m_ItemList[i].SetShopData(gm.itemItems[i]);

		LoadGemData(gm.gemItems);

		m_HeroList = MakeList(m_HeroList, gm.heroItems.Length, m_HeroSelectObj.transform, "HeroItemList", "Hero");
		for (int i = 0; i < m_HeroList.Length; i++)
		{
			m_HeroList[i].SetData(gm.heroItems[i]);
			m_HeroList[i].eventReciver = gameObject;
			m_HeroList[i].GetComponent<LongTouch>().SetEventReciver(m_HeroList[i].gameObject, null);
			m_HeroList[i].SetHeroCoolTime(false);
			// A hero whose saved level is 0 is shown locked.
			m_HeroList[i].SetHeroLock(gd._heroLevel[i] == 0);
			m_HeroList[i].SetSelect(i == gd._hero);
		}

		// 현재 영웅
		for (int i = 0; i < m_Hero.objHero.Length; i++)
			m_Hero.objHero[i].SetActive(i == gd._hero);
		// The hero animator follows the saved hero index.
		m_Hero.animator = m_Hero.objHero[gd._hero].GetComponent<Animator>();

		m_QuestBoard.UpdateBoard();
		m_WeaponBoard.UpdateBoard();
		m_Hero.SetHeroSpeech(true);
		CheckHeroUnlock();

		// Makes the world map redraw, and NONE makes the next UpdateBattle respawn the enemy from
		// scratch.
		worldStart = true;
		m_eBattle = eBATTLE.NONE;
	}

	void ApplySaveData()
	{
		GameDataManager gd = GameDataManager.instance;

		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		for (int i = 0; i < quests.Length; i++)
		{
			ShopItemData item = quests[i];
			item.level = gd._questNewLevel[i];
			// Adds the per-level payout bonus for each saved level. For example, plusGold 10,
			// _questGoldPlus 20 and level 3 add 12*3 = 36.
			item.plusTotalGold += GetQuestGoldPlus(item.plusGold) * item.level;
			// The level-up price grows by 7% per level from the base price.
			item.gold = GetGoldUpgrade(item.gold, item.level);
			// Unlocked quests resume their saved progress, clamped to the limit. Locked ones start
			// full, so they can pay as soon as they are bought.
			item.goldCountTime = i < gd._questNumber ? Math.Min(gd._questNewCountTime[i], item.goldLimitTime) : item.goldLimitTime;
			// goldTime is the fill fraction, 0 to 1, for the progress bar.
			item.goldTime = item.goldCountTime / item.goldLimitTime;
		}

		ShopItemData[] treasures = GLS.Inst.GameMgr.treasureItems;
		for (int i = 0; i < treasures.Length; i++)
		{
			ShopItemData item = treasures[i];
			item.level = gd._treasureLevel[i];
			// Both the treasure cost (product) and its ability grow linearly with level.
			item.product += item.plusProduct * item.level;
			item.ability += item.plusAbility * item.level;
		}

		// _giftBox is 1-based. A fresh save holds 0 and is moved to 1 so that the gift box handler
		// indexes m_GiftBoxStage[0].
		if (gd._giftBox == 0)
			gd._giftBox = 1;

		// Runs after the saved levels are applied, so the attack reflects the restored weapons.
		SetWeaponAttack();
	}

	void FindGameObjects()
	{
		Transform t = transform;

		m_MainBoard = t.FindChild("Panel/MainBoard").gameObject;
		m_Shake = t.FindChild("Panel").GetComponent<Shake>();
		m_Enemy = t.FindChild("Panel/MainBoard/Enemy").GetComponent<EnemyController>();
		m_Hero = t.FindChild("Panel/MainBoard/Hero").GetComponent<HeroController>();
		// Holds the four hero models objHero0 to objHero3; the index is the hero number.
		m_Hero.objHero = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			m_Hero.objHero[i] = m_Hero.transform.FindChild("objHero" + i).gameObject;
			m_Hero.objHero[i].GetComponent<Animator>();
			m_Hero.objHero[i].GetComponent<HeroCollider>();
		}

		objTimeWarpKey.GetComponent<Animator>();
		objTimeWarpKey.GetComponent<TimeWarpKeyCollider>();
		objTimeWarpKey.SetActive(false);
		uguiBossEndSprite.gameObject.SetActive(false);

		m_QuestBoard = questBoardObj.GetComponent<QuestBoard>();
		m_WeaponBoard = weaponBoardObj.GetComponent<WeaponBoard>();
		m_TreasureBoard = treasureBoardObj.GetComponent<TreasureBoard>();
		GameObject itemBoardObj = t.FindChild("itemBoardObj").gameObject;
		GameObject gemBoardObj = t.FindChild("gemBoardObj").gameObject;
		itemBoardObj.GetComponent<ItemBoard>();
		gemBoardObj.GetComponent<GemBoard>();
		m_BoardObj = new GameObject[] { questBoardObj, weaponBoardObj, treasureBoardObj, itemBoardObj, gemBoardObj };

		// 아래 탭 : 메뉴 순서의 토글
		m_DownBoard = t.FindChild("DownBoard").GetComponent<DownBoard>();
		// One toggle per menu tab, found by the name in m_TabNames.
		m_DownBoard.objBoardToggle = new GameObject[(int)eMENUSTATE.TOTAL];
		for (int i = 0; i < (int)eMENUSTATE.TOTAL; i++)
		{
			// A copy per iteration, so each delegate captures its own tab index and not the shared
			// loop variable.
			int index = i;
			m_DownBoard.objBoardToggle[i] = m_DownBoard.transform.FindChild(m_TabNames[i]).gameObject;
			m_Toggle[i] = m_DownBoard.objBoardToggle[i].GetComponent<UIToggle>();
			EventDelegate.Add(m_Toggle[i].onChange, delegate { OnBoardToggle(index); });
		}

		m_HeroSelectObj = t.FindChild("HeroSelect").gameObject;
		// Stays hidden until ChangeHeroSelectSprite(true).
		m_HeroSelectObj.SetActive(false);

		m_WorldObj = t.FindChild("World").gameObject;
		m_World = m_WorldObj.GetComponent<World>();
		m_WorldObj.transform.FindChild("WorldStage").GetComponent<WorldStage>();
		m_WorldObj.SetActive(false);

		m_GoldText = t.FindChild("TopBoard/GoldText").GetComponent<UILabel>();
		m_GemText = t.FindChild("TopBoard/GemText").GetComponent<UILabel>();
		m_KeyText = t.FindChild("TopBoard/KeyText").GetComponent<UILabel>();
		m_StageText = t.FindChild("TopBoard/StageText").GetComponent<UILabel>();
		m_OptionBtnObj = t.FindChild("TopBoard/OptionBtn").gameObject;
		m_WorldBtnObj = t.FindChild("TopBoard/WorldBtn").gameObject;
		m_LuckyBonusBtnObj = t.FindChild("TopBoard/LuckyBonusBtn").gameObject;
		m_AdFairyBtnObj = t.FindChild("TopBoard/AdFairyBtn").gameObject;
		m_GiftBoxBtnObj = t.FindChild("TopBoard/GiftBoxBtn").gameObject;
	}

	void InitHUD()
	{
		UIEventListener.Get(m_Enemy.gameObject).onClick = (sender) =>
		{
			// Taps only count during FIGHT; each accepted tap raises the tap counter and plays the
			// hit sound.
			if (!enemyClickDmgYes)
				return;

			GameDataManager.instance._touchablesLB++;
			GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.TabDamageIng);
			m_Enemy.enemyTriggerEnter(true);
		};

		UIEventListener.Get(m_OptionBtnObj).onClick = (sender) =>
		{
			OptionPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Option) as OptionPopup;
			popup.SetMessageText(string.Empty);
		};

		UIEventListener.Get(m_WorldBtnObj).onClick = (sender) =>
		{
			GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);
			GLS.Inst.TapjoyMgr.CreateWorldMap1Placement();

			// Only on the first opening does the map start at the current world, capped at
			// WORLD_TOTAL.
			if (m_World.worldIndex == 0)		// World 는 Start 에서 이름을 그린다
				m_World.worldIndex = Math.Min(GameDataManager.instance._worldStage, WORLD_TOTAL);
			worldStart = true;
			m_WorldObj.SetActive(true);
		};

		UIEventListener.Get(m_LuckyBonusBtnObj).onClick = (sender) =>
		{
			LuckyBonusPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.LuckyBonus) as LuckyBonusPopup;
			popup.SetMessageText();
		};

		UIEventListener.Get(m_AdFairyBtnObj).onClick = (sender) =>
		{
			AdFairyPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.AdFairy) as AdFairyPopup;
			popup.SetMessageText();
			popup.SetDelegate(AdFairyConfirmDele);
		};

		UIEventListener.Get(m_GiftBoxBtnObj).onClick = (sender) =>
		{
			GameDataManager gd = GameDataManager.instance;
			GiftBoxPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.GiftBox) as GiftBoxPopup;
			// Passes the box number when it can be claimed, otherwise 0. For example, _giftBox 1
			// with _stageAccrue 150 passes 1, because 150 >= 140.
			popup.SetMessageText(gd._stageAccrue >= m_GiftBoxStage[gd._giftBox - 1] ? gd._giftBox : 0);
			popup.SetDelegate(GiftBoxConfirmDele);
		};
	}

	// 게임 씬의 리스트 : 프리팹 복제, 행마다 하나
	T[] MakeList<T>(T[] old, int count, Transform parent, string prefab, string name) where T : Component
	{
		// Old rows are hidden before Destroy because Unity defers the destruction to the end of
		// the frame.
		if (old != null)
		{
			foreach (T list in old)
			{
				// Unity's null check also skips rows that have already been destroyed.
				if (list == null)
					continue;
				list.gameObject.SetActive(false);
				Destroy(list.gameObject);
			}
		}

		T[] lists = new T[count];
		for (int i = 0; i < count; i++)
		{
			GameObject go = Instantiate(Resources.Load(SCENE_RES_PATH + prefab)) as GameObject;
			go.name = name + (i + 1);
			go.transform.parent = parent;
			// Rows stack 123 units downward, so the third row sits at y = -246.
			go.transform.localPosition = new Vector3(0, -123 * i, 0);
			go.transform.localScale = Vector3.one;
			lists[i] = go.GetComponent<T>();
		}
		return lists;
	}

	void SetWeaponList()
	{
		ShopItemData[] weapons = GLS.Inst.GameMgr.weaponItems;
		m_WeaponList = MakeList(m_WeaponList, weapons.Length, m_WeaponBoard.ScrollViewObject.transform, "WeaponShopList", "Weapon");
		for (int i = 0; i < m_WeaponList.Length; i++)
			m_WeaponList[i].SetShopData(weapons[i]);
	}

	// 시작 팩은 산 뒤에는 빠진다
	public void LoadGemData(ShopItemData[] gems)
	{
		// The start pack is gems[0]. Once bought, the list skips it and row i shows gems[i+1].
		int start = GameDataManager.instance._startPackNewUse > 0 ? 1 : 0;
		m_GemList = MakeList(m_GemList, gems.Length - start, m_BoardObj[(int)eMENUSTATE.GEM].transform.FindChild("ScrollViewObject"), "GemShopList", "Gem");
		for (int i = 0; i < m_GemList.Length; i++)
		{
			m_GemList[i].name = "Gem" + gems[i + start].sortNo;
			m_GemList[i].SetShopData(gems[i + start]);
		}
	}

	// 공격력 = 현재 영웅이 가진 가장 높은 무기
	void SetWeaponAttack()
	{
		ShopItemData[] weapons = GLS.Inst.GameMgr.weaponItems;
		// Scans from the last weapon down, and the first one with a level above 0 sets the attack.
		// If none has a level, _attack keeps its previous value.
		for (int i = weapons.Length - 1; i >= 0; i--)
		{
			if (weapons[i].level > 0)
			{
				GameDataManager.instance._attack = weapons[i].attack;
				break;
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////
	// Boards
	/////////////////////////////////////////////////////////////////////////
	void OnBoardToggle(int index)
	{
		// onChange also fires when a toggle turns off; only a toggle turning on selects a board.
		if (m_Toggle[index].value)
			SelectBoard(index);
	}

	void SelectBoard(int index)
	{
		// Exactly one board stays active. Turning the other toggles off re-enters OnBoardToggle,
		// which ignores them because their value is false.
		for (int i = 0; i < m_BoardObj.Length; i++)
		{
			m_BoardObj[i].SetActive(i == index);
			if (i != index)
				m_Toggle[i].value = false;
		}
		m_Toggle[index].value = true;
	}

	public void ChangeHeroSelectSprite(bool weapon)
	{
		m_HeroSelectObj.SetActive(weapon);
	}

	public void SetWorldActive(bool active)
	{
		m_WorldBtnObj.SetActive(active);
	}

	public void UpdateLanguage()
	{
		m_QuestBoard.UpdateBoard();
		m_WeaponBoard.UpdateBoard();
		m_TreasureBoard.UpdateBoard();

		// Rows are rebuilt with their own item so that the localized texts refresh.
		foreach (QuestShopList list in m_QuestList) list.SetShopData(list.item);
		foreach (WeaponShopList list in m_WeaponList) list.SetShopData(list.item);
		foreach (TreasureShopList list in m_TreasureList) list.SetShopData(list.item);
		foreach (ItemShopList list in m_ItemList) list.SetShopData(list.item);
		foreach (GemShopList list in m_GemList) list.SetShopData(list.item);

		worldStart = true;
	}

	/////////////////////////////////////////////////////////////////////////
	// Update
	/////////////////////////////////////////////////////////////////////////
	void UpdateItemTime(float dt)
	{
		GameDataManager gd = GameDataManager.instance;
		// The timers are clamped at zero, so a value above 0 always means the boost is active.
		gd._itemSpeedTime = Math.Max(0, gd._itemSpeedTime - dt);
		gd._itemCoinTime = Math.Max(0, gd._itemCoinTime - dt);
		gd._itemAttackTime = Math.Max(0, gd._itemAttackTime - dt);
	}

	// 퀘스트 타이머 : 다 되면 자동 퀘스트는 바로 받고, 아니면 아이콘을 눌러 받는다
	void UpdateQuest(float dt)
	{
		GameDataManager gd = GameDataManager.instance;
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;

		for (int i = 0; i < quests.Length; i++)
		{
			ShopItemData item = quests[i];
			// The flag marks a level-up the player can afford. i <= _questNumber includes the next
			// locked quest so it can be bought to unlock it; with _questNumber 2, quests 0 and 1
			// run and quest 2 can be bought.
			item.questUpdate = i <= gd._questNumber && gd._gold >= GetQuestGoldDecrease(item.gold);

			// Only unlocked quests run timers.
			if (i >= gd._questNumber)
				continue;

			if (i < gd._autoQuestNumber)
			{
				// Auto quests pay at most once per frame and carry the remainder. With limit 10,
				// count 9.5 and a step of 1, the total 10.5 pays once and leaves 0.5. Anything
				// past a full cycle is clamped to the limit and paid in the next frame.
				float count = item.goldCountTime + dt * QuestSpeed(item);
				if (count >= item.goldLimitTime)
				{
					QuestGold(item, false);
					count -= item.goldLimitTime;
				}
				// Overwrites the 0 set by QuestGold with the carried remainder.
				item.goldCountTime = Math.Min(item.goldLimitTime, count);
			}
			else if (item.goldCountTime < item.goldLimitTime)
			{
				// Manual quests fill up to the limit, and the alarm plays only on the frame they
				// cross it.
				item.goldCountTime = Math.Min(item.goldLimitTime, item.goldCountTime + dt * QuestSpeed(item));
				if (item.goldCountTime >= item.goldLimitTime)
					GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.QuestCompleteAlarm);
			}
			else
			{
				// A full manual quest is marked as waiting for a tap through QuestIconPlay.
				item.playTimeCheck = true;
			}

			item.goldTime = item.goldCountTime / item.goldLimitTime;
			// Progress is mirrored into the save data every frame.
			gd._questNewCountTime[i] = item.goldCountTime;
		}
	}

	float QuestSpeed(ShopItemData item)
	{
		// Works out to 100/(100-d) for a time reduction of d percent. For example, d = 20 gives
		// 1.25, so a 10 s quest fills in 8 s.
		return item.goldLimitTime / GetQuestTimeDecrease(item.goldLimitTime);
	}

	void QuestGold(ShopItemData item, bool click)
	{
		// The payout is the quest's stored plusTotalGold; click payouts also count toward the
		// click gold record.
		double gold = GetQuestPlusTotalGold(item.plusTotalGold);
		GameDataManager.instance._gold += gold;
		if (click)
			GameRecordManager.instance._total_gold_clicks += gold;

		item.goldCountTime = 0;
		item.goldTime = 0;
		item.playTimeCheck = false;
		item.state = 1;
	}

	// 살 수 있는지 (questUpdate), 무료 광고 쿨타임
	void UpdateShop(float dt)
	{
		GameManager gm = GLS.Inst.GameMgr;
		GameDataManager gd = GameDataManager.instance;

		// Only the selected hero's current weapon can be upgraded. playTimeCheck marks the weapons
		// after it.
		int weaponNow = gd._weaponNumber[gd._hero];
		for (int i = 0; i < gm.weaponItems.Length; i++)
		{
			ShopItemData item = gm.weaponItems[i];
			item.questUpdate = i == weaponNow && item.level < WEAPON_LEVELMAX && gd._gold >= GetWeaponGoldDecrease(item.gold);
			item.playTimeCheck = i > weaponNow;
		}

		foreach (ShopItemData item in gm.treasureItems)
		{
			// State 1 treasures cost gems and other states cost keys. State 0 is never
			// purchasable.
			long have = item.state == 1 ? gd._gem : gd._key;
			item.questUpdate = item.state != 0 && item.level < item.levelLimit && have >= item.product;
		}

		foreach (ShopItemData item in gm.itemItems)
		{
			// Item states 0 and 1 are free items on a cooldown kept in goldCountTime. Higher
			// states are bought with gems.
			if (item.state <= 1)
			{
				if (item.goldCountTime > 0)
					item.goldCountTime = Math.Max(0, item.goldCountTime - dt);
				item.questUpdate = item.goldCountTime <= 0;
			}
			else
			{
				item.questUpdate = gd._gem >= item.product;
			}
		}
	}

	void UpdateHero()
	{
		foreach (HeroItemList list in m_HeroList)
			list.UpdateCoolTime();

		m_Hero.SetHeroSpeech();
	}

	// 적 : 달려와서 싸우고, 죽으면 골드와 다음 적. 4마리 다음 보스
	void UpdateBattle()
	{
		if (EnemyController.instance == null)
			return;

		// The first update after InitGameScene resets the enemy and hero and spawns an enemy, then
		// returns.
		if (m_eBattle == eBATTLE.NONE)
		{
			m_Enemy.enemyInitRein();
			m_Hero.initHeroAnimation();
			NextEnemy();
			return;
		}

		// The death flag is consumed once, which ends tap damage for this enemy.
		if (enemyClickYes && m_eBattle != eBATTLE.DIE)
		{
			enemyClickYes = false;
			enemyClickDmgYes = false;
			m_eBattle = eBATTLE.DIE;
		}

		if (m_eBattle == eBATTLE.RUN)
		{
			// The countdown equals the approach duration handed to enemyMake, after which FIGHT
			// starts.
			m_fRunTime -= Time.deltaTime;
			if (m_fRunTime <= 0)
			{
				m_Hero.heroAnimation(false, 0);
				enemyClickDmgYes = true;
				m_eBattle = eBATTLE.FIGHT;
			}
		}
		else if (m_eBattle == eBATTLE.DIE && m_Enemy.enemyDie)
		{
			EnemyDieGold();
			NextEnemy();
		}
	}

	void NextEnemy()
	{
		// The speed boost shortens the approach from 3 s to 2.2 s.
		float duration = GameDataManager.instance._itemSpeedTime > 0 ? 2.2f : 3f;

		m_Hero.heroAnimation(true, 1, true);
		m_Enemy.enemyMake(duration);

		m_fRunTime = duration;
		enemyClickDmgYes = false;
		m_eBattle = eBATTLE.RUN;
	}

	void EnemyDieGold()
	{
		GameDataManager gd = GameDataManager.instance;
		GameRecordManager rec = GameRecordManager.instance;

		// Base gold is raised by a percentage, then doubled by the coin boost. For example, 200
		// with a 25% bonus gives 250, or 500 while the boost is active.
		double gold = m_Enemy.enemyDieGold * (100 + gd._enemyDieGold) / 100;
		if (gd._itemCoinTime > 0)
			gold *= 2;
		gd._gold += gold;
		rec._total_gold_enemies += gold;
		gd._monsterHP = 0;

		if (gd._nowSubStage < BOSS_SUBSTAGE)
		{
			gd._nowSubStage++;
			return;
		}

		// 보스 : 다음 스테이지
		bool castle = gd._nowStage == CheckBossStage();
		rec._total_bosses_defeated++;
		rec._total_floors++;
		gd._stageAccrue++;
		gd._nowStage++;
		gd._nowSubStage = 0;
		if (gd._nowStage > gd._bestFloorsLB)
			gd._bestFloorsLB = gd._nowStage;

		// Fires only on the kill that lands exactly on stage 70.
		if (gd._nowStage == TIMEWARP_STAGE && DownBoard.instance != null)
			DownBoard.instance.TreasureIconEffect();

		if (castle)
		{
			// 성 보스 : 월드맵의 다음 성
			rec._total_castles++;
			// The field runs 1 to 7 and then moves on to the next world. In the last world, field
			// 7 stays where it is.
			if (gd._worldField < CASTLE_TOTAL)
			{
				gd._worldField++;
			}
			else if (gd._worldStage < WORLD_TOTAL)
			{
				gd._worldStage++;
				gd._worldField = 1;
			}
			worldStart = true;
			CheckHeroUnlock();
		}
	}

	void CheckHeroUnlock()
	{
		GameDataManager gd = GameDataManager.instance;

		// Starts at 1 because hero 0 is always open; the loop is bounded by both arrays. Each
		// newly met threshold unlocks its hero and shows its own popup.
		for (int i = 1; i < gd._heroLevel.Length && i < m_HeroList.Length; i++)
		{
			if (gd._heroLevel[i] > 0 || GameRecordManager.instance._total_castles < m_HeroUnlockCastle[i])
				continue;

			gd._heroLevel[i] = 1;
			m_HeroList[i].SetHeroLock(false);
			m_HeroList[i].SetNewSprite(true);

			HeroUnlockPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.HeroUnlock) as HeroUnlockPopup;
			popup.SetMessageText(i + 1, GLS.Inst.GameMgr.heroItems[i].iconName);
		}
	}

	void UpdateTutorial()
	{
		ConfigData config = GLS.Inst.ConfigData;

		// Tab and time warp tutorials start only after the main tutorial (step 99 or higher) and
		// while no popup is open.
		if (GLS.Inst.PopupMgr.HasPopup() || config.TutorialStep < 99)
			return;

		// 타임워프 튜토리얼
		if (config.TutorialStep == 99 && GameDataManager.instance._nowStage >= TIMEWARP_STAGE && DownBoard.instance != null)
		{
			config.TutorialStep = 6;
			m_DownBoard.SetTutorialStep();
			return;
		}

		// 탭의 첫 튜토리얼
		int tab = (int)_MenuState;
		// Only the first three tabs have tutorials; TOTAL and later values are skipped, which also
		// keeps the flag index in range.
		if (tab > (int)eMENUSTATE.TREASURE || m_bTabTutorial[tab] || !m_BoardObj[tab].activeSelf)
			return;

		m_bTabTutorial[tab] = true;
		if (_MenuState == eMENUSTATE.QUEST && !config.QuestTutorial)
			(GLS.Inst.PopupMgr.ShowPopup(PopupType.QuestTutorial) as QuestTutorialPopup).SetMessageText(string.Empty);
		else if (_MenuState == eMENUSTATE.WEAPON && !config.WeaponTutorial)
			(GLS.Inst.PopupMgr.ShowPopup(PopupType.WeaponTutorial) as WeaponTutorialPopup).SetMessageText(string.Empty);
		else if (_MenuState == eMENUSTATE.TREASURE && !config.TreasureTutorial)
			(GLS.Inst.PopupMgr.ShowPopup(PopupType.TreasureTutorial) as TreasureTutorialPopup).SetMessageText(string.Empty);
	}

	void UpdateButtons(float dt)
	{
		GameDataManager gd = GameDataManager.instance;
		bool tutorialEnd = GLS.Inst.ConfigData.TutorialStep >= 99;

		if (m_fAdFairyTime > 0)
			m_fAdFairyTime -= dt;

		// 광고 요정 : 광고를 다 봄
		if (GLS.Inst.TapjoyMgr.adFairyAdLoad)
		{
			GLS.Inst.TapjoyMgr.adFairyAdLoad = false;
			GameRecordManager.instance._total_ads_watched++;
			AdFairyGold();
		}

		// The lucky bonus is offered once a day, for as long as the stored date differs from
		// today.
		m_LuckyBonusBtnObj.SetActive(tutorialEnd && GLS.Inst.ConfigData.LuckyBonus != Util.GetNowDate());
		m_AdFairyBtnObj.SetActive(tutorialEnd && m_fAdFairyTime <= 0);
		// Visible while unclaimed boxes remain, that is while _giftBox is 1 to 12.
		m_GiftBoxBtnObj.SetActive(tutorialEnd && gd._giftBox <= m_GiftBoxGem.Length);
	}

	void DrawLabels()
	{
		GameDataManager gd = GameDataManager.instance;

		m_GoldText.text = Util.DoubleToStringPrint(gd._gold);
		m_GemText.text = gd._gem.ToString();
		m_KeyText.text = gd._key.ToString();
		// For example, stage 12 with sub-stage 4 shows "12-5".
		m_StageText.text = gd._nowStage + "-" + (gd._nowSubStage + 1);
	}

	/////////////////////////////////////////////////////////////////////////
	// Prices and rates
	/////////////////////////////////////////////////////////////////////////
	public double GetQuestGoldDecrease(double gold)
	{
		// A percentage discount: 1000 gold at 15 costs 850.
		return gold * (100 - GameDataManager.instance._questGoldDecrease) / 100;
	}

	public double GetQuestGoldPlus(double gold)
	{
		return gold * (100 + GameDataManager.instance._questGoldPlus) / 100;
	}

	// 레벨마다 GetQuestGoldPlus 가 더해진 합계 (QuestShopList)
	public double GetQuestPlusTotalGold(double gold)
	{
		return gold;
	}

	public float GetQuestTimeDecrease(float time)
	{
		// Uses float division, so fractional times remain.
		return time * (100 - GameDataManager.instance._questTimeDecrease) / 100f;
	}

	public double GetWeaponGoldDecrease(double gold)
	{
		return gold * (100 - GameDataManager.instance._weaponGoldDecrease) / 100;
	}

	// 다음 레벨의 비용
	public double GetGoldUpgrade(double baseGold, int level)
	{
		// For example, base 100 at level 10 gives floor(100*1.967...) = 196.
		return Math.Floor(baseGold * Math.Pow(1.07, level));
	}

	// 행운의 보너스, 광고 요정, 공유 : 열린 퀘스트 한 바퀴의 골드
	public double QuestBonusGold()
	{
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		double gold = 0;
		// Adds one payout from each unlocked quest.
		for (int i = 0; i < GameDataManager.instance._questNumber && i < quests.Length; i++)
			gold += GetQuestPlusTotalGold(quests[i].plusTotalGold);
		return gold;
	}

	// 성 보스의 스테이지
	public int CheckBossStage()
	{
		GameDataManager gd = GameDataManager.instance;
		// For example, world 2, field 3 gives (7+3)*100 = 1000.
		return ((gd._worldStage - 1) * CASTLE_TOTAL + gd._worldField) * CASTLE_STAGE;
	}

	/////////////////////////////////////////////////////////////////////////
	// Purchases
	/////////////////////////////////////////////////////////////////////////
	public void SetQuestData(int index)
	{
		GameDataManager gd = GameDataManager.instance;
		ShopItemData item = GLS.Inst.GameMgr.questItems[index];

		// The price is based on the level before the purchase; item.level itself is not changed
		// here.
		gd._gold -= GetQuestGoldDecrease(item.gold);

		// 첫 레벨 : 퀘스트가 열리고 바로 받을 수 있다
		if (item.level == 0)
		{
			// _questNumber only grows. The first purchase of quest index 3 raises it to 4 when it
			// was lower.
			if (gd._questNumber < index + 1)
				gd._questNumber = index + 1;
			item.goldCountTime = item.goldLimitTime;
		}
	}

	public void SetWeaponData(int index)
	{
		GameDataManager gd = GameDataManager.instance;
		ShopItemData[] weapons = GLS.Inst.GameMgr.weaponItems;

		gd._gold -= GetWeaponGoldDecrease(weapons[index].gold);

		// 최대 레벨 : 다음 무기가 열린다
		if (weapons[index].level + 1 >= WEAPON_LEVELMAX && index + 1 < weapons.Length)
			gd._weaponNumber[gd._hero] = index + 1;
	}

	public void SetTreasureData(int index)
	{
		ShopItemData item = GLS.Inst.GameMgr.treasureItems[index];

		// Uses the same currency rule as UpdateShop: state 1 costs gems, other states cost keys.
		if (item.state == 1)
			GameDataManager.instance._gem -= item.product;
		else
			GameDataManager.instance._key -= item.product;
	}

	// 보물 (sortNo) 의 능력치
	public void SetAbilityData(int sortNo, int ability)
	{
		GameDataManager gd = GameDataManager.instance;

		switch (sortNo)
		{
		case 1: gd._keyPlus = ability; break;
		case 2: gd._attackPlus = ability; break;
		// Critical values are set as base plus ability, not added on top.
		case 3: gd._critical = CRITICAL_BASE + ability; break;
		case 4: gd._criProbability = CRIPROBABILITY_BASE + ability; break;
		case 5:
			// Applies only the difference from the old percentage, so it must run before
			// _questGoldPlus is overwritten. For example, plusGold 10, level 3, and a change from
			// 20 to 30 add 10*10/100*3 = 3.
			foreach (ShopItemData quest in GLS.Inst.GameMgr.questItems)	// 열린 퀘스트에 바로 (ApplySaveData 처럼)
				quest.plusTotalGold += quest.plusGold * (ability - gd._questGoldPlus) / 100 * quest.level;
			gd._questGoldPlus = ability;
			break;
		case 6: gd._questTimeDecrease = ability; break;
		case 7: gd._questGoldDecrease = ability; break;
		case 8: gd._weaponGoldDecrease = ability; break;
		case 9: gd._attackTime = ability; break;
		case 10: gd._enemyDieGold = ability; break;
		}

		// Rows are refreshed because prices or payouts may have changed.
		foreach (QuestShopList list in m_QuestList) list.SetShopData(list.item);
		foreach (WeaponShopList list in m_WeaponList) list.SetShopData(list.item);
	}

	public void SetItemData(int index)
	{
		GameManager gm = GLS.Inst.GameMgr;
		GameDataManager gd = GameDataManager.instance;
		ShopItemData item = gm.itemItems[index];
		// The coin base is the payout of the highest unlocked quest, or of quest 0 when fewer than
		// two are open.
		double coin = gm.questItems[gd._questNumber > 1 ? gd._questNumber - 1 : 0].plusTotalGold;

		gd._gem -= item.product;

		switch (item.state)
		{
		// For example, a coin base of 40 gives ceil(60)*1000 = 60000 gold; state 3 gives ten times
		// as much.
		case 2: gd._gold += Math.Ceiling(coin * 150 / 100) * 1000; gd._itemCoin++; break;
		case 3: gd._gold += Math.Ceiling(coin * 150 / 100) * 1000 * 10; gd._itemMassiveCoin++; break;
		// Boosts add 600 s each, so repeated purchases stack.
		case 4: gd._itemSpeedTime += ITEM_TIME; gd._itemSwiftboot++; break;
		case 5: gd._itemCoinTime += ITEM_TIME; gd._itemWealthDoubler++; break;
		case 6: gd._itemAttackTime += ITEM_TIME; gd._itemRageBooster++; break;
		}
	}

	public void SetSpeedItemData(float seconds)
	{
		GameDataManager.instance._itemSpeedTime += seconds;
	}

	// 다 된 퀘스트를 받는다
	public void QuestIconPlay(int sortNo)
	{
		// sortNo is 1-based.
		ShopItemData item = GLS.Inst.GameMgr.questItems[sortNo - 1];

		// Only a full timer pays.
		if (item.goldCountTime < item.goldLimitTime)
			return;

		GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.TouchGoldAcquire);
		QuestGold(item, true);
	}

	// 다음 자동 퀘스트 : 0 = 골드, 1 = 젬
	public void QuestPlay(int kind)
	{
		GameDataManager gd = GameDataManager.instance;
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		// Auto quests unlock in order, and n is the next one.
		int n = gd._autoQuestNumber;

		if (n >= quests.Length)
			return;

		if (kind == 0)
			gd._gold -= GetQuestGoldDecrease(quests[n].autoQuestGold);
		else
			gd._gem -= quests[n].autoQuestGem;

		gd._autoQuestNumber++;
		quests[n].playTimeCheck = false;
		m_QuestList[n].SetIconBg();
	}

	public bool CheckAutoQuestGold()
	{
		GameDataManager gd = GameDataManager.instance;
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		int n = gd._autoQuestNumber;

		// Auto mode can only be bought for a quest that is already unlocked.
		return n < quests.Length && n < gd._questNumber && gd._gold >= GetQuestGoldDecrease(quests[n].autoQuestGold);
	}

	public bool CheckAutoQuestGem()
	{
		GameDataManager gd = GameDataManager.instance;
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		int n = gd._autoQuestNumber;

		return n < quests.Length && n < gd._questNumber && gd._gem >= quests[n].autoQuestGem;
	}

	public string SetAutoQuestGold()
	{
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		int n = GameDataManager.instance._autoQuestNumber;

		// Shows the localized "max" once every quest is automatic.
		if (n >= quests.Length)
			return Localization.Get("max");
		return Util.DoubleToStringPrint(GetQuestGoldDecrease(quests[n].autoQuestGold));
	}

	public string SetAutoQuestGem()
	{
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		int n = GameDataManager.instance._autoQuestNumber;

		if (n >= quests.Length)
			return Localization.Get("max");
		return quests[n].autoQuestGem.ToString();
	}

	/////////////////////////////////////////////////////////////////////////
	// Hero, enemy
	/////////////////////////////////////////////////////////////////////////
	public void HeroItemClick(HeroItemList item)
	{
		// When CheckHeroPopup returns true, the selection stops here.
		if (item.CheckHeroPopup())
			return;

		GameDataManager gd = GameDataManager.instance;
		int hero = item.SetHeroNumber();

		// Swaps the animator from the old hero to the new one before the index changes elsewhere.
		m_Hero.InActiveHeroAnimator(gd._hero);
		gd._hero = hero;
		m_Hero.ActiveHeroAnimator(hero);

		for (int i = 0; i < m_HeroList.Length; i++)
		{
			m_HeroList[i].SetSelect(i == hero);
			m_HeroList[i].SetHeroCoolTime(i != hero);
		}
		item.SetNewSprite(false);

		// 영웅의 무기
		GLS.Inst.GameMgr.MakeWeaponItems();
		SetWeaponList();
		SetWeaponAttack();
		m_WeaponBoard.UpdateBoard();
		m_WeaponBoard.AutoScrollView();
	}

	public void ShakeEffectStart()
	{
		m_Shake.StartShake(new GameObject[] { m_MainBoard });
	}

	public void TimeWarpKeyAnimation()
	{
		objTimeWarpKey.SetActive(false);
	}

	/////////////////////////////////////////////////////////////////////////
	// Time warp
	/////////////////////////////////////////////////////////////////////////
	public int GetTimeWarpKey()
	{
		// Uses integer math. For example, stage 87 with keyPlus 25 gives 8 + 8*25/100 = 10 keys.
		int key = GameDataManager.instance._nowStage / 10;
		return key + key * GameDataManager.instance._keyPlus / 100;
	}

	/// <summary>
	/// Pays the reward, waits one frame, then resets the run.
	/// </summary>
	public IEnumerator DungeonClearConfirmDele()
	{
		TimeWarpReward();
		yield return null;
		InitReincarnation();
	}

	void TimeWarpReward()
	{
		GameDataManager gd = GameDataManager.instance;
		int key = GetTimeWarpKey();

		gd._key += key;
		gd._keyAccrue += key;
		gd._timewarps++;
		GameRecordManager.instance._total_tiimewarps++;
		GameRecordManager.instance._total_key_earned += key;

		// Flattened castle index; world 2, field 3 gives 2 + 7 = 9. Stars stop at 5.
		int field = (gd._worldField - 1) + (gd._worldStage - 1) * CASTLE_TOTAL;
		if (gd._worldStar[field] < 5)
			gd._worldStar[field]++;
	}

	// 타임워프 : 스테이지 1 부터 (열쇠, 젬, 보물, 영웅은 남는다)
	public void InitReincarnation()
	{
		GameDataManager gd = GameDataManager.instance;
		ConfigData config = GLS.Inst.ConfigData;

		// At tutorial step 10, this path also pays the time warp reward.
		if (config.TutorialStep == 10)
			TimeWarpReward();

		gd._gold = START_GOLD;
		gd._nowStage = 1;
		gd._nowSubStage = 0;
		gd._monsterHP = 0;
		gd._worldStage = 1;
		gd._worldField = 1;
		gd._questNumber = 0;
		gd._autoQuestNumber = 0;
		// The replacement arrays keep their lengths, and every value is zero.
		gd._questNewLevel = new int[gd._questNewLevel.Length];
		gd._questNewCountTime = new float[gd._questNewCountTime.Length];
		gd._weaponNumber = new int[gd._weaponNumber.Length];
		for (int i = 0; i < gd._weaponLevel.Length; i++)
		{
			gd._weaponLevel[i] = new int[gd._weaponLevel[i].Length];
			// Each hero restarts with its first weapon at level 1.
			gd._weaponLevel[i][0] = 1;
		}

		// Rebuilds the lists from the reset data and puts the battle back to NONE.
		InitGameScene();
		SelectBoard((int)eMENUSTATE.QUEST);

		if (config.TutorialStep >= 10)
			SetWorldActive(true);
		if (config.TutorialStep == 10)
			m_DownBoard.SetTutorialStep();

		// Both the game data and the records are saved right away.
		gd.FileGameDataSave();
		GameRecordManager.instance.FileGameRecordSave();
	}

	/////////////////////////////////////////////////////////////////////////
	// Popups
	/////////////////////////////////////////////////////////////////////////
	// 자리를 비운 동안 퀘스트가 번 골드
	void OfflineGold()
	{
		GameDataManager gd = GameDataManager.instance;

		// 0 means no logout time has been stored.
		if (gd._lastLogoutTime == 0)
			return;

		// The logout time is stored as a DateTime binary. A zero or negative gap, for example
		// after the clock moved back, credits nothing.
		float sec = (float)(DateTime.Now - DateTime.FromBinary(gd._lastLogoutTime)).TotalSeconds;
		if (sec <= 0)
			return;

		// Boost timers also run down during the offline time.
		UpdateItemTime(sec);

		double gold = 0;
		ShopItemData[] quests = GLS.Inst.GameMgr.questItems;
		for (int i = 0; i < gd._questNumber && i < quests.Length; i++)
		{
			ShopItemData item = quests[i];
			// Auto quests pay floor(count/limit) times and keep the remainder. With limit 60,
			// progress 10 and 300 s at speed 1, the count 310 pays 5 times and leaves 10. Manual
			// quests only fill up to the limit.
			double count = item.goldCountTime + sec * QuestSpeed(item);

			if (i < gd._autoQuestNumber)
			{
				double times = Math.Floor(count / item.goldLimitTime);
				gold += times * GetQuestPlusTotalGold(item.plusTotalGold);
				count -= times * item.goldLimitTime;
			}
			item.goldCountTime = Math.Min(item.goldLimitTime, (float)count);
			item.goldTime = item.goldCountTime / item.goldLimitTime;
		}

		// Timers are already updated; the popup appears only when gold was earned.
		if (gold <= 0)
			return;

		gd._gold += gold;
		OfflineGoldPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.OfflineGold) as OfflineGoldPopup;
		popup.SetMessageText(Util.DoubleToStringPrint(gold));
	}

	void OnApplicationPause(bool pause)
	{
		// Credits offline gold again when the app resumes.
		if (!pause && m_bLoad)
			OfflineGold();
	}

	// 광고 요정 : 하루 한 번 공유, 아니면 광고
	void AdFairyConfirmDele(bool yes)
	{
		if (!yes)
			return;

		// The first confirm each day shares a link for the reward; later ones show an ad instead.
		if (GLS.Inst.ConfigData.GameFacebookShare != Util.GetNowDate())
		{
			FB.ShareLink(new Uri("https://app.example/share"),
				"Let’s play together!",
				"I can play this while doing other important things in life!",
				new Uri("https://images.example/share_1200x628.png"),
				AdFairyShareCallback);
		}
		else
		{
			GLS.Inst.TapjoyMgr.CreateAdFairyAdPlacement();
		}
	}

	void AdFairyShareCallback(IShareResult result)
	{
		// A cancelled share or one with an error gives no reward and leaves the daily share
		// unused.
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
			return;

		GLS.Inst.ConfigData.GameFacebookShare = Util.GetNowDate();
		GLS.Inst.TapjoyMgr.CreateAdFairyFBSharePlacement();
		AdFairyGold();
	}

	void AdFairyGold()
	{
		GameDataManager.instance._gold += QuestBonusGold();
		// Hides the fairy button for 300 s.
		m_fAdFairyTime = AD_FAIRY_TIME;
	}

	void GiftBoxConfirmDele(bool receive)
	{
		if (!receive)
			return;

		GameDataManager gd = GameDataManager.instance;
		// n is the 0-based index of the box being claimed. The counter then advances and the data
		// is saved.
		int n = gd._giftBox - 1;

		gd._gem += m_GiftBoxGem[n];
		gd._key += m_GiftBoxKey[n];
		gd._keyAccrue += m_GiftBoxKey[n];
		GameRecordManager.instance._total_gem_earned += m_GiftBoxGem[n];
		GameRecordManager.instance._total_key_earned += m_GiftBoxKey[n];
		gd._giftBox++;

		gd.FileGameDataSave();
	}
}
