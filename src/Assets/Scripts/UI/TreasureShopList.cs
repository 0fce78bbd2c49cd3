/*
 * Drives one row of the treasure shop. SetShopData copies a ShopItemData into the row: state 0
 * shows the name and reborn text with no price, while other states show the name with level plus
 * the next gain and price, or "max" once level reaches levelLimit. Start wires the reborn button
 * (time warp popup from stage 70, alert before that) and the buy button: state 1 opens a gem
 * confirmation whose callback applies the level-up, and other nonzero states apply it at once with
 * a sound. Update restyles the row every frame from item.questUpdate, so SetShopData must run
 * before the first frame.
 */
using UnityEngine;

public class TreasureShopList : MonoBehaviour 
{
	private const int		TIMEWARP_STAGE = 70;					// 타임워프 가능스테이지증
	
	public UISprite			icon;									// 보물 아이콘
	public UILabel			txtEa;									// 보물 이름
	public UILabel			txtInfo;								// 설명
	public UILabel			txtReborn;								// reborn 1
	public UILabel			txtPlus;								// 증가 +
	public UILabel			txtConsume;								// claiming 2
	public GameObject		objBuy;									// 구입버튼
	public GameObject		objReborn;								// 부활주문서버튼
	public UISprite			consumeIcon;							// 비용아이콘
	public UISprite			goldMask;
	
	private ShopItemData	_item;									// 데이터
	public ShopItemData     item	{ get { return _item; } }
	
	void Start()
	{
		InitHUD();	
	}
	
	public void SetShopData(ShopItemData data)
	{
		_item					= data;
		icon.spriteName			= _item.iconName;
		// Text keys are one above sortNo: sortNo 2 reads "treasureInfo3" and "treasure3", with
		// ability filled into the info format.
		txtInfo.text			= string.Format(Localization.Get("treasureInfo" + (_item.sortNo + 1)), _item.ability);
		
		if (_item.state == 0)
		{
			txtEa.text			= Localization.Get("treasure" + (_item.sortNo + 1));	
			txtReborn.enabled	= true;
			txtPlus.enabled		= false;
			txtConsume.enabled	= false;
			consumeIcon.enabled	= false;
		}

		else
		{
			txtEa.text			= Localization.Get("treasure" + (_item.sortNo + 1)) + " " + Localization.Format("boardLv", _item.level);
			txtReborn.enabled	= false;
			objReborn.SetActive(false);
			
			if (_item.level < _item.levelLimit)
			{
				// States 1 and 2 show the gain as a percentage, so plusAbility 5 reads "+ 5%";
				// other states show "+ 5".
				if (_item.state == 1 || _item.state == 2) txtPlus.text = "+ " + _item.plusAbility + "%";
				else                                      txtPlus.text = "+ " + _item.plusAbility;
				txtConsume.text		= _item.product.ToString();
			}
			else
			{
				txtPlus.text		= string.Empty;
				txtConsume.text		= Localization.Get("max");
			}
			// State 1 prices in cash and shows the cash icon; every other nonzero state shows the
			// key icon.
			if (_item.state == 1) consumeIcon.spriteName = "icon_cash_01";
			else                  consumeIcon.spriteName = "icon_key"	 ;		
		}
	}
	
	private void InitHUD()
	{		
		// 부활이벤트 이 부분을 클릭했을 때
		UIEventListener.Get(objReborn).onClick 
		= (GameObject sender) =>
		{
			// The reborn popup opens only once the player's current stage is at least
			// TIMEWARP_STAGE.
			if (GameDataManager.instance._nowStage >= TIMEWARP_STAGE)
			{
				TimeWarpPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.TimeWarp) as TimeWarpPopup;
				popup.SetMessageText();
				popup.SetDelegate(ReinBuyConfirmDele);
			}
			else
			{
				AlertPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				popup.SetMessageText(Localization.Get("timeWarpTitle"), Localization.Get("noRein"));
				popup.SetDelegate(TimeWarpAlertDele);
			}
		};
		
