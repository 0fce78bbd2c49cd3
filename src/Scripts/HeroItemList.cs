/*
 * One hero slot in the selection list. SetData binds a ShopItemData and its icon, and the Set
 * methods toggle the select frame, the lock overlay with its mask, the new badge and the cooldown
 * overlay. A tap forwards this slot to eventReciver via SendMessage, and a long touch opens the
 * hero popup instead.
 */
using UnityEngine;

public class HeroItemList : MonoBehaviour
{
    public UISprite icon;
    public UIPanel panelHero;
    public GameObject objHeroSelect;
    public GameObject objHeroLock;
    public UISprite heroMask;
    public UISprite heroCoolTime;
    public UISprite heroNew;
    /// <summary>
    /// Set while the long-touch popup is open so a tap that ends the long press is ignored; the
    /// popup's callback clears it.
    /// </summary>
    private bool hasLongTouch = false;
    public string ClickFunctionName = "HeroItemClick";
    public GameObject eventReciver;
    private float coolTime;

	private ShopItemData _item;
	public ShopItemData item
	{
		get {
			return _item;
		}
	}

	void Start()
	{
		
	}
	
	public void SetData( ShopItemData data ){
		_item = data;

		icon.spriteName = _item.iconName;
		
		SetNewSprite(false);
	}
		
	void Update()
	{
	}
	
	public void OnClick()
	{
		if( eventReciver == null || hasLongTouch || GLS.Inst.ConfigData.TutorialStep < 99 )
			return;
		
		GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.Character_Unlock );
		
		eventReciver.SendMessage( ClickFunctionName, this );
	}
	
	public void LongTouch()
	{
		if( GLS.Inst.ConfigData.TutorialStep < 99 )
			return;
		
		hasLongTouch = true;
		
		HeroPopup popup = GLS.Inst.PopupMgr.ShowPopup( PopupType.Hero ) as HeroPopup;
		popup.SetMessageText( _item.sortNo, _item.iconName );
		popup.SetDelegate( LongTouchCallBack );
	}
	
	private void LongTouchCallBack()
	{
		hasLongTouch = false;
	}
	
	public bool CheckHeroPopup()
	{
		if(objHeroLock.activeSelf || objHeroSelect.activeSelf || heroCoolTime.gameObject.activeSelf)
			return true;
		
		return false;
		
	}
	
	public void SetSelect( bool sel )
	{
	 	objHeroSelect.SetActive( sel );
	}

    public void SetSelectHero(int width, int clipHeight)
    {
	}
	
	public void SetHeroLock(bool sel)
	{
		objHeroLock.SetActive( sel );
		heroMask.enabled = sel;
	}
	
	public int SetHeroNumber()
	{
		// sortNo is 1-based, so this returns the hero's 0-based index.
		return (_item.sortNo - 1);
	}
	
	public void SetNewSprite( bool sel )
	{
		heroNew.enabled = sel;
	}
	
	public void SetHeroCoolTime( bool sel )
	{
		// A locked slot never shows the cooldown overlay.
		if( !objHeroLock.activeSelf )
		    heroCoolTime.gameObject.SetActive( sel );
	}

    public void UpdateCoolTime()
    {
        // The owner must call this every frame, since Update is empty. The fill drops from 1 to 0
        // over 2 seconds; for example, 0.5 s elapsed gives 0.75. coolTime resets only when the
        // fill runs out.
        if (heroCoolTime.gameObject.activeSelf)
        {
            coolTime += Time.deltaTime;
            heroCoolTime.fillAmount = 1.0f - (coolTime / 2f);
            if (heroCoolTime.fillAmount <= 0)
            {
                coolTime = 0f;
                heroCoolTime.fillAmount = 0;
                heroCoolTime.gameObject.SetActive(false);
            }
        }
    }
}
