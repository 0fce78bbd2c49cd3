/*
 * Abstract popup contract: subclasses must supply LoadPopup and DestroyPopup, while late-load,
 * update, GUI, pause and quit hooks default to empty, and two static helpers forward to
 * UnityEngine.Object.
 */
using UnityEngine;

public abstract class PopupBase
{
	protected const string POPUP_RES_PATH = "Prefabs/Popup/";

	protected static Object Instantiate(Object original) { return Object.Instantiate(original); }
	protected static void Destroy(Object obj) { Object.Destroy(obj); }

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