		// 보물 구입 이 부분을 클릭했을 때
		UIEventListener.Get(objBuy).onClick 
		= (GameObject sender) =>
		{
			
			if (_item.state == 0)
			{ }
			
			else if (_item.state == 1)
			{
				GemBuyPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.GemBuy) as GemBuyPopup;
				// The price shown in the confirmation comes from GameMgr.treasureItems at index
				// sortNo - 1.
				popup.SetMessageText(string.Format(Localization.Get("gemBuy"), Localization.Get("treasure" + (_item.sortNo + 1))), GLS.Inst.GameMgr.treasureItems[_item.sortNo - 1].product.ToString());
				popup.SetDelegate(TreasureBuyConfirmDele);
			}
			
			else
			{
				GLS.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GoldEnemy);
				GameUIManager.instance.SetTreasureData(_item.sortNo - 1);
				
				// 데이터 갱신
				_item.level++;
		
				// 데이터 총 레벨업 갱신 타워업과 보물 레벨업
				GameRecordManager.instance._total_soulpower_upgrades += 1;
								
				// Level is stored at sortNo - 1, so sortNo 2 writes _treasureLevel[1].
				GameDataManager.instance._treasureLevel[_item.sortNo - 1] = _item.level;	
				// Each level raises the price and ability by their plus amounts: product 100 with
				// plusProduct 20 becomes 120.
				_item.product	= _item.product		+ _item.plusProduct;
				_item.ability	= _item.ability		+ (_item.plusAbility);				
				GameUIManager.instance.SetAbilityData(_item.sortNo, _item.ability);
				
				//버튼 숨김. 리스트 업데이트
				objBuy.SetActive(false);
				// Redraws the row from the updated item, so the price switches to "max" when level
				// reaches levelLimit.
				SetShopData(_item);

				// Tapjoy Virtual Good Purchased Publish.
				GLS.Inst.TapjoyMgr.CreateVirtualGoodPurchasedPlacement();
			}
		};			

	}
	
	private void TreasureBuyConfirmDele(bool buy)
	{
		
		// Runs the same level-up as the direct buy branch, minus the sound and soul power upgrade
		// count; a declined confirmation changes nothing.
		if (buy)
		{
			GameUIManager.instance.SetTreasureData(_item.sortNo - 1);
			
			// 데이터 갱신
			_item.level++;
			GameDataManager.instance._treasureLevel[_item.sortNo - 1] = _item.level;	
			_item.product	= _item.product		+ _item.plusProduct;
			_item.ability	= _item.ability		+ (_item.plusAbility);				
			GameUIManager.instance.SetAbilityData(_item.sortNo, _item.ability);
			
			//버튼 숨김. 리스트 업데이트
			objBuy.SetActive(false);
			SetShopData(_item);
			
			// Tapjoy Virtual Good Purchased Publish.
			GLS.Inst.TapjoyMgr.CreateVirtualGoodPurchasedPlacement();
		}
		
		else
		{
		}
	}
	
	
	
	private void ReinBuyConfirmDele(bool value)
	{
	}
	
	private void TimeWarpAlertDele()
	{ }	

	void Update()
	{
		// The buy button and gold mask follow questUpdate every frame, overriding the hide done
		// after a purchase.
		objBuy.SetActive(_item.questUpdate);
		
		goldMask.enabled = !_item.questUpdate;
		
		if (_item.questUpdate)
		{
			txtPlus.color				= new Color(1f, 0.8706f, 0f);
			
			txtConsume.effectStyle		= UILabel.Effect.Outline;
			txtConsume.effectColor		= new Color(0.5882f, 0.2706f, 0.0588f);
			txtConsume.color			= new Color(1f, 1f, 1f);
		}
		
		else
		{
			txtPlus.color				= new Color(0.7568f, 0.7568f, 0.7568f);
			
			txtConsume.effectStyle		= UILabel.Effect.None;
			txtConsume.color			= new Color(0.7568f, 0.7568f, 0.7568f);
		}
	}
}
