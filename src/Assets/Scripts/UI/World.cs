/*
 * Runs the world map panel. Awake publishes the instance whose worldIndex WorldField and
 * WorldStage read. Start finds the buttons and labels, wires the handlers, draws the world and
 * castle names, and shows the world map tutorial popup until WorldMapTutorial is set. The arrow
 * buttons step worldIndex within 1 to GameUIManager.WORLD_TOTAL, redraw the title and ask
 * WorldStage to rebuild the fields. Update hides the left arrow on world 1 and the right arrow on
 * the last world.
 */
using UnityEngine;

public class World : MonoBehaviour
{
	public static World instance;
	
	private GameObject		objCloseBtn		= null;						// 닫기버튼
	private GameObject		objLeftBtn  	= null;						//<
	private GameObject		objRightBtn 	= null;						//>
	private UILabel			castleNameText	= null;						//성 스토리
	private UILabel 		worldNameText	= null;						// 월드맵
	/// <summary>
	/// One-based: WorldStage subtracts one to index its tables.
	/// </summary>
	public int 				worldIndex		= 0;						// 월드 번호
	
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	void Start ()
	{
		FindGameObjects();
		InitHUD();
		
		DrawWorldMapName();
		DrawCastleName();
		
		if (!GLS.Inst.ConfigData.WorldMapTutorial)
		{
			WorldMapTutorialPopup popup = GLS.Inst.PopupMgr.ShowPopup(PopupType.WorldMapTutorial) as WorldMapTutorialPopup;
			popup.SetMessageText(string.Empty);
		}
	}
	
	void InitHUD()
	{
		UIEventListener.Get(objCloseBtn).onClick = (sender) =>
		{
			GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);
			gameObject.SetActive(false);
		};

		UIEventListener.Get(objLeftBtn).onClick = (sender) =>
		{
			GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);
			
			// At world 1 the index stays put, but the title and fields are still redrawn.
			if (worldIndex > 1) worldIndex --;
			
			DrawWorldMapName();
			WorldStage.instance.WorldFieldData();
		};
		
		UIEventListener.Get(objRightBtn).onClick = (sender) =>
		{
			GLS.Inst.TapjoyMgr.CreateWorldMap2Placement();
			GLS.Inst.SoundMgr.PlayGlobalSound(PlayType.OneShot, GlobalSound.ButtonNormal02);
			
			if (worldIndex < GameUIManager.WORLD_TOTAL) worldIndex ++;
			
			DrawWorldMapName();
			WorldStage.instance.WorldFieldData();
		};
	}
	
	void FindGameObjects()
	{
		objCloseBtn	= transform.FindChild("CloseSprite").gameObject;
		objLeftBtn  = transform.FindChild("LeftSprite").gameObject;
		objRightBtn = transform.FindChild("RightSprite").gameObject;
		
		castleNameText 		= transform.FindChild("NameBoxSprite/NameText").GetComponent<UILabel>();
		worldNameText 		= transform.FindChild("BarNameSprite/worldOneText").GetComponent<UILabel>();
	}
	
	void DrawWorldMapName()
	{
		worldNameText.text = Localization.Get("worldMap" + worldIndex);
	}

	void DrawCastleName()
	{
		// Uses the player's progress, not the world being viewed: _worldStage 2 and _worldField 5
		// give the key "Castle2_5".
		castleNameText.text = Localization.Get("Castle"+GameDataManager.instance._worldStage+"_"+GameDataManager.instance._worldField);
	}
	
	void Update()
	{
		if (worldIndex == 1)
		{
			objLeftBtn.SetActive(false);
			objRightBtn.SetActive(true);
		}
		
		else if (worldIndex == GameUIManager.WORLD_TOTAL)
		{
			objLeftBtn.SetActive(true);
			objRightBtn.SetActive(false);
		}
		
		else
		{
			objLeftBtn.SetActive(true);
			objRightBtn.SetActive(true);
		}
	}
}
