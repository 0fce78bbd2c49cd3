/*
 * Base for popups built from one shared prefab placed under the GUI parent object. LoadPopup
 * instantiates it and finds its AnimBtn button before calling the SetPopupInitPos hook, which is
 * empty here and can be overridden. DestroyPopup runs any destroy callbacks and then destroys the
 * instance.
 */
using System;
using UnityEngine;

public abstract class MovablePopupBase : PopupBase
{
	public delegate void DestroyDelegate();


	protected GameObject	m_MovablePopupObj;
	protected GameObject	m_AnimBtnObj;
	protected UIButton		m_AnimBtn;

	protected DestroyDelegate m_DestroyCallBack;


	public override void LoadPopup ()
	{
		FindGameObjects();
		SetPopupInitPos();
	}

	public override void LateLoadPopup ()
	{
		GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.PopupNormal);
	}

	public override void DestroyPopup ()
	{
		if ( null != m_DestroyCallBack )
		{
			m_DestroyCallBack();
		}

		UnityEngine.Object.Destroy(m_MovablePopupObj);
	}

	public virtual void SetDestroyDelegate ( DestroyDelegate callBack )
	{
		m_DestroyCallBack = callBack;
	}

	public virtual void AddDestroyDelegate ( DestroyDelegate callBack )
	{
		// Unlike SetDestroyDelegate, += keeps callbacks already registered, so DestroyPopup
		// invokes every one of them.
		m_DestroyCallBack += callBack;
	}

	public virtual void ClearDestroyDelegate ()
	{
		m_DestroyCallBack = null;
	}

	protected virtual void FindGameObjects ()
	{
		m_MovablePopupObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/MovablePopupBase")) as GameObject;
		m_MovablePopupObj.transform.parent = GLS.Inst.GUIParentObj.transform;	

		m_AnimBtnObj = m_MovablePopupObj.transform.FindChild("AnimBtn").gameObject;

		m_AnimBtn = m_AnimBtnObj.GetComponent<UIButton>();
	}

	protected virtual void SetPopupInitPos ()
	{}
}
