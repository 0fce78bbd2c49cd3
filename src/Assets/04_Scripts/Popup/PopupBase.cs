using UnityEngine;

public abstract class PopupBase
{
	protected const string POPUP_RES_PATH = "Prefabs/Popup/";

	public abstract void LoadPopup();

	public virtual void LateLoadPopup()
	{}

	public virtual void UpdatePopup()
	{}

	public virtual void UpdateGUI()
	{}

	public virtual void OnApplicationPause(bool pause)
	{}

	public virtual void OnApplicationQuit()
	{}

	public abstract void DestroyPopup();
}
