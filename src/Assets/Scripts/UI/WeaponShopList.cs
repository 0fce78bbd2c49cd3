/*
 * Drives one row of the weapon shop. SetShopData writes name, level coloured by sortNo band, total
 * attack, the next gain and the discounted price from GameUIManager.GetWeaponGoldDecrease, or
 * "max" at WEAPON_LEVELMAX. The buy button advances the tutorial from step 5, counts the upgrade,
 * raises the level and price, adds attack after the first level, and writes level and attack into
 * GameDataManager before redrawing. Update shows the buy button from questUpdate and the mask from
 * playTimeCheck.
 */
using UnityEngine;

public class WeaponShopList : MonoBehaviour 
{
	public UISprite			icon;									// 무기 아이콘
	public UILabel			txtEa;									// 무기 이름
	public UILabel			txtLevel;								// 레벨
	public UILabel			txtAttack;								// 전체공격력
	public UILabel			txtAtk;									// Atk
	public UILabel			txtAttackPlus;							// 공격력 증가
	public UILabel			txtGold;								// 비용
	public GameObject		objWeaponSell;						 	// 구입버튼
	public GameObject		objWeaponMask;

	private ShopItemData	_item;									// 데이터
	public  ShopItemData    item	{ get { return _item; } }

	void Start()
	{
		InitHUD();	
	}	
	
	public void SetShopData(ShopItemData data)
	{
		_item					= data;
		icon.spriteName			= _item.iconName;
		txtEa.text				= Localization.Get("weapon" + _item.sortNo);
		txtLevel.text			= Localization.Format("boardLv", _item.level);
		txtAttack.text			= Util.DoubleToStringPrint(_item.attack);
		
		// Colour bands: 1 to 9 gold, 10 to 19 green, 20 to 39 cyan, 40 and up violet; sortNo 25
		// turns cyan, and sortNo 0 or below keeps the label's current colour.
		if (_item.sortNo >=  1 && _item.sortNo <=  9) txtLevel.color = new Color(1f,  0.8706f, 0f);
		if (_item.sortNo >= 10 && _item.sortNo <= 19) txtLevel.color = new Color(0.3333f, 1f, 0.3490f);
		if (_item.sortNo >= 20 && _item.sortNo <= 39) txtLevel.color = new Color(0.1725f, 0.9333f, 1f);
		if (_item.sortNo >= 40                      ) txtLevel.color = new Color(0.9333f, 0.5647f, 1f);
		
		if (_item.level < GameUIManager.WEAPON_LEVELMAX)
		{
			// Level 0 shows "+ 0" because buying level 1 adds no attack; the click handler adds
			// attackPlus only when the new level is above 1.
			if (_item.level == 0)  txtAttackPlus.text = "+ 0";
			else                   txtAttackPlus.text = "+ " + Util.DoubleToStringPrint(_item.attackPlus);
			txtGold.text		= Util.DoubleToStringPrint(GameUIManager.instance.GetWeaponGoldDecrease(_item.gold));
		}
		
		else
		{
			txtAttackPlus.text	= string.Empty;
			txtGold.text		= Localization.Get("max");
		}
	}
	private void InitHUD()
	{		
		// 무기 구입 이 부분을 클릭했을 때
		UIEventListener.Get(objWeaponSell).onClick 
		= (GameObject sender) =>
		{
			// Finishing tutorial step 5 jumps the step to 99, swaps the weapon board for the quest
			// board and lets DownBoard refresh its tutorial state.
			if(GLS.Inst.ConfigData.TutorialStep == 5)
			{
				GLS.Inst.ConfigData.TutorialStep = 99;
				GameUIManager.instance.questBoardObj.SetActive(true);
				GameUIManager.instance.weaponBoardObj.SetActive(false);
				DownBoard.instance.SetTutorialStep();
			}

			
			// 데이터 갱신
			GameUIManager.instance.armedAndDangerousAch++;
			
			GameUIManager.instance.SetWeaponData(_item.sortNo - 1);
			
			_item.level++;
			
			// 데이터 총 레벨업 갱신
			GameRecordManager.instance._total_weapon_upgrades += 1;
			
			// Levels are stored per hero first, then at sortNo - 1, so sortNo 3 for the current
			// hero writes index 2.
			GameDataManager.instance._weaponLevel[GameDataManager.instance._hero][_item.sortNo - 1] = _item.level;	
			
			_item.gold		= _item.gold + (_item.plusGold);
			
			if(_item.level > 1)
				_item.attack	= _item.attack + (_item.attackPlus);
			
			// The shared attack value takes this weapon's total attack after each purchase.
			GameDataManager.instance._attack = _item.attack;	

		
			// 버튼 숨김. 리스트 업데이트
			objWeaponSell.SetActive(false);
			SetShopData(_item);
		};

        // 첫 생성시에 업그레이드 버튼을 숨긴다.
        objWeaponSell.SetActive(false);
	}

	void Update()
	{
		objWeaponSell.SetActive(_item.questUpdate);
		objWeaponMask.SetActive(_item.playTimeCheck);
		
		if (_item.questUpdate)
		{
			txtAttackPlus.color			= new Color(1f, 0.8706f, 0f);
			
			txtGold.effectStyle			= UILabel.Effect.Outline;
			txtGold.effectColor			= new Color(0.5882f, 0.2706f, 0.0588f);
			txtGold.color				= new Color(1f, 1f, 1f);			
		}
		
		else
		{
			txtAttackPlus.color			= new Color(0.7568f, 0.7568f, 0.7568f);
			
			txtGold.effectStyle			= UILabel.Effect.None;
			txtGold.color				= new Color(0.7568f, 0.7568f, 0.7568f);
		}
	}
}
