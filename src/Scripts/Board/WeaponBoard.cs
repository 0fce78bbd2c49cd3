/*
 * Shows the selected hero's portrait, name and description, and keeps the weapon list scrolled
 * near that hero's current weapon. Labels use 1-based localization keys built from the 0-based
 * hero index, so hero 0 reads "heroName1". Update locks the scroll view at tutorial step 5 and
 * unlocks it at 99 or 100. When the menu state is not WEAPON, Update claims that state, advances
 * step 4 and calls AutoScrollView.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponBoard : MonoBehaviour
{
    public static WeaponBoard instance;
    public GameObject ScrollViewObject;
    public GameObject objHeroInfo;
    public UILabel objNameText;
    public UILabel objInfoText;
    public UILabel objHeroInfoText;
    public UISprite objHeroFaceSprite;
	// Use this for initialization
    void Start()
    {
        instance = this;
        InitHUD();
        UpdateBoard();
    }
    void InitHUD()
    {
        UIEventListener.Get(objHeroInfo).onClick = (sender) =>
        {
            // The hero popup stays blocked until the tutorial reaches step 99.
            if (GLS.Inst.ConfigData.TutorialStep < 99)
                return;

            HeroPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.Hero) as HeroPopup;
            popup.SetMessageText(GameDataManager.instance._hero + 1, GLS.Inst.GameMgr.heroItems[GameDataManager.instance._hero].iconName);
        };
    }
    public void UpdateBoard()
    {
        objHeroFaceSprite.spriteName = GLS.Inst.GameMgr.heroItems[GameDataManager.instance._hero].iconName;
        objNameText.text = Localization.Get("heroName" + (GameDataManager.instance._hero + 1));
        objInfoText.text = Localization.Get("heroInfo" + (GameDataManager.instance._hero + 1));
        objHeroInfoText.text = Localization.Get("heroInfo");
    }
    // Update is called once per frame
    void Update()
    {
        if (GLS.Inst.ConfigData.TutorialStep == 5)
        {
            ScrollViewObject.GetComponent<UIScrollView>().enabled = false;
        }
        else if (GLS.Inst.ConfigData.TutorialStep == 99 || GLS.Inst.ConfigData.TutorialStep == 100)
        {
            ScrollViewObject.GetComponent<UIScrollView>().enabled = true;
        }
        
        
		if(GameUIManager.instance._MenuState != GameUIManager.eMENUSTATE.WEAPON)
		{
			if(GLS.Inst.ConfigData.TutorialStep == 4)
			{
				GLS.Inst.ConfigData.TutorialStep++;
				DownBoard.instance.SetTutorialStep();
			}
			
			GLS.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ButtonDownTab );
			GameUIManager.instance._MenuState = GameUIManager.eMENUSTATE.WEAPON;
			GameUIManager.instance.ChangeHeroSelectSprite(true);
			
            AutoScrollView();

		}
    }
    public void AutoScrollView()
    {
        // Starts from the current hero's stored weapon index, clamped to at least 0, and steps
        // back one row if that weapon is still at level 0. The index is then capped at Length - 4.
        // For example, index 5 at level 0 becomes 4, giving y = -309 + 123 * 4 = 183. With fewer
        // than four weapons the cap is negative, and the offset treats it as 0.
        int weaponNumber = GameDataManager.instance._weaponNumber[GameDataManager.instance._hero];

        if (weaponNumber < 0)
            weaponNumber = 0;

        if (weaponNumber < GLS.Inst.GameMgr.weaponItems.Length)
        {
            if (GLS.Inst.GameMgr.weaponItems[weaponNumber].level == 0)
            {
                weaponNumber--;
            }
        }


        if (GLS.Inst.GameMgr.weaponItems.Length - 4 < weaponNumber)
            weaponNumber = GLS.Inst.GameMgr.weaponItems.Length - 4;

       

        SpringPanel.Begin(ScrollViewObject, new Vector3(0, (-309 + 123 *(weaponNumber<0?0:weaponNumber)), 0), 1e+11f);
    }
}
