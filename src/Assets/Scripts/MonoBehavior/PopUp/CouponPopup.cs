/*
 * Shows a coupon-code entry dialog. On Yes it checks the typed code against the coupon list, then
 * opens either a success popup that grants the reward or an alert saying why the code failed.
 * SetMessageText instantiates the prefab, caches its controls and wires the buttons, so it must
 * run before LoadPopup. The position of the matched coupon is kept in successIndex, and
 * CouponSuccessDele reads it later to pay out the reward and mark the coupon as used.
 */
using UnityEngine;
using System.Linq;

public class CouponPopup : PopupBase
{
	private GameObject m_GUIParent;
	private GameObject m_CouponPopup;

	private GameObject m_PopupParentObj;
	private GameObject m_MessageTextObj;
	private GameObject m_TitleTextObj;
	private GameObject m_YesTextObj;
	private GameObject m_NoTextObj;
	private GameObject m_YesBtnObj;
	private GameObject m_NoBtnObj;
	private GameObject m_InputBoxObj;
	

	private UILabel m_MessageText;
	private UILabel m_TitleText;
	private UILabel m_YesText;
	private UILabel m_NoText;

	private UIInput m_uiInput;

	private System.Action<bool> m_ConfirmCallBack;
	
	private string m_MessageString;
	private string m_InputMessageString;
	/// <summary>
	/// Result code of getMessage: 0 means no matching name, 1 an unused match, and 10 a match that
	/// was already used.
	/// </summary>
	private int isCoupon;
	/// <summary>
	/// Set only on a successful match. CouponSuccessDele reads it when the success popup calls
	/// back, after OnYesBtnClick has already asked for this popup to be destroyed.
	/// </summary>
	private int successIndex;

	public CouponPopup()
	{
	}

	public override void LoadPopup()
	{
		isCoupon = 0;
		m_CouponPopup.transform.localScale = Vector3.one;

		m_PopupParentObj.transform.localScale = Vector3.one;
	}

	public override void LateLoadPopup()
	{
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
	}

	public override void DestroyPopup()
	{
		if(m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(false);
			m_ConfirmCallBack = null;
		}

		Destroy(m_CouponPopup);
	}
   
    public void SetDelegate(System.Action<bool> dele)
    {
		m_ConfirmCallBack = dele;
    }
    
    public void AddDelegate(System.Action<bool> dele)
    {
		m_ConfirmCallBack += dele;
    }
    
    public void SetMessageText(string text)
	{
		if (m_MessageText == null)
		{
			m_MessageString = text;
		}
		else
		{
			m_MessageText.text = text;
		}


		FindGameObjects();
		InitUIControls();

		if (m_MessageString != null && m_MessageString.Length > 0)
		{
			m_MessageText.text = m_MessageString;
		}

		// The title is always the localized coupon heading, so callers supply only the message.
		m_TitleText.text = Localization.Get("couponCode");

		m_YesText.text = Localization.Get("yes");
		m_NoText.text = Localization.Get("cancel");
    }

	private void FindGameObjects()
	{
		m_GUIParent = GLS.Inst.UIRootObj;

		m_CouponPopup = Instantiate(Resources.Load("Prefabs/Popup/CouponPopup")) as GameObject;
		m_CouponPopup.transform.parent = m_GUIParent.transform;

		m_PopupParentObj = m_CouponPopup.transform.FindChild("Popup").gameObject;
		m_MessageTextObj = m_PopupParentObj.transform.FindChild("MessageText/Text").gameObject;
		m_TitleTextObj = m_PopupParentObj.transform.FindChild("MessageText/TitleText").gameObject;
		m_YesTextObj = m_PopupParentObj.transform.FindChild("YesBtn/Text").gameObject;
		m_NoTextObj = m_PopupParentObj.transform.FindChild("NoBtn/Text").gameObject;
		m_YesBtnObj = m_PopupParentObj.transform.FindChild("YesBtn").gameObject;
		m_NoBtnObj = m_PopupParentObj.transform.FindChild("NoBtn").gameObject;
		m_InputBoxObj = m_PopupParentObj.transform.FindChild("Input").gameObject;
	}

	public void getMessage()
	{
		isCoupon = 0;
		m_uiInput = m_InputBoxObj.GetComponent<UIInput>();
		// The code comes from the input's label text and is compared ordinally without regard to
		// case, so "abc" matches a coupon named "ABC".
		m_InputMessageString = m_uiInput.label.text;

		// The loop is bounded by the count of GameData.Instance.mCoupons but indexes couponItems
		// and _couponUse with the same i, so both must hold at least that many entries. Both
		// branches break, so the first entry whose name matches decides the result.
		for (int i = 0; i < GameData.Instance.mCoupons.ToList().Count; i++ )
		{
			if (string.Equals(GLS.Inst.GameMgr.couponItems[i].couponName , m_InputMessageString, System.StringComparison.OrdinalIgnoreCase))
			{

				// For example, a match at index 2 with _couponUse[2] false sets successIndex to 2
				// and isCoupon to 1. If _couponUse[2] is true, isCoupon becomes 10 instead.
				if(GameDataManager.instance._couponUse[i] == false)
				{
					successIndex = i;
					isCoupon = 1;
					break;
				}
				else if(GameDataManager.instance._couponUse[i] == true)
				{
					isCoupon = 10;
					break;
				}

			}
		}

		if (isCoupon == 1)
		{
			CouponSuccessPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.CouponSuccess) as CouponSuccessPopup;
			popup.SetMessageText(Localization.Format("couponCode"), GLS.Inst.GameMgr.couponItems[successIndex].state , GLS.Inst.GameMgr.couponItems[successIndex].couponReward);
			popup.SetDelegate(CouponSuccessDele);
		}

		else
		{
			// Codes 0 and 10 both arrive here, and only 10 gets the already-used message.
			AlertPopup alert = GLS.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			if(isCoupon == 10)
			{
				alert.SetMessageText(Localization.Format("couponCode"), Localization.Get("couponUse"));
			}
			else{
				alert.SetMessageText(Localization.Format("couponCode"), Localization.Get("couponFail"));
			}
		}

	}

	private void InitUIControls()
	{
		m_MessageText = m_MessageTextObj.GetComponent<UILabel>();
		m_TitleText = m_TitleTextObj.GetComponent<UILabel>();
		m_YesText = m_YesTextObj.GetComponent<UILabel>();
		m_NoText = m_NoTextObj.GetComponent<UILabel>();

		UIEventListener.Get(m_YesBtnObj).onClick = delegate(GameObject sender) { OnYesBtnClick(); };
		UIEventListener.Get(m_NoBtnObj).onClick = delegate(GameObject sender) { OnNoBtnClick(); };
	}

	private void OnYesBtnClick()
	{
		// The callback receives true before the code is checked, so it reports the button press,
		// not whether the coupon was valid.
		if (m_ConfirmCallBack != null)
		{
			m_ConfirmCallBack(true);
			m_ConfirmCallBack = null;
		}
		
		getMessage();
		
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}

	private void OnNoBtnClick()
	{
		GLS.Inst.PopupMgr.DestroyPopup(this);
	}

	private void CouponSuccessDele()
	{
		// State 1 adds the reward to gems, and state 2 adds it to both keys and accumulated keys.
		// Any other state grants nothing but still marks the coupon as used, so entering that code
		// again yields isCoupon 10.
		if(GLS.Inst.GameMgr.couponItems[successIndex].state == 1)
		{
			GameDataManager.instance._gem += GLS.Inst.GameMgr.couponItems[successIndex].couponReward;
		}
		else if(GLS.Inst.GameMgr.couponItems[successIndex].state == 2)
		{
			GameDataManager.instance._key += GLS.Inst.GameMgr.couponItems[successIndex].couponReward;
			GameDataManager.instance._keyAccrue += GLS.Inst.GameMgr.couponItems[successIndex].couponReward;
		}
		
		GameDataManager.instance._couponUse[successIndex] = true;
	}
}
